/*
 * Marks volumes as deduplicated from disk-usage lines. Each trimmed line is tried against two
 * formats, and the first format takes precedence. The captured volume name and saved amounts go
 * into fields, then onto the sending controller's volume with that name. Only a positive saved
 * value changes the volume: it sets the "deduplication" setting to "true".
 */
using System;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.DFS;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParsesDFSToSM : ParseAsupSectionsToSM
    {
       private string volName;
       private long saved;
       private long savedPct;

        public ParsesDFSToSM(AsupToSMParser parser, string content) : base(parser, content)
        {
            this.NextLineHandler = this.LookForVolumeConsumptionDetails;
        }

        private void LookForVolumeConsumptionDetails(string line)
        {
            if(line == null)
                return;

            ExtractConsumptionInfo(line);
        }

        private void ExtractConsumptionInfo(string line)
        {
            var matchFormat1 = LookForVolumeConsumptionFormat1.Match(line.Trim());
            var matchFormat2 = LookForVolumeConsumptionFormat2.Match(line.Trim());

            if (!matchFormat1.Success && !matchFormat2.Success)
                return;

            if (matchFormat1.Success)
                ExtractRequiredInformation(matchFormat1);
            else if (matchFormat2.Success)
                ExtractRequiredInformation(matchFormat2);

            Volume vol = this.ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volName);
            if (vol != null)
                SaveConsumptionInformation(vol);
        }

        private void ExtractRequiredInformation(System.Text.RegularExpressions.Match match)
        {
            volName = match.Groups["vol"].Value.Trim();
            saved = ConvertToLong(match.Groups["saved"].Value.Trim());
            savedPct = ConvertToLong(match.Groups["saved_pct"].Value.Trim());
        }

        private long ConvertToLong(string value)
        {
            // An empty group gives 0; any other non-numeric text makes Convert.ToInt64 throw
            // FormatException.
            return !String.IsNullOrEmpty(value) ? Convert.ToInt64(value) : 0;
        }

        private void SaveConsumptionInformation(Volume vol)
        {
            // Creates the settings dictionary on first need, so a found volume ends up with a
            // non-null dictionary even when nothing was saved.
            if (vol.DedupeSettings == null)
                vol.DedupeSettings = new OptionDictionary();
            
            if (saved > 0)
                vol.DedupeSettings["deduplication"] = "true";
        }
    }
}
