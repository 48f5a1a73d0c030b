using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// Regular expressions used by the SysConfigD parser.
    /// </summary>
    public static class SysConfigD
    {
        /// <summary> Disk matching is pretty independent of the filer type.
        /// Of special interest to us is the "Not available" serial number,
        /// which indicates a failed disk.  We don't want to treat that as if
        /// it was a real serial number, and we get to flag it as a failed
        /// disk. </summary>
        public static readonly Regex DiskMatcher = new Regex(
            @"# SYSCONFIG-D
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-D
            #
            # ===== SYSCONFIG-D =====
            # Device          HA    SHELF BAY CHAN    Disk Vital Product Information
            # ----------      --------------- -----   ------------------------------
            # 5a.16           5a    1   0     FC:A    VAVX1LDA
            # 5a.17           5a    1   1     FC:A    VAVX0MSA
            # 2a.18           2a    1   2     FC:B    VAVWT77A
            # 5a.19           5a    1   3     FC:A    VAVX1JLA
            # 5a.20           5a    1   4     FC:A    VAVX5X7A
            # 0c.00.0         0c    0   0     SA:2    J8WW8J3C
            (?<device>\S+) # Device: 5a.16
            \s+(?<ha_channel>[0-9]+[a-z]?) # HA: 5a
            \s+(?<shelf>([0-9]+)|\?|\-) # SHELF: 1
            \s+(?<bay>([0-9]+)|\?|\-) # BAY: 0
            (\s+(?<disk_port>(?:FC|SA):([A-B]|[0-9])))? # CHAN: FC:B or SA:2
            \s+(?<serial>(Not\s+available\.?)|((\d+)\s+)?([a-zA-Z0-9-]+))", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// This regex will match if the component device name looks like it's an 
        /// agent port.
        /// This regex is to ensure that we know that there is a port configured for
        /// traffic encrypted via a Key agent server and that port is not owned by 
        /// filer's disk shelf attach adapter.
        /// If it is a valid agent port, we should log a warning and ignore that
        /// port for any disk processing.
        /// Ref JIRA TSESUPP-5339.
        /// </summary>
        /// <example> SITE_SAN01_SW1:3.127L0L1</example>
        public static readonly Regex LookForDeviceEndsWithL09 = new Regex(
            @" \S+:[0-9]+\.[0-9]+L[0-9]+L[0-9]+$", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Match up device details, with a position in a shelf connectivity module.
        /// This also calls out the position of a switch, should there be one.
        /// Two examples:
        /// 7.29    filer1a   1 4    FC:B 1 FC:B 1 FC:B   .............................
        /// 5a.17L42       filer1          2:05.0L41  FC:A ESH:B:E      ATA     152,627/312581808
        /// </summary>
        public static readonly Regex LookForDeviceStringWithPositionInCarrier = new Regex(@"\w+\.\d+\.[0-9]*L(?<position>[0-9])");

    }
}
