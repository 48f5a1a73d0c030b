using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// Options text such as "a=1,b=2" is first split on commas, then each item is split on '='.
    /// </summary>
    public class CommaDelimitedString
    {
        public CommaDelimitedString()
        {
        }

        /// <summary>
        /// split string into key/value pair items delimited by comma ,
        /// </summary>
        public static readonly Regex SplitStringToDictionaryItems
            = new Regex(@",", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// split string into key and value delimited by  =
        /// </summary>
        public static readonly Regex SplitStringToKeyValuePair
            = new Regex(@"=", RegexOptions.IgnorePatternWhitespace);
    }
}
