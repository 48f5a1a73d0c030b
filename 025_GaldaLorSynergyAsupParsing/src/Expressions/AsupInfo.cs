using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// Regular expressions used by the AsupInfo parser.
    /// </summary>
    public static class AsupInfo
    {
        /// <summary> Colon as delimiter for the AsupInfo. </summary>
        public static readonly Regex LineSplitter = new Regex(@"# asup_info
		    # Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/asup_info
		    #
		    # system_id:0118059971
		    # sys_model:FAS6080
		    # p0_system_id:0118059813
		    # sys_serialno:30010781
		    # hostname:filer01
		    # p0_hostname:filer02
		    # sys_version:7.2.4P5
		    :", RegexOptions.IgnorePatternWhitespace);
    }
}
