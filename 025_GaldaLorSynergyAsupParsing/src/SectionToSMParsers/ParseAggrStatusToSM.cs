/*
 * Turns an aggr status section into scenario-model Aggregate and Volume objects through a chain of
 * line handlers. A header line starts an aggregate and resets its state. Following lines add
 * status words and options until the first line that lists volumes. At that line the aggregate is
 * found or created and the volume names are handled. Names continue until a plex line. The next
 * line is then either a heading, which stops all further parsing, or the next aggregate header.
 */
using System;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseAggrStatusToSM : ParseAsupSectionsToSM
    {
        /// <summary>
        /// Per-aggregate state, reset on each header and read when the aggregate and its volumes
        /// are built.
        /// </summary>
        GaldaLor.Synergy.Model.Things.Aggregate aggregate;
        string aggregateName, aggregateState;

        GaldaLor.Synergy.Model.Things.OptionDictionary aggregateStatus, aggregateOptions;
        bool traditionalVolume; 

        public ParseAggrStatusToSM(AsupToSMParser parser, string aggrStatus) : base(parser, aggrStatus)
        {
            NextLineHandler = LookForAggregateDetails;
        }

        void LookForAggregateDetails(string line)
        {
            // Null and empty lines are skipped and keep the current handler.
            if (string.IsNullOrEmpty(line)) return;

            ExtractAggregateInfo(line.Trim());
        }

        void ExtractAggregateInfo(string line)
        {
            var matched = AggrStatus.LookForAggregateDetails.Match(line);

            if (!matched.Success)
                return;

            // Clearing these gives each aggregate fresh status and option dictionaries instead of
            // adding to the previous aggregate's.
            aggregate = null;

            aggregateStatus = null;
            aggregateOptions = null;

            aggregateName = matched.Groups["aggr"].ToString().Trim();
            aggregateState = matched.Groups["state"].ToString().Trim();

            // Must run before CheckForParsingRefusal, which reads aggregateStatus for 'trad'. The
            // flag is reset on the next line, so the previous aggregate's value cannot carry over.
            AppendAggregateStatusAndOptions(matched);
            traditionalVolume = false;
            FailParsingIfAggregateStatusIsFailed();
            CheckForParsingRefusal();

            NextLineHandler = LookForAggregateStatusAndOptions;
        }

        void CheckForParsingRefusal()
        {
            // Any state other than online, in any letter case, only adds a warning. A state of
            // exactly 'failed' has already thrown, while 'Failed' would reach this warning.
            if (aggregateState.ToLower() != "online")
                Messenger.AddWarning("aggregate in restricted, iron_restricted, or offline state ({0} is {1})",
                                        aggregateName, aggregateState);
            if(aggregateStatus.ContainsKey("trad"))
                traditionalVolume = true;
        }

        void FailParsingIfAggregateStatusIsFailed()
        {
            if (aggregateState.Equals("failed"))
                throw Messenger.MakeFailureException("Failed aggregate found: {0}", aggregateName);
        }

        void LookForAggregateStatusAndOptions(string line)
        {
            if (string.IsNullOrEmpty(line)) return;

            var matched = AggrStatus.LookForAggregateVolumeLine.Match(line);

            if (matched.Success)
            {
                // The aggregate is built only once its status and options are complete, which is
                // at the first volume line.
                InsertAggregateRow();
                ExtractVolumeInfo(matched.Groups["vol"].Value.Trim());
                NextLineHandler = LookForVolumeDetails;
            }
            else
                ExtractAggregateStatusAndOptions(line.Trim());
        }

        void ExtractAggregateStatusAndOptions(string line)
        {
            var matched = AggrStatus.LookForAggregateStatusAndOptions.Match(line);

            if (!matched.Success)
                return;

            AppendAggregateStatusAndOptions(matched);
        }

        void AppendAggregateStatusAndOptions(Match match)
        {
            InitializeOptionDictionaryIfNecessary();

            ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(match.Groups["status"].ToString().Trim(), aggregateStatus);
            ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(match.Groups["options"].ToString().Trim(), aggregateOptions);
        }

        void InitializeOptionDictionaryIfNecessary()
        {
            if (aggregateStatus == null) aggregateStatus = new GaldaLor.Synergy.Model.Things.OptionDictionary();
            if (aggregateOptions == null) aggregateOptions = new GaldaLor.Synergy.Model.Things.OptionDictionary();
        }

        void InsertAggregateRow()
        {
            // An aggregate already owned by this controller is reused unchanged; the flags below
            // are set only for a new one.
            aggregate = ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, aggregateName);
            if (aggregate == null)
            {
                aggregate = new GaldaLor.Synergy.Model.Things.Aggregate();
                aggregate.Name = aggregateName;
                aggregate.Controller = SendingController;
                aggregate.IsImported = true;
                aggregate.IsTradVolume = traditionalVolume;
                aggregate.Status = aggregateStatus;
                aggregate.Options = aggregateOptions;
                // Sync mirroring is detected from either the options or the status.
                if (aggregate.Options.ContainsKey("syncmirrored") || aggregate.Status.ContainsKey("mirrored"))
                    aggregate.IsSyncMirrored = true;
                // hybrid_enabled must be 'on'; the key alone, for example with the value 'off',
                // leaves IsHybrid unset.
                if (aggregate.Options.ContainsKey("hybrid_enabled") && aggregate.Options["hybrid_enabled"] == "on")
                    aggregate.IsHybrid = true;
                // If both SnapLock options are present, Enterprise wins.
                if (aggregate.Options.ContainsKey("snaplock_enterprise"))
                    aggregate.SnapLock = SnapLockType.Enterprise;
                else if (aggregate.Options.ContainsKey("snaplock_compliance"))
                    aggregate.SnapLock = SnapLockType.Compliance;
                else
                    aggregate.SnapLock = SnapLockType.None;
                // A '64-bit' status word gives a large aggregate; without it the aggregate is
                // standard 32-bit.
                if (aggregateStatus.ContainsKey("64-bit"))
                    aggregate.AggrType = AggregateType.Large64Bit;
                else
                    aggregate.AggrType = AggregateType.Standard32Bit;
            }
        }

        void LookForVolumeDetails(string line)
        {
            if (string.IsNullOrEmpty(line)) return;

            var matched = AggrStatus.LookForPlexInfoLine.Match(line);

            // A plex line ends the volume list. The next non-null line decides whether parsing
            // stops or another aggregate begins.
            if (matched.Success)
                NextLineHandler = LookForHeadingRowOrAggregateDetails;
            else
                ExtractVolumeInfo(line);
        }

        void LookForHeadingRowOrAggregateDetails(string line)
        {
            if (line == null) return;

            var matched = AggrStatus.LookForHeadingLine.Match(line);

            // Once the heading is seen, all remaining lines are ignored.
            if (matched.Success)
                NextLineHandler = SkipRemainder;
            else
                LookForAggregateDetails(line);
        }

        void SkipRemainder(string line)
        {
        }

        void ExtractVolumeInfo(string line)
        {
            var data = AggrStatus.AggregateVolumeLineSplitter.Split(line);

            // Blank pieces, such as those left by a trailing separator, are dropped, and names are
            // trimmed.
            for (int i = 0; i < data.Length; i++)
                if (data[i].Trim() != string.Empty)
                    CreateNewVolumeWithThisAggregateAsItsParent(data[i].Trim());
        }

        void CreateNewVolumeWithThisAggregateAsItsParent(string volName)
        {
            // A traditional volume gets no separate Volume object. Otherwise an existing volume of
            // this aggregate is reused, and a new one gets its name, aggregate and the parser's
            // scenario model.
            if(!traditionalVolume)
            {
                var volume = ParserHelper.FindVolumeOwnedByController(aggregate, volName);
                if (volume == null)
                {
                    volume = new GaldaLor.Synergy.Model.Things.Volume();
                    volume.Name = volName;
                    volume.Aggregate = aggregate;
                    volume.Model = Parser.ScenarioModel;
                }
            }
        }
    }
}
