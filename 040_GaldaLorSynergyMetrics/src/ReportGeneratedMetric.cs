/*
 * Records a report-generation event as one metric line, code 11, in the shared metrics log. The
 * three Log overloads all end in the string overload. The obsolete one turns its two booleans into
 * four any-flags. The four-flag one turns those into the words "mixed", "c-mode", "7-Mode",
 * "all-imported" or "all-from-scratch". The string overload resolves the enum value to a name and
 * formats the record.
 */
namespace GaldaLor.Synergy.Metrics
{
    using System;
    using System.Linq;
    using System.Reflection;

    public class ReportGeneratedMetric
    {
        /// <summary>
        /// Values run from 0 upward in declaration order, and each alias shares its number with an
        /// earlier name, so the two compare equal and log the same name.
        /// </summary>
        public enum ReportType
        {
            EnvSum_Export = 0,
            EnvSum_Print,
            MDE,
            Visio,
            CLI,
            RDS_Questionaire,
            PreSales_PPT,
            RWB_Export,
            RWB_Print,
            QPS_Export,
            QPS_Print,
            SDS4_CLI,
            SDS4_MDE,
            SDS4_Visio,
            GreenVis_Export,
            GreenVis_Print,
            SEP_Export,
            SEA_Report,
            BOM,

            // Other names that callers use for the values above.
            EXPORT = EnvSum_Export,
            PRINT = EnvSum_Print,
            DOCUMENT = MDE,
            WORD_DOC = MDE,
            HLD = MDE,
            VisioDiagram = Visio,
            ReportVisio = Visio,
            CLI_SCRIPT = CLI,
            CoverPage_Report = RDS_Questionaire,
            DataProtection = PreSales_PPT,
            FLIP_CHART = PreSales_PPT,
            IIS = RWB_Export,
            RequirementRequestForm = RWB_Print,
            QuickPlatformSelector = QPS_Export,
            QPSPrint = QPS_Print,
            BOMReport = BOM
        }

        [Obsolete("Use new strings for imported and mode to allow 'mixed'")]
        public static bool Log(ReportType reportType, bool isImported, bool isCModeFlag, string productLines, string pluginId)
        {
            // Passing each flag together with its negation makes exactly one of each pair true, so
            // this path never yields "mixed". For example, isCModeFlag true gives "c-mode" and
            // isImported true gives "all-imported".
            return Log(reportType, isCModeFlag, !isCModeFlag, isImported, !isImported, productLines, pluginId);
        }

        public static bool Log(ReportType reportType, string importedFlag, string ontapModeFlag, string productLines, string pluginId)
        {
            // The first declared name of the value, so the other names log as the value's own name.
            string name = typeof(ReportType).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => (ReportType)f.GetValue(null) == reportType).Name.Replace('_', '-');

            string data = string.Format("{0}; {1}; {2}; ProductLines({3})", name, importedFlag, ontapModeFlag, productLines);

            // Written as code 11 with subcode 0; the result is the log's own write-success flag.
            return SynergyMetricsLog.Instance.Log(pluginId, 11, 0, data);
        }

        // Adds potentially mixed data to ReportGenerated
        public static bool Log(ReportType reportType,
                               bool anyCmode,
                               bool any7mode,
                               bool anyImported,
                               bool anyNotImported,
                               string productLines,
                               string pluginId)
        {
            string assetModeData = (anyCmode && any7mode) ? "mixed" : (anyCmode ? "c-mode" : "7-Mode");
            string importedData = (anyImported && anyNotImported) ? "mixed" : (anyImported ? "all-imported" : "all-from-scratch");
            return Log(reportType, importedData, assetModeData, productLines, pluginId);
        }

    }
}
