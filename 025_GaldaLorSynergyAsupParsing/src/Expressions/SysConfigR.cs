/*
 * Five regular expressions for a SYSCONFIG-R section. Four match a line: a disk row, an aggregate
 * or traditional-volume header, a plex header and a RAID group header. The fifth splits the
 * comma-separated words inside their brackets. IgnorePatternWhitespace drops the layout and the #
 * remarks inside each pattern, so any whitespace that must match is written as \s. No pattern is
 * anchored, so Match takes the first place in a line where it fits.
 */
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SysConfigR
    {
        /// <summary>
        /// For 'parity 0b.16 0b 1 0 FC:B - FCAL 10000 272000/557056000 280104/573653840' this gives
        /// role parity, deviceName 0b.16, ha_channel 0b, shelf 1, bay 0, disk_port FC:B, pool -,
        /// type FCAL and rpm 10000, plus the MB/block pairs. The CHAN column may be missing, and
        /// shelf or bay may be ? or -.
        /// </summary>
        public static readonly Regex DiskMatcher = new Regex(@"
            # SYSCONFIG-R: disk matching
            # Test data: http://testdata-host.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-R
            #
            # RAID Disk	Device	HA  SHELF BAY CHAN Pool Type  RPM  Used (MB/blks)    Phys (MB/blks)
            # 0b    1   2   FC:B   -  FCAL 10000 272000/557056000  280104/573653840 
            # optional whitespace at beginning of line
            (?<role>spare|data|dparity|parity|failed|partner) # RAID Disk: parity
            \s+(?<deviceName>\S+) # Device: 0b.16, 0c.00.01
            \s+(?<ha_channel>[0-9]+[a-z]?) # HA: 0b
            \s+(?<shelf>([0-9]+)|\?|\-) # SHELF: 1
            \s+(?<bay>([0-9]+)|\?|\-) # BAY: 0
            (\s+(?<disk_port>(?:FC|SA):([A-B]|[0-9])))? # CHAN: FC:B or SA:2
            \s+(?<pool>(?:-)|(?:0|1)) # POOL: -
            \s+(?<type>[A-Z]+) # TYPE: FCAL
            \s+(?<rpm>([0-9]+)|N/A) # RPM: 10000
            \s+(?<used_mb>[0-9]+)/(?<used_blks>[0-9]+) # Used (MB/blks): 272000/557056000
            \s+(?<phys_mb>[0-9]+)/(?<phys_blks>[0-9]+) # Phys (MB/blks): 280104/573653840
            ", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// 'Aggregate aggr0 (online, raid_dp) (block checksums)' gives aggr_name aggr0, status
        /// 'online, raid_dp' and other_status 'block checksums'. Each bracket group stops at the
        /// first closing bracket.
        /// </summary>
        public static readonly Regex AggregateMatcher = new Regex(@"
            # SYSCONFIG-R: aggregate matching
            # Test data: http://testdata-host.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-R
            #
            # Aggregate aggr0 (online, raid_dp) (block checksums)
            # Volume oldroot (online, raid4) (block checksums)
            \s*(?<aggr_or_tradvol>Aggregate|Volume)
            \s*(?<aggr_name>\S+)
            \s+\(
            (?<status>[^)]*)
            \)\s+\(
            (?<other_status>[^)]*)
            \)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The name group is greedy but must be followed by /plex and digits, so '/aggr0/plex0'
        /// gives vol_or_aggr_name aggr0 and plex_number 0.
        /// </summary>
        public static readonly Regex PlexMatcher = new Regex(@"
            # SYSCONFIG-R: plex matching
            # Test data: http://testdata-host.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-R
            #
            # Plex /oldroot/plex0 (online, normal, active)
            Plex
            \s+
            (?<plex_name> # /aggr0/plex0
            /(?<vol_or_aggr_name>\S+) # aggr0/aggr0(1)
            /plex(?<plex_number>[0-9]+) # plex0
            )
            \s+\(
            (?<plex_status>[^)]*) # plex status in brackets - comma separated
            \)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The path has the same shape as a plex path with /rgN added, so '/aggr0/plex0/rg0
        /// (normal)' gives aggr0, plex 0, rg 0 and rg_status normal.
        /// </summary>
        public static readonly Regex RaidGroupMatcher = new Regex(@"
            # SYSCONFIG-R: RAID group matching
            # Test data: http://testdata-host.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-R
            # 
            # RAID group /aggr0/plex0/rg0 (normal)
            RAID\s+group # RAID group, except that it's not always a space between the words
            \s+
            (?<rg_name> # /aggr0/plex0/rg0
            /(?<vol_or_aggr_name>\S+) # aggr0/aggr0(1)
            /plex(?<plex_number>[0-9]+) # plex0
            /rg(?<rg_number>[0-9]+) # rg0
            )
            \s+\(
            (?<rg_status>[^)]*) # RAID group status in brackets - comma separated
            \)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// 'online, raid_dp' splits into 'online' and 'raid_dp'. Text with no comma, such as 'block
        /// checksums', stays one element.
        /// </summary>
        public static readonly Regex CommaSeparatedWordSplitter = new Regex(@"
            # SYSCONFIG-R: comma separated words
            #
            # online, raid_dp
            # block checksums
            ,\s*", RegexOptions.IgnorePatternWhitespace);
    }
}
