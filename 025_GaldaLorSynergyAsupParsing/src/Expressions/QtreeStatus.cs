using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// Regular expressions used by the QtreeStatus parser.
    /// </summary>
    public static class QtreeStatus
    {
        /// <summary> Regex function to split up qtrees from the rest of the output.
        /// qtree status is supposed to enumerate virtual directories on a filer,
        /// although experimentally we've discovered that it also lists some
        /// ghost configuration entities </summary>
        public static readonly Regex LineSplitter = new Regex(
            @"# qtree status
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/QTREE-STATUS
            #
            # Volume   Tree     Style Oplocks  Status    ID  
            # -------- -------- ----- -------- --------- ----
            # vol0              unix  enabled  normal    0   
            # vmstore_win_vms          unix  enabled  normal    0   
            # vmstore_win_vms assetmgt unix  enabled  normal    16  
            # vmstore_win_vms bes1     unix  enabled  normal    10  
            # vmstore_win_vms bes2     unix  enabled  normal    19  
            # vmstore_win_vms dcho1    unix  enabled  normal    13  
            # oplocks, status, ID and tree might not be present.
            ^(?<vol>\S+)
            (?:\s+(?<tree>\S+))?
            \s+(?<style>unix|ntfs|mixed)
            (?:\s+(?<oplocks>enabled|disabled))?
            (?:\s+(?<status>\S+))?
            (?:\s+(?<ID>\d+))?
            ", RegexOptions.IgnorePatternWhitespace);
    }
}
