using System;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.DF;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    /// <summary>
    /// Reads df output in pairs: a volume line, then the line after it, which may carry the
    /// snapshot size; when it does not, it is read again as a volume line.
    /// </summary>
    public class ParseDFToSM : ParseAsupSectionsToSM
    {
        private string volName;
        /// <summary>
        /// Sizes are summed in KB and turned into bytes only once the snapshot line is handled.
        /// </summary>
        private Int64 volSize = 0;

        public ParseDFToSM(AsupToSMParser parser,string content):base(parser,content)
        {
           NextLineHandler = LookForVolumeSize;
        }

        private void LookForVolumeSize(string line)
        {
            if (line == null)
                return;

            ExtractVolumeInfo(line);
        }

        private void LookForVolumeSnapshotSize(string line)
        {
            if (line == null)
                return;

            ExtractVolumeSnapshotInfo(line);
        }            

        private void ExtractVolumeInfo(string line)
        {
            var match = LookForVolumeDetails.Match(line.Trim());
            if (!match.Success)
                return;

            volName = match.Groups["vol"].Value.Trim();

            //Size is always provided in KiloBytes
            var size_inKB = match.Groups["size"].Value.Trim();
            // With no size on the line, volSize starts from zero.
            volSize = 0;
            if (!string.IsNullOrEmpty(size_inKB))
                volSize = Convert.ToInt64(size_inKB);

            NextLineHandler = LookForVolumeSnapshotSize;
        }

        private void ExtractVolumeSnapshotInfo(string line)
        {
            var match = LookForVolumeSnapshotDetails.Match(line.Trim());
            if (match.Success)
            {
                var size_inKB = match.Groups["size"].Value.Trim();
                if (!string.IsNullOrEmpty(size_inKB))
                    volSize = volSize + Convert.ToInt64(size_inKB);                
            }
            // Converts KB to bytes even when the snapshot line did not match, e.g. 100 KB + 20 KB
            // snapshot = 122880 bytes.
            volSize *= 1024;

            FindAndUpdateVolumeSizeDetails();
            NextLineHandler = LookForVolumeSize;
            // A line that is not a snapshot row is read again as a possible volume row.
            if (!match.Success)
                ExtractVolumeInfo(line);
        }

        private void FindAndUpdateVolumeSizeDetails()
        {
            var volume = ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volName);
            // Only a volume with no size yet is filled, so a size set elsewhere is kept.
            if (volume != null && volume.ProvisionedSize_Bytes == 0)
            {
                volume.ProvisionedSize_Bytes = volSize;
            }

        }
    }
}
