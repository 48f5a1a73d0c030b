/*
 * Reads snapshot schedule lines and stores each schedule on the named volume or aggregate of the
 * sending controller. One pattern captures a type, a name and the schedule. A trimmed, lowercased
 * type of "volume" takes the volume path, and any other type takes the aggregate path. Aggregates
 * keep the raw schedule string. For volumes, the weekly, daily and hourly counts go into the
 * volume's schedule settings, and only the part after '@' is kept as SnapSched. Nothing changes
 * when the object is not found or the schedule is empty.
 */
using GaldaLor.Synergy.Model.Things;
using System.Text.RegularExpressions;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.SnapSched;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseSnapSchedAndSnapSchedA : ParseAsupSectionsToSM
    {
        private string volumeName;
        private string aggregateName;
        private string snapSched;

        public ParseSnapSchedAndSnapSchedA(AsupToSMParser parser, string snapSched) : base(parser, snapSched)
        {
            NextLineHandler = HandleAllLines;
        }

        private void HandleAllLines(string line)
        {
            if(line == null)
                return;

            ExtractInfo(line);
        }

        private void ExtractInfo(string line)
        {
            Match volOrAggrMatch = LookForVolumeOrAggregateDetails.Match(line);

            if (!volOrAggrMatch.Success)
                return;

            string type = volOrAggrMatch.Groups["type"].Value.Trim().ToLower();
            snapSched = volOrAggrMatch.Groups["snapsched"].Value.Trim();

            if (type.Equals("volume"))
            {
                volumeName = volOrAggrMatch.Groups["name"].Value.Trim();
                FindAndUpdateVolumeSnapSchedInfo();
            }
            else
            {
                aggregateName = volOrAggrMatch.Groups["name"].Value.Trim();
                FindAndUpdateAggregateSnapSchedInfo();
            }
        }

        private void FindAndUpdateAggregateSnapSchedInfo()
        {
            Aggregate aggr = this.ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, aggregateName);

            if((null != aggr) && !string.IsNullOrEmpty(snapSched))
                aggr.SnapSched = snapSched;
        }

        private void FindAndUpdateVolumeSnapSchedInfo()
        {
            Volume vol = this.ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volumeName);
            if (null != vol && !string.IsNullOrEmpty(snapSched))
                vol.SnapSched = AddSnapScheduleOptions(vol.SnapshotScheduleSettings, snapSched);

        }

        /// <summary>
        /// Splits on spaces and '@'. For example, "0 2 6@8,12,16,20" gives weekly "0", daily "2"
        /// and hourly "6", and returns "8,12,16,20". Missing fields become "0". Without a fourth
        /// part the return value is empty, so the volume's SnapSched becomes empty.
        /// </summary>
        private string AddSnapScheduleOptions(OptionDictionary options, string portableModelSnapSched)
        {
            string[] splitSpaceAtSign = portableModelSnapSched.Split(new char[] { ' ', '@' });
            options["weekly"] = (splitSpaceAtSign.Length > 0) ? splitSpaceAtSign[0] : "0";
            options["daily"] = (splitSpaceAtSign.Length > 1) ? splitSpaceAtSign[1] : "0";
            options["hourly"] = (splitSpaceAtSign.Length > 2) ? splitSpaceAtSign[2] : "0";
            return (splitSpaceAtSign.Length > 3) ? splitSpaceAtSign[3] : string.Empty;
        }
    }
}
