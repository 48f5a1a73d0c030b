/*
 * Patterns for rows of the df report that give a volume's name, kbytes total, used, available,
 * capacity percent and mount point, one for the volume itself and one for its .snapshot row.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class DF
    {
        /// <summary>
        /// A .snapshot row does not match here: the name must be followed by '/' and then
        /// whitespace, and after "vol0/.snapshot" comes whitespace with no '/'.
        /// </summary>
        public static readonly Regex LookForVolumeDetails
            = new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF
              # ===== DF =====
              # Filesystem              kbytes       used      avail capacity  Mounted on
              # /vol/vol0/            25165824    1557904   23607920       6%  /vol/vol0/

              ^(/vol/)(?<vol>(\S+))/
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<capacity>\d+)%
                \s+(?<mountedon>\S+)", RegexOptions.IgnorePatternWhitespace
            );


        /// <summary>
        /// The mountedon group holds only the volume name between /vol/ and /.snapshot.
        /// </summary>
        public static readonly Regex LookForVolumeSnapshotDetails
          = new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF
              # ===== DF =====
              # Filesystem              kbytes       used      avail capacity  Mounted on
              # /vol/vol0/.snapshot    6291456    3662580    2628876      58%  /vol/vol0/.snapshot            

              ^(/vol/)(?<vol>(\S+))/.snapshot
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<capacity>\d+)%
                \s+(/vol/)(?<mountedon>(\S+))/.snapshot", RegexOptions.IgnorePatternWhitespace
          );
    }
}
