/*
 * Patterns for the LUN configuration section: one reads each LUN's path line with size and status,
 * one picks single detail lines, and two splitters break a mappings value into group=id pairs and
 * then into group and id.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class LunConfiguration
    {
        /// <summary>
        /// The qtree segment is optional: "/vol/v1/q1/lun1" gives vol v1, qtree q1, lun lun1, while
        /// "/vol/v1/lun1" leaves qtree empty.
        /// </summary>
        public static readonly Regex LookForLunConfiguration
            = new Regex(@"# LUN-CONFIGURATION
            # Test data: http://asup-archive.example/asupdw/asupEmails/20091003/AE2009100313032/LUN-CONFIGURATION                
            (?<path>(/vol/)
            (?<vol>([^/]+))/
            ((?<qtree>([^/]+))/)?
            (?<lun>([^/]+)))
            \s+(?<unitsize>\d+(.\d+)?)(?<unit>g|m|t|k)?
            \s+\((?<size>\d+)\)
            \s+\((?<status>[^)]+)\)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Each match fills only one of spaceRes, igroup_mapping or multiprotocolType, since the
        /// three are alternatives.
        /// </summary>
        public static readonly Regex LookForLunConfigurationDetails
            = new Regex(@"# LUN-CONFIGURATION
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/LUN-CONFIGURATION
            # 
            # Comment: Backoffice_C_Drive
            # Serial#: HnXOBJR8yj/E
            # Share: none
            # Space Reservation: enabled
            # Multiprotocol Type: vmware
            # Maps: esx5=2
            (Space\s+Reservation:\s+(?<spaceRes>\S+))
            |((Maps:\s+(?<igroup_mapping>(\S+(\s+)?)*)))
            |(Multiprotocol\s+Type:\s+(?<multiprotocolType>\S+))", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// "a=0 b=1" splits into "a=0" and "b=1".
        /// </summary>
        public static readonly Regex LUNMappingsLineSplitter
            = new Regex(@"# LUN-CONFIGURATION
            # ESX_1=0 ESX_Dell_1=0            
            \s", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LUNGroupMappingLineSplitter
            = new Regex(@"# LUN-CONFIGURATION
            # ESX_1=0            
            =", RegexOptions.IgnorePatternWhitespace);
    }
}
