/*
 * Patterns for software licence data: one for a plain-text table, and two that read the values of
 * the is-licensed and service XML elements.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SoftwareLicenses
    {
        /// <summary>
        /// A line that begins with '=' fails the first character, which keeps banner lines out. The
        /// license group accepts an optional 'site ' prefix, capital letters, and an optional
        /// 'expires' or 'expired' suffix.
        /// </summary>
        public static readonly Regex LookForLicenseInfo =
            new Regex(@"# SOFTWARE LICENSES
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE20090808101/SOFTWARE-LICENSES            
            ^[^=]\s*(?<software>(\S+))            
            \s+(?<license>((site\s+)?[A-Z]+(expires|expired)?))", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForIsLicensesXMLTag =
            new Regex(@"# <is-licensed>true</is-licensed>
              \s*\t*\<is-licensed\>(?<licensed>\S+)\<\/is-licensed\>", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForServiceXMLTag =
            new Regex(@"# <service>sv_ontap_pri</service>
              \s*\t*\<service\>(?<service>\S+)\<\/service\>", RegexOptions.IgnorePatternWhitespace);
    }
}
