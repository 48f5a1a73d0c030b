namespace GaldaLor.Synergy.Asup.Parsing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using GaldaLor.Synergy.Model.Portability;
    using static GaldaLor.Synergy.Model.Portability.PortableModel;

    /// <summary>
    /// This class will parse Aggregates Space details
    /// </summary>
    public class ParsesDFA : ParsesAsupSections
    {
        /// <summary>
        /// Variable to store aggregatename
        /// </summary>
        private string aggregateName;

        /// <summary>
        /// Variable to store size
        /// </summary>
        private long size;

        /// <summary>
        /// Variable to store avail
        /// </summary>
        private long avail;

        /// <summary>
        /// Variable to store used
        /// </summary>
        private long used;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsesDFA"/> class.
        /// </summary>
        /// <param name="parser">Instance of Asup parser</param>
        /// <param name="content">lines containing df -A information</param>
        public ParsesDFA(AsupParser parser, string content)
            : base(parser, content)
        {
            // Every line is checked on its own; no heading is needed and rows may come in any
            // order.
            this.NextLineHandler = new LineHandler(this.LookForAggregateDetails);
        }

        /// <summary>
        /// This method will look for aggregate deatils
        /// </summary>
        /// <param name="line">Line contains aggregate information</param>
        private void LookForAggregateDetails(string line)
        {
            if (line == null)
            {
                return;
            }

            this.ExtractAggregateDetails(line);
        }

        /// <summary>
        ///  This method will parse Aggregates Space details
        /// </summary>
        /// <param name="line">Line contains aggregate space information</param>
        private void ExtractAggregateDetails(string line)
        {
            // The snapshot pattern is tried first because it takes precedence; when both match,
            // the line counts as a snapshot row.
            Match match1 = Expressions.DFA.LookForAggregateSnapshotDetails.Match(line.Trim());
            Match match2 = Expressions.DFA.LookForAggregateDetails.Match(line.Trim());
            if (match1.Success)
            {
                this.ExtractAggregateSnapshotDetails(match1);
            }
            else if (match2.Success)
            {
                this.ExtractAggregateDetails(match2);
            }

            // When neither pattern matches, nothing is written, since both flags are false, and
            // the fields keep their values.
            this.FindAndUpdateAggregateDetails(match2.Success, match1.Success);
        }

        /// <summary>
        /// Enter Aggregate related information into database
        /// </summary>
        /// <param name="aggregateDetailsFound"> flag for aggregate details</param>
        /// <param name="snapshotDetailsFound"> flag for snapshot details</param>
        private void FindAndUpdateAggregateDetails(bool aggregateDetailsFound, bool snapshotDetailsFound)
        {
            // The aggregate name stays null until the first matching line, so earlier lines cannot
            // cause a lookup.
            if (!string.IsNullOrEmpty(this.aggregateName))
            {
                AggregateRow aggregateRow = this.Parser.Model.Aggregate.FindAggregateOwnedByController(this.aggregateName, this.SendingController.ControllerId);
                if (aggregateRow != null)
                {
                    if (snapshotDetailsFound)
                    {
                        this.UpdateSnapshotCunsumptionInformation(aggregateRow);
                    }
                    else if (aggregateDetailsFound)
                    {
                        // The snapshot row and the aggregate row each write their own fields of
                        // the same consumption object, so their order does not matter.
                        this.UpdateAggregateCunsumptionInformation(aggregateRow);
                    }
                }
            }
        }

        /// <summary>
        /// Save the Aggregate services related information in model aggregate handler.
        /// </summary>
        ///<param name="aggregateRow"> Instance of aggregaterow</param>
        private void UpdateAggregateCunsumptionInformation(AggregateRow aggregateRow)
        {
            ConsumptionInformation consumptionInformation = aggregateRow.AggregateConsumptionInformation;
            consumptionInformation.SizeAfterSnapshotReserve = this.size;
            consumptionInformation.AvailableForAdditionalData = this.avail;
            consumptionInformation.UsedByData = this.used;

            // Assigning the object back re-encodes it on the row; changing properties alone is not
            // taken as stored.
            aggregateRow.EncodedConsumptionInformation = consumptionInformation;
            // The figures are reset only after a row is saved; when the aggregate is not found,
            // they stay until the next match overwrites them.
            this.ResetValues();
        }

        /// <summary>
        /// Save the snapshot details in model aggregate handler.
        /// </summary>
        /// <param name="aggregateRow"> Instance of aggregaterow</param>
        private void UpdateSnapshotCunsumptionInformation(AggregateRow aggregateRow)
        {
            ConsumptionInformation consumptionInformation = aggregateRow.AggregateConsumptionInformation;
            consumptionInformation.SizeOfSnapshotReserve = this.size;
            consumptionInformation.AvailableInSnapshotReserve = this.avail;
            consumptionInformation.UsedBySnapshots = this.used;

            aggregateRow.EncodedConsumptionInformation = consumptionInformation;
            this.ResetValues();
        }

        /// <summary>
        /// reset variable values
        /// </summary>
        private void ResetValues()
        {
            this.size = 0;
            this.avail = 0;
            this.used = 0;
        }

        /// <summary>
        /// this method will extract value parsed in regex
        /// </summary>
        /// <param name="match"> aggregate snapshot regex value</param>
        private void ExtractAggregateSnapshotDetails(Match match)
        {
            this.aggregateName = match.Groups["aggr"].Value.Trim();
            this.size = this.ConvertToLong(match.Groups["size"].Value.Trim());
            this.used = this.ConvertToLong(match.Groups["used"].Value.Trim());
            this.avail = this.ConvertToLong(match.Groups["avail"].Value.Trim());
        }

        /// <summary>
        /// this method will extract value parsed in regex
        /// </summary>
        /// <param name="match"> aggregate regex value</param>
        private void ExtractAggregateDetails(Match match)
        {
            this.aggregateName = match.Groups["aggr"].Value.Trim();
            this.size = this.ConvertToLong(match.Groups["size"].Value.Trim());
            this.used = this.ConvertToLong(match.Groups["used"].Value.Trim());
            this.avail = this.ConvertToLong(match.Groups["avail"].Value.Trim());
        }

        /// <summary>
        /// convert to long datatype
        /// </summary>
        /// <param name="value"> parsed group value</param>
        /// <returns>value of long</returns>
        private long ConvertToLong(string value)
        {
            // Empty groups count as zero, but text that is not numeric still makes Convert.ToInt64
            // throw.
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }
    }
}
