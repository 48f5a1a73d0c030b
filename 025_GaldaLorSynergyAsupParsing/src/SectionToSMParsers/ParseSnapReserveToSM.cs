/*
 * Applies snap reserve percentages from report lines to volumes and aggregates that the sending
 * controller already owns in the model. Each non-null line is tried against a volume pattern and
 * an aggregate pattern. When both match, the volume match wins. The captured name and percentage
 * are stored in fields, then written to the matching object. Because the extract and update steps
 * share those fields, each update uses the values set just before it.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.CommonMath;
using System.Text.RegularExpressions;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.SnapReserve;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.SnapReserveA;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseSnapReserveToSM : ParseAsupSectionsToSM
    {
        private string name;
        /// <summary>
        /// Keeps the last parsed percentage. A matched line with an empty percentage group reuses
        /// the previous line's value, or 0 if no earlier line set one.
        /// </summary>
        private int snapReservePct;
        public ParseSnapReserveToSM(AsupToSMParser parser, string snapReserve)
            : base(parser, snapReserve)
        {
            this.NextLineHandler = this.HandleAllLines;
        }

        private void HandleAllLines(string line)
        {
            if(line == null)
                return;
            
            ExtractInfo(line);
        }

        private void ExtractInfo(string line)
        {
            Match volMatch = LookForVolumeDetails.Match(line);
            Match aggrMatch = LookForAggregateDetails.Match(line);

            if (!volMatch.Success && !aggrMatch.Success)
                return;

            if(volMatch.Success)
                ExtractVolumeSnapReserveDetails(volMatch);
            else if (aggrMatch.Success)
                ExtractAggregateSnapReserveDetails(aggrMatch);
        }

        private void ExtractVolumeSnapReserveDetails(Match volMatch)
        {
            name = volMatch.Groups["vol"].Value;
            string snapReserveValue = volMatch.Groups["snapreserve"].Value;

            // Convert.ToInt32 throws FormatException if the captured text is not a whole number.
            if (!string.IsNullOrEmpty(snapReserveValue))
                snapReservePct = Convert.ToInt32(snapReserveValue);

            FindAndUpdateVolumeSnapReserve();

        }

        private void ExtractAggregateSnapReserveDetails(Match aggregateMatch)
        {
            name = aggregateMatch.Groups["aggr"].Value;

            string snapReserveValue = aggregateMatch.Groups["snapreserve"].Value;

            if(!string.IsNullOrEmpty(snapReserveValue))
                snapReservePct = Convert.ToInt32(snapReserveValue);

            FindAndUpdateAggregateSnapReserve();
        }

        private void FindAndUpdateVolumeSnapReserve()
        {
            // The lookup uses Single on the controllers, so it throws unless exactly one
            // controller carries the sending system ID.
            Volume vol = this.ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, name);
            if(vol != null)
                vol.SnapReserve_Pct = snapReservePct;

        }

        private void FindAndUpdateAggregateSnapReserve()
        {
            Aggregate aggr = this.ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, name);
            if(aggr != null)
                aggr.SnapReserve = new Proportion((decimal)snapReservePct/100);
        }
    }
}
