namespace GaldaLor.Synergy.Asup.Parsing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using GaldaLor.Synergy.Model.Portability;
    using static GaldaLor.Synergy.Model.Portability.PortableModel;

    /// <summary>
    /// This class will extract Aggregate show-Space parsers
    /// </summary>
    public class ParsesAggrShowSpace : ParsesAsupSections
    {
        /// <summary>
        /// Member variable to store volume name from line
        /// </summary>
        private string volume;

        /// <summary>
        /// Member variable to store Allocated size from line
        /// </summary>
        private long allocated;

        /// <summary>
        /// Member variable to store used size from line
        /// </summary>
        private long used;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsesAggrShowSpace"/> class.
        /// </summary>
        /// <param name="parser">Instance of Asup parser</param>
        /// <param name="content">lines drom volume size</param>
        public ParsesAggrShowSpace(AsupParser parser, string content)
            : base(parser, content)
        {
            // Parsing starts in heading search; detail rows are only read after a heading line has
            // matched.
            this.NextLineHandler = new LineHandler(this.LookForVolumeHeading);
        }

        /// <summary>
        /// Locate Volume name and size headings
        /// </summary>
        /// <param name="line">Next line in the input file</param>
        private void LookForVolumeHeading(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            // Lines that are not the heading are skipped, so any text before the heading is
            // ignored.
            Match match = Expressions.AggrShowSpace.LookForVolumeHeading.Match(line);
            if (!match.Success)
            {
                return;
            }

            // From here every non-empty line is treated as a possible volume row until one fails
            // to match.
            this.NextLineHandler = new LineHandler(this.LookForVolumeDetails);
        }

        /// <summary>
        /// Locate Volume details information
        /// </summary>
        /// <param name="line">Next line in the input file</param>
        private void LookForVolumeDetails(string line)
        {
            // Blank lines inside the table are skipped without leaving detail mode.
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            this.ExtractVolumeInfo(line.Trim());
        }

        /// <summary>
        /// This method will extract volume allocated and used size
        /// </summary>
        /// <param name="line">Line contains volume allocated and used size</param>
        private void ExtractVolumeInfo(string line)
        {
            // The first non-matching line ends the table and sends the parser back to heading
            // search, so a later table in the same content is picked up too.
            Match match = Expressions.AggrShowSpace.LookForVolumeDetails.Match(line);
            if (!match.Success)
            {
                this.NextLineHandler = new LineHandler(this.LookForVolumeHeading);
                return;
            }

            this.volume = match.Groups["volume"].ToString().Trim();
            // Convert.ToInt64 throws on a group that is empty or not numeric, so the expression
            // must always capture digits here.
            this.allocated = Convert.ToInt64(match.Groups["allocated"].ToString().Trim());
            this.used = Convert.ToInt64(match.Groups["used"].ToString().Trim());
            this.UpdateVolumeConsumptionInformation();
        }

        /// <summary>
        /// Save the volume allocated and used information in model volume handler.
        /// </summary>
        private void UpdateVolumeConsumptionInformation()
        {
            // Volumes are looked up by name and sending controller; a name that is not on record
            // for that controller is dropped silently.
            VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volume, this.SendingController.ControllerId);
            if (volumeRow != null)
            {
                ConsumptionInformation consumptionInformation = volumeRow.VolumeConsumptionInformation;
                consumptionInformation.Allocated = this.allocated;
                consumptionInformation.UsedIncludingMetadataToMaintainFlexibleVolume = this.used;
                // The consumption object is assigned back so the row re-encodes it; changing its
                // properties alone is not taken as stored.
                volumeRow.EncodedConsumptionInformation = consumptionInformation;
            }
        }
    }
}
