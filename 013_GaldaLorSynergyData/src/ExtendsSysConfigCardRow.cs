/*
 * Turns a system-config card's type text into initiator details. GetInitiatorDetails runs one
 * shared regex, built once, over the card type and passes the captured connection word and
 * port-count word to two private mappers. A missing card type, or text without the pattern, gives
 * null. A captured word that a mapper doesn't know throws ArgumentOutOfRangeException.
 */
using System;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Data
{
    public static class ExtendsSysConfigCardRow
    {
        /// <summary>
        /// The pattern is not anchored, so it may sit anywhere in the card type, and
        /// IgnorePatternWhitespace makes the spaces and # notes inside it ignored. For example,
        /// "SAS Initiator (Quad Port)" captures connectionType "SAS" and portCount "Quad", giving
        /// SAS with 4 ports.
        /// </summary>
        private static readonly Regex matcher = new Regex(
            @"(?<connectionType>[A-Z]+)        # FC, SAS
                      \s+             # space
                      Initiator       # Initiator
                      \s+             # space
                      \(              # (
                        (?<portCount>\S+)         # Quad, Dual, Single
                        \s+           # space
                        Port          # Port
                      \)              # )
                     ",
            RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        public static InitiatorDetails GetInitiatorDetails(this DM.SysConfigCardRow cardRow)
        {
            // A null card type returns null before any match is tried.
            if (cardRow.IsSDS_CardTypeNull()) return null; // No info...
            Match match = matcher.Match(cardRow.SDS_CardType);
            if (match.Success)
            {
                return new InitiatorDetails
                {
                    ShelfConnectionType = GetShelfConnectionTypeFromCardTypeConnectionTypeSegment(match.Groups["connectionType"].Value),
                    PortCount = GetPortCountFromCardTypeCountSegment(match.Groups["portCount"].Value)
                };
            }

            // This shouldn't happen. :/
            return null;
        }

        private static int GetPortCountFromCardTypeCountSegment(string countSegment)
        {
            switch (countSegment)
            {
                case "Single":
                    return 1;
                case "Dual":
                    return 2;
                case "Quad":
                    return 4;
                default:
                    // The comparison is case-sensitive, so a lowercase word that the
                    // case-insensitive regex accepted, such as "dual", ends here.
                    throw new ArgumentOutOfRangeException("countSegment", string.Format("Didn't recognise count segment: {0}", countSegment));
            }
        }

        private static ShelfConnectionType GetShelfConnectionTypeFromCardTypeConnectionTypeSegment(string connectionTypeSegment)
        {
            switch (connectionTypeSegment)
            {
                case "FC":
                    return ShelfConnectionType.FC;
                case "SAS":
                    return ShelfConnectionType.SAS;
                default:
                    throw new ArgumentOutOfRangeException("connectionTypeSegment", string.Format("Didn't recognise type segment: {0}", connectionTypeSegment));
            }
        }
    }
}
