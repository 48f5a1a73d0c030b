namespace GaldaLor.Synergy.Asup.Parsing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using GaldaLor.Synergy.Model.Portability;
    using static GaldaLor.Synergy.Model.Portability.PortableModel;

    /// <summary>
    /// This class will extract cmd_df_s parsers
    /// </summary>
    public class ParsesDFS : ParsesAsupSections
    {
        /// <summary>
        /// Member variable to store volume name from line
        /// </summary>
        private string volName;

        /// <summary>
        /// Member variable to store saved size from line
        /// </summary>
        private long saved;

        /// <summary>
        /// Member variable to store saved percentage from line
        /// </summary>
        private long savedPct;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsesDFS"/> class.
        /// </summary>
        /// <param name="parser">Instance of Asup parser</param>
        /// <param name="content">lines drom volume size</param>
        public ParsesDFS(AsupParser parser, string content)
            : base(parser, content)
        {
            this.NextLineHandler = new LineHandler(this.LookForVolumeConsumptionDetails);
        }

        /// <summary>
        /// This method will look for volume consumption details
        /// </summary>
        /// <param name="line">Next line in the input file</param>
        private void LookForVolumeConsumptionDetails(string line)
        {
            if (line == null)
            {
                return;
            }

            this.ExtractConsumptionInfo(line);
        }

        /// <summary>
        /// This method will extract values in group format
        /// </summary>
        /// <param name="line">Current line in the input file</param>
        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "Reviewed. Suppression is OK here.")]
        private void ExtractConsumptionInfo(string line)
        {
            // Both layouts are tried on every line; format 1 takes precedence when both match.
            Match match1 = Expressions.DFS.LookForVolumeConsumptionFormat1.Match(line.Trim());
            Match match2 = Expressions.DFS.LookForVolumeConsumptionFormat2.Match(line.Trim());
            if (!match1.Success && !match2.Success)
            {
                return;
            }

            if (match1.Success)
            {
                this.ExtractRequiredInformation(match1);
            }
            else if (match2.Success)
            {
                this.ExtractRequiredInformation(match2);
            }

            // The lookup is by name and sending controller; volumes not found are skipped without
            // error.
            VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
            if (volumeRow != null)
            {
                this.SaveConsumptionInformation(volumeRow);
            }
        }

        /// <summary>
        /// Save the required value to respective variables
        /// </summary>
        /// <param name="match"> instance of match</param>
        private void ExtractRequiredInformation(Match match)
        {
            this.volName = match.Groups["vol"].Value.Trim();
            this.saved = this.ConvertToLong(match.Groups["saved"].Value.Trim());
            // A percentage written with a sign or decimals would make Convert.ToInt64 throw, so
            // the group must hold a bare integer.
            this.savedPct = this.ConvertToLong(match.Groups["saved_pct"].Value.Trim());
        }

        /// <summary>
        /// convert string to long value
        /// </summary>
        /// <param name="value">value to be converted</param>
        /// <returns>converted long value</returns>
        private long ConvertToLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }

        /// <summary>
        /// Save the volume consumption information in model volume handler.
        /// </summary>
        /// <param name="volRow">Instance of voluaRow</param>
        private void SaveConsumptionInformation(VolumeRow volRow)
        {
            ConsumptionInformation consumptionInformation = volRow.InitializeConsumptionInformationIfNull();
            consumptionInformation.Saved = this.saved;
            consumptionInformation.SavedPct = this.savedPct;

            // Deduped is only ever set, never cleared, so a true flag already on the object is
            // kept when saved is zero.
            if (this.saved > 0)
            {
                consumptionInformation.Deduped = true;
            }

            // Assigning the object back re-encodes it on the row; changing properties alone is not
            // taken as stored.
            volRow.EncodedConsumptionInformation = consumptionInformation;
        }
    }
}
