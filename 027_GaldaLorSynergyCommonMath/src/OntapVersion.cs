/*
 * Parses version strings such as "8.0.1 7-Mode" into four integer parts and a free-text suffix,
 * then compares and orders them. FromVersionString runs the shared regex and turns each unmatched
 * numeric group into 0. It then hands the parts to the constructor, which builds a canonical
 * string once. ToString, Equals and GetHashCode read that string, while CompareTo and the
 * comparison operators compare the fields in order. Conversions from strings, doubles and
 * operating system release rows all go through FromVersionString.
 */
using System;

namespace GaldaLor.Synergy.CommonMath
{
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Instances are immutable: every field is readonly and the display string is built in the
    /// constructor, so the hash code stays stable while a version sits in a dictionary or set.
    /// </summary>
    public class OntapVersion : IComparable<OntapVersion>
    {
        private readonly int epic;
        private readonly int major;
        private readonly int minor;
        private readonly int point;
        private readonly string suffix;

        public int Epic { get { return epic; } }
        public int Major { get { return major; } }
        public int Minor { get { return minor; } }
        public int Point { get { return point; } }
        public string Suffix { get { return suffix; } }

        public static OntapVersion FromVersionString(string versionString)
        {
            var match = matcher.Match(versionString);

            // The match fails only when the string does not begin with a digit, because everything
            // after epic is optional and the suffix takes any remainder.
            if (!match.Success)
                throw new ArgumentException("version");

            // For "8.0.1 7-Mode" this passes epic 8, major 0, minor 1, point 0 and suffix "
            // 7-Mode", keeping the leading space.
            return new OntapVersion(
                ExtractInteger(match, "epic"),
                ExtractInteger(match, "major"),
                ExtractInteger(match, "minor"),
                ExtractInteger(match, "point"),
                match.Groups["suffix"].Value);
        }

        /// <summary>
        /// An optional group that took no part in the match has an empty Value, which becomes 0, so
        /// "7" parses as 7.0.0.0. A digit run beyond Int32 range makes Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        private static int ExtractInteger(Match match, string groupName)
        {
            var groupValue = match.Groups[groupName].Value;

            if (!string.IsNullOrEmpty(groupValue))
                return Convert.ToInt32(groupValue);

            return 0;
        }

        public OntapVersion(int epic, int major, int minor, int point, string suffix)
        {
            this.epic = epic;
            this.major = major;
            this.minor = minor;
            this.point = point;
            this.suffix = suffix;
            // Built last because it reads the fields assigned above.
            this.version = BuildVersionString();
        }

        private readonly string version;

        public override string ToString() { return version; }

        private string BuildVersionString()
        {
            var builder = new StringBuilder();

            builder.AppendFormat("{0}", Epic);
            builder.AppendFormat(".{0}", major);

            if ((minor > 0) || (point > 0))
            {
                builder.AppendFormat(".{0}", minor);

                if (point > 0)
                {
                    builder.AppendFormat(".{0}", point);
                }
            }

            builder.Append(suffix);

            return builder.ToString();
        }

        public override bool Equals(object obj)
        {
            var other = obj as OntapVersion;

            if (other == null)
                return false;

            // Equality rests on the canonical string, so "8" and "8.0.0" parse to equal versions,
            // while the suffix must match exactly, including case and spaces.
            return this.version == other.version;
        }

        public override int GetHashCode()
        {
            return this.version.GetHashCode();
        }

        /// <summary>
        /// Orders by epic, major, minor and point as integers, so 7.10 sorts after 7.9. Only on a
        /// tie does it fall back to the suffix's culture-sensitive string comparison. A null
        /// argument returns -1, placing every version before null.
        /// </summary>
        public int CompareTo(OntapVersion other)
        {
            if (other == null)
                return -1;

            int result;

            result = this.epic.CompareTo(other.epic);

            if (result != 0)
                return result;

            result = this.major.CompareTo(other.major);

            if (result != 0)
                return result;

            result = this.minor.CompareTo(other.minor);

            if (result != 0)
                return result;

            result = this.point.CompareTo(other.point);

            if (result != 0)
                return result;

            return this.suffix.CompareTo(other.suffix);
        }

        /// <summary>
        /// Nulls are handled before CompareTo is called on the left operand. Two nulls are equal,
        /// and a non-null left against a null right is unequal because CompareTo returns -1.
        /// </summary>
        public static bool operator ==(OntapVersion self, OntapVersion other)
        {
            if ((object) self == null)
                return ((object)other == null);

            return (self.CompareTo(other) == 0);
        }

        public static bool operator !=(OntapVersion self, OntapVersion other)
        {
            if ((object) self == null)
                return ((object)other != null);

            return (self.CompareTo(other) != 0);
        }

        /// <summary>
        /// The relational operators call CompareTo on the left operand directly, so the left
        /// operand must not be null; a null right operand counts as greater than any version.
        /// </summary>
        public static bool operator >(OntapVersion self, OntapVersion other)
        {
            return (self.CompareTo(other) > 0);
        }

        public static bool operator <(OntapVersion self, OntapVersion other)
        {
            return (self.CompareTo(other) < 0);
        }

        public static bool operator >=(OntapVersion self, OntapVersion other)
        {
            return (self.CompareTo(other) >= 0);
        }

        public static bool operator <=(OntapVersion self, OntapVersion other)
        {
            return (self.CompareTo(other) <= 0);
        }

        /// <summary>
        /// Lets a release row be passed wherever a version is expected by parsing its Version
        /// string; RAIDBounds relies on this when it hands OperatingSystemReleaseRow to
        /// GetBoundsForRAIDDP.
        /// </summary>
        public static implicit operator OntapVersion(Data.DM.OperatingSystemReleaseRow release)
        {
            return FromVersionString(release.Version);
        }

        /// <summary>
        /// Parsing throws ArgumentException for input that does not start with a digit, so this
        /// cast can fail.
        /// </summary>
        public static explicit operator OntapVersion(string versionString)
        {
            return FromVersionString(versionString);
        }

        /// <summary>
        /// The "n1" format keeps one decimal and uses the invariant culture, so 8.0 becomes "8.0" but
        /// 7.25 becomes "7.3". The decimal separator is always a dot, whatever the current culture.
        /// </summary>
        public static implicit operator OntapVersion(double versionNumber)
        {
            // Parsing the one-decimal text yields only epic and major, so 8.0 becomes epic 8,
            // major 0 and an empty suffix.
            var versionString = String.Format(CultureInfo.InvariantCulture, "{0:n1}", versionNumber);

            return FromVersionString(versionString);
        }

        /// <summary>
        /// One shared instance serves every parse. The pattern is anchored only at the start, and
        /// the suffix group takes any remaining text. IgnorePatternWhitespace lets the pattern
        /// carry its own layout and # comments.
        /// </summary>
        static Regex matcher = new Regex(@"^                      # beginning of string, e.g. 7.2.3.4R2
                                           (?<epic>\d+)           # epic = 7
                                           (?:                    # ... and, optionally
                                             \.                   # a dot followed by
                                             (?<major>\d+)        # major = 2
                                             (?:                  # ... and, optionally
                                               \.                 # a dot followed by
                                               (?<minor>\d+)      # minor = 3
                                               (?:                # ... and, optionally
                                                 \.               # a dot followed by
                                                 (?<point>\d+)    # point = 4
                                               )?                 
                                             )?
                                           )?
                                           (?<suffix>.*)          # suffix = everything else
                                           ", RegexOptions.IgnorePatternWhitespace);
    }
}
