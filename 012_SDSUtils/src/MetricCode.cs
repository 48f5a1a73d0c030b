/*
 * Enumerates metric codes for output kinds, a copy action, an exception and an import error
 * report.
 */
namespace SDS_Utils
{
    public enum MetricCode {
        None = 0,
        SDS_VisioOutput = 1,
        SDS_CLIOutput = 2,
        SDS_DocOutput = 3,
        SDS_RDSQuestionaireOutput = 4,
        SDS_CopyToMyportfolio = 5,
        SDS_Lite_VisioOutput = 6,
        SDS_ExceptionOccured = 999,
        SDS_ASUPImportingErrorReport = 888
    }    
}
