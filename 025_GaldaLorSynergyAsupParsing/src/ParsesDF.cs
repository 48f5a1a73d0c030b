namespace GaldaLor.Synergy.Asup.Parsing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using GaldaLor.Synergy.Model.Portability;
    using static GaldaLor.Synergy.Model.Portability.PortableModel;

    /// <summary>
    /// This class will extract volume size parsers
    /// </summary>
    public class ParsesDF : ParsesAsupSections
    {
        /// <summary>
        /// Member variable to store volume name from line
        /// </summary>
        private string volName;

        /// <summary>
        /// Member variable to store volume size from line
        /// </summary>
        private long volSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsesDF"/> class.
        /// </summary>
        /// <param name="parser">Instance of Asup parser</param>
        /// <param name="lunConfiguration">lines drom volume size</param>
        public ParsesDF(AsupParser parser, string lunConfiguration)
            : base(parser, lunConfiguration)
        {
            // Rows come in pairs: a volume size line, then its snapshot line, and the state
            // alternates between the two handlers.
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
        /// This method will extract volume size, volume name
        /// </summary>
        /// <param name="line">Line contains volume size information</param>
        private void ExtractVolumeInfo(string line)
        {
            // Non-matching lines leave the parser waiting for a volume line, so headers and noise
            // are skipped.
            Match match = Expressions.DF.LookForVolumeDetails.Match(line.Trim());
            if (!match.Success)
            {
                return;
            }

            this.volName = match.Groups["vol"].Value.Trim();
            string sizeMatch = match.Groups["size"].Value.Trim();
            // With an empty size group, volSize starts from zero.
            this.volSize = 0;
            if (!string.IsNullOrEmpty(sizeMatch))
            {
                this.volSize = Convert.ToInt64(sizeMatch);
            }

            // The next line is read as the snapshot line; one that does not match is then read
            // again as a possible volume line.
            this.NextLineHandler = new LineHandler(this.LookForVolumeSnapshotSize);
        }

        /// <summary>
        /// This method will extract volume snapshot size
        /// </summary>
        /// <param name="line">Line contains volume snapshot size information</param>
        private void ExtractVolumeSnapshotInfo(string line)
        {
            Match match = Expressions.DF.LookForVolumeSnapshotDetails.Match(line.Trim());
            if (match.Success)
            {
                string sizeMatch = match.Groups["size"].Value.Trim();
                if (!string.IsNullOrEmpty(sizeMatch))
                {
                    // Snapshot size is added to the volume size, so the provisioned size counts
                    // both, e.g. 1000 + 250 = 1250.
                    this.volSize += Convert.ToInt64(sizeMatch);
                }
            }

            // Multiplying by 1024 gives bytes for the stored field, taking the figures to be in
            // kilobytes, e.g. 1250 becomes 1,280,000.
            this.volSize *= 1024;
            // The volume is stored even when the snapshot line did not match, and then it holds
            // only the data size.
            this.FindAndUpdateVolumeSizeDetails();
            this.NextLineHandler = new LineHandler(this.LookForVolumeSize);
            if (!match.Success)
            {
                this.ExtractVolumeInfo(line);
            }
        }

        /// <summary>
        /// Enter volume size information into database
        /// </summary>
        private void FindAndUpdateVolumeSizeDetails()
        {
            VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
            // The size is written only when none is stored yet, so a value set earlier for this
            // row is kept.
            if (volumeRow != null && volumeRow.IsProvisionedSize_BytesNull())
            {
                volumeRow.ProvisionedSize_Bytes = this.volSize;
            }
        }
    }
}
