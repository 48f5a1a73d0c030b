using System;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Reads qtree status lines, stamps the security style onto the owning volume, and adds a qtree
    /// row per volume and name.
    /// </summary>
    public class ParseQtreeStatus : ParsesAsupSections
    {
        string volumeName;     // We will need this volume name to fetch the corresponding volume id
        string qtreeName;      // We need this for inserting a qtree row
        string securityStyle;  // We need this for the volume and qtree rows

        public ParseQtreeStatus(AsupParser parser, string qtreeStatus) : base(parser, qtreeStatus)
        {
            NextLineHandler = HandleAllLines;
        }

        void HandleAllLines(string line)
        {
            if (line == null)   // EOF
                return;

            ExtractInfo(line);
        }

        void ExtractInfo(string line)
        {
            var matched = QtreeStatus.LineSplitter.Match(line);

            // Headers and other lines that do not match are skipped silently.
            if (!matched.Success)  // Not a line with qtree info
                return;

            volumeName = matched.Groups["vol"].Value;
            qtreeName = matched.Groups["tree"].Value;
            securityStyle = matched.Groups["style"].Value;

            // Also writes the security style to the volume when the qtree name is empty.
            var volume_id = GetVolumeId();

            // A zero ID means the volume is not owned by the sending controller, so the qtree is
            // dropped.
            if (volume_id != 0 && qtreeName.Trim() != String.Empty)   // qtree name must not be empty
                InsertQtreeRowAndReturnQtreeId(volume_id);
        }

        int GetVolumeId()
        {
            var volume = Parser.Model.Volume.FindVolumeOwnedByController(volumeName, SendingController.ControllerId);
            if (volume != null)
            {
                if (qtreeName.Trim() == String.Empty)   // only the volume root line carries the volume's style
                    volume.SecurityStyle = securityStyle;
                return volume.VolumeId;
            }
            return 0;
        }

        PortableModel.QtreeRow GetQtreeRow(int volumeId, string qtreeName)
        {
            // Linear scan over all qtree rows; matching is on exact, case-sensitive name plus
            // volume ID.
            return PortableModel.Qtree.Cast<PortableModel.QtreeRow>().FirstOrDefault(qr => qr.Name.Equals(qtreeName) && qr.VolumeId.Equals(volumeId));
        }

        int InsertQtreeRowAndReturnQtreeId(int volumeId)
        {
            var row = GetQtreeRow(volumeId, qtreeName);

            // An existing qtree keeps its first security style; later duplicates do not overwrite
            // it.
            if (row == null)
            {
                row = PortableModel.Qtree.NewQtreeRow();
                row.VolumeId = volumeId;
                row.Name = qtreeName;
                row.SecurityStyle = securityStyle;
                PortableModel.Qtree.AddQtreeRow(row);
            }
            return row.QtreeId;
        }
    }
}
