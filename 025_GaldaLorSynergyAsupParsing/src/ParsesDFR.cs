namespace GaldaLor.Synergy.Asup.Parsing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using GaldaLor.Synergy.Model.Portability;
    using static GaldaLor.Synergy.Model.Portability.PortableModel;

    /// <summary>
    /// This class will extract df -r parsers
    /// </summary>
    public class ParsesDFR : ParsesAsupSections
    {
        /// <summary>
        /// Member variable to store volume name from line
        /// </summary>
        private string volName;

        /// <summary>
        /// Member variable to store volume size from line
        /// </summary>
        private long size;

        /// <summary>
        /// Member variable to store used size from line
        /// </summary>
        private long used;

        /// <summary>
        /// Member variable to store aviailable size from line
        /// </summary>
        private long avail;

        /// <summary>
        /// Member variable to store lun reserved from line
        /// </summary>
        private long lunReserved;

        /// <summary>
        /// Member variable to store provisioned size
        /// </summary>
        private long provisionedSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsesDFR"/> class.
        /// </summary>
        /// <param name="parser">Instance of Asup parser</param>
        /// <param name="content">lines drom volume size</param>
        public ParsesDFR(AsupParser parser, string content)
            : base(parser, content)
        {
            // Rows come in pairs: a volume line, then its snapshot line.
            this.NextLineHandler = new LineHandler(this.LookForVolumeSize);
        }

        /// <summary>
        /// Locate volume size details
        /// </summary>
        /// <param name="line">Next line in the input file</param>
        private void LookForVolumeSize(string line)
        {
            if (line == null)
            {
                return;
            }

            this.ExtractVolumeInfo(line);
        }

        /// <summary>
        /// Locate volume snapshot size details
        /// </summary>
        /// <param name="line">Next line in the input file</param>
        private void LookForVolumeSnapshotSize(string line)
        {
            if (line == null)
            {
                return;
            }

            this.ExtractVolumeSnapshotInfo(line);
        }

        /// <summary>
        /// This method will extract volume size, used, avail and lunreserved details.
        /// </summary>
        /// <param name="line">Line contains volume space information</param>
        private void ExtractVolumeInfo(string line)
        {
            Match match = Expressions.DFR.LookForVolumeDetails.Match(line.Trim());
            if (!match.Success)
            {
                return;
            }

            // Reset first, so a reserved value from the previous volume does not carry over when
            // this line has a used-adjustment instead.
            this.ResetVariables();
            this.ExtractMatchedInformation(match);
            this.FindAndUpdateVolumeConsumptionInformation(false);
            this.NextLineHandler = new LineHandler(this.LookForVolumeSnapshotSize);
        }

        /// <summary>
        /// This method will extract values mached in regex from group
        /// </summary>
        /// <param name="match"> match result in regex</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
        private void ExtractMatchedInformation(Match match)
        {
            this.volName = match.Groups["vol"].Value.Trim();
            this.size = this.ConvertToLong(match.Groups["size"].Value.Trim());
            this.used = this.ConvertToLong(match.Groups["used"].Value.Trim());
            this.avail = this.ConvertToLong(match.Groups["avail"].Value.Trim());
            // The provisioned size starts at the data size and the snapshot size is added on the
            // next line.
            this.provisionedSize = this.size;
            string reserved = match.Groups["reserved"].Value.Trim();
            // A bracketed reserved value is subtracted from used rather than stored as reserved;
            // e.g. used 900 with "(100)" gives used 800 and lunReserved 0.
            if (reserved.Contains("("))
            {
                // The substring drops the first and last characters, so a bracketed value must be
                // at least two characters long or Substring throws.
                this.used -= this.ConvertToLong(reserved.Substring(1, reserved.Length - 2));
            }
            else
            {
                this.lunReserved = this.ConvertToLong(match.Groups["reserved"].Value.Trim());
            }
        }

        /// <summary>
        /// This method will refresh the variables.
        /// </summary>
        private void ResetVariables()
        {
            this.size = 0;
            this.used = 0;
            this.avail = 0;
            this.lunReserved = 0;
        }

        /// <summary>
        /// This method will extract volume snapshot size, used and avail details.
        /// </summary>
        /// <param name="line">Line contains volume snapshot space information</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
        private void ExtractVolumeSnapshotInfo(string line)
        {
            Match match = Expressions.DFR.LookForVolumeSnapshotDetails.Match(line.Trim());
            if (match.Success)
            {
                this.size = this.ConvertToLong(match.Groups["size"].Value.Trim());
                this.used = this.ConvertToLong(match.Groups["used"].Value.Trim());
                this.avail = this.ConvertToLong(match.Groups["avail"].Value.Trim());
                // provisionedSize is computed here but not written to the model by this class.
                this.provisionedSize += this.size;
            }
            else
            {
                // A line that is not a snapshot row is read again as a possible volume row.
                this.NextLineHandler = new LineHandler(this.LookForVolumeSize);
                this.ExtractVolumeInfo(line);
                return;
            }

            // The snapshot save runs only when the line matches a snapshot row.
            this.FindAndUpdateVolumeConsumptionInformation(true);
            this.NextLineHandler = new LineHandler(this.LookForVolumeSize);
        }

        /// <summary>
        /// convert value to long value
        /// </summary>
        /// <param name="value">Value to be converted to long value</param>
        /// <returns>Converted value or zero if nothing found</returns>
        private long ConvertToLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }

        /// <summary>
        /// Enter Volume related information into database
        /// </summary>
        /// <param name="updateSnapShotDetails">Flag to update snapshot details</param>
        private void FindAndUpdateVolumeConsumptionInformation(bool updateSnapShotDetails)
        {
            // volName is null until a volume line has matched; calling Trim on null would throw,
            // and only ExtractVolumeInfo calls this first.
            if (this.volName.Trim() != string.Empty)
            {
                VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
                if (volumeRow != null)
                {
                    if (updateSnapShotDetails)
                    {
                        this.SaveSnapshotConsumptionInformation(volumeRow);
                    }
                    else
                    {
                        this.SaveVolumeConsumptionInformation(volumeRow);
                    }
                }
            }

            // Clearing after every save keeps the snapshot line from reusing the volume line's
            // used and available figures.
            this.ResetVariables();
        }

        /// <summary>
        /// Save the volume snapshot information in model volume handler.
        /// </summary>
        /// <param name="volRow">Instance of volumeRow</param>
        private void SaveSnapshotConsumptionInformation(VolumeRow volRow)
        {
            // This gets the row's consumption object, creating it when it is missing, so the
            // volume and snapshot saves fill the same object.
            ConsumptionInformation consumptionInformation = volRow.InitializeConsumptionInformationIfNull();
            consumptionInformation.UsedBySnapshots = this.used;
            consumptionInformation.AvailableInSnapshotReserve = this.avail;
            consumptionInformation.SizeOfSnapshotReserve = this.size;
            volRow.EncodedConsumptionInformation = consumptionInformation;
        }

        /// <summary>
        /// Save the volume related information in model volume handler.
        /// </summary>
        /// <param name="volRow">Instance of voluaRow</param>
        private void SaveVolumeConsumptionInformation(VolumeRow volRow)
        {
            ConsumptionInformation consumptionInformation = volRow.InitializeConsumptionInformationIfNull();
            consumptionInformation.UsedByData = this.used;
            consumptionInformation.AvailableForAdditionalData = this.avail;
            consumptionInformation.LunReserved = this.lunReserved;
            consumptionInformation.SizeAfterSnapshotReserve = this.size;
            volRow.EncodedConsumptionInformation = consumptionInformation;
        }
    }
}
