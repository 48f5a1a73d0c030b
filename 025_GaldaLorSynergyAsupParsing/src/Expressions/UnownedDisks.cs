using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class UnownedDisks
    {
        /// <summary>
        /// "0b.16        Not Owned              NONE   3KS6BN4G00009731UF03": device, owner column,
        /// pool, then the serial, which may hold spaces ("Not available" for a failed disk).
        /// </summary>
        public static readonly Regex UnownedDiskMatcher
            = new Regex(@"^\s*(?<device>[0-9a-zA-Z]+\.\S+)\s+Not\s+Owned\s+(?<pool>\S+)\s+(?<serial>\S.*?)\s*$");
    }
}
