using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// Turns a card's catalogue row into its ports: PortCount ports lettered "a", "b", ... (the
    /// slot number is put in front by the callers, giving "1a"), with type and speed decoded from
    /// the card's media type name as for motherboard ports.
    /// </summary>
    public static class DecodesCardPortInformation
    {
        public static IEnumerable<PortInformation> GetPortInformation(CardRow cardRow)
        {
            string mediaTypeName = cardRow.MediaTypeRow == null ? null : cardRow.MediaTypeRow.Name;
            return Enumerable.Range(0, cardRow.PortCount)
                .Select(index => new PortInformation
                {
                    Identifier = ((char)('a' + index)).ToString(),
                    Type = DecodesPlatformPortInformation.DecodePortType(mediaTypeName),
                    Speed = DecodesPlatformPortInformation.DecodeSpeed(mediaTypeName)
                })
                .ToList();
        }
    }
}
