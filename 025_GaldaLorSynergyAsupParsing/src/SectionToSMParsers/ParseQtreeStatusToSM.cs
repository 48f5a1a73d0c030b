using System;
using System.Text.RegularExpressions;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Asup.Parsing.Expressions;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    /// <summary>
    /// The volume's own line sets its security style, and each qtree line adds the qtree if it is
    /// not already present.
    /// </summary>
    public class ParseQtreeStatusToSM : ParseAsupSectionsToSM
    {
        private string volumeName;
        private string qtreeName;
        private string securityStyle;

        /// <summary>
        /// Rows are in column format.
        /// The header looks like COL-HEADER-A\nCOL-HEADER-B\nCOL-HEADER-C\n
        /// The body content is: A[spacing]B[spacing]C[spacing]\n
        /// Extracting directly is complicated because some data elements can be null.
        /// This means that columns tend to not align, and the expression may need to be infinitely flexible.
        /// </summary>
        public ParseQtreeStatusToSM(AsupToSMParser parser, string qtreeStatus)
            :base(parser, qtreeStatus)
        {
            NextLineHandler = HandleAllLines;
        }


        private void HandleAllLines(string line)
        {
            if (line == null)
                return;

            ExtractInfo(line);
        }

        private void ExtractInfo(string line)
        {
            var match = QtreeStatus.LineSplitter.Match(line);

            if(!match.Success)
                return;

            volumeName = match.Groups["vol"].Value;
            qtreeName = match.Groups["tree"].Value;
            securityStyle = match.Groups["style"].Value;

            var volume = GetVolume();

            // Lines with a blank qtree name describe the volume itself, so they only update the
            // volume's security style.
            if (volume != null && qtreeName.Trim() != string.Empty)
                InsertQtree(volume);
        }

        private Volume GetVolume()
        {
            var volume = ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volumeName);

            if (volume != null)
            {
                // Only the volume's own line, with a blank qtree name, carries its security style.
                if (qtreeName.Trim() == string.Empty)
                    volume.SecurityStyle = securityStyle;
                return volume;
            }

            return null;
        }

        /// <summary>
        /// The qtreee owned by this volume is one with the name passed into the expression, and whose volume is the provided volume.
        /// </summary>
        private Qtree FindQtree(Volume volume, string qtreeName)
        {

            // Matching is by the volume itself, so a same-named volume on another
            // controller does not hide a new qtree.
            var result = ScenarioModel.OfType<Qtree>().Where(
                            qr => qr.Name.Equals(qtreeName) && qr.Volume == volume).FirstOrDefault();
            return result;
        }

        private void InsertQtree(Volume volume)
        {
            var qtree = FindQtree(volume, qtreeName);

            // Existing qtrees are left unchanged, including their security style.
            if (qtree == null)
            {
                qtree = new Qtree();
                qtree.Volume = volume;
                qtree.Name = qtreeName;
                qtree.SecurityStyle = securityStyle;
            }
        }
    }
}
