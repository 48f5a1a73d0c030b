/*
 * Writes commands that create each qtree on the controller's volumes and set its security style,
 * in clustered or 7-mode syntax. BuildCommand stores the controller and a fresh StringBuilder in
 * fields. The chosen Create method appends lines to that shared builder and calls its matching
 * security method right after each create line. Qtrees that take part in any snapshot replication
 * relationship are left out in both modes.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class QtreeCommand : ICreateFilerCommand
    {
        private Controller controller;
        /// <summary>
        /// Replaced on every BuildCommand call, so output from an earlier controller never carries
        /// over; the helpers append to it and assume it is already set.
        /// </summary>
        private StringBuilder sb = null;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Builds the CLI commands used for Maps and Sharing for Qtrees.
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            this.sb = new StringBuilder();
            if (this.controller.StorageSystem.IsCMode)
            {
                QtreeCreateCMode();
            }
            else
            {
                QtreeCreateSevenMode();
            }

            return sb.ToString().Trim();
        }

        #endregion

        #region Sharing and Maps methods

        private void QtreeCreateSevenMode()
        {
            var qtrees = controller.Volumes.SelectMany(vol => vol.Qtrees).Where(qtree => qtree.SnapshotReplicationRelationships.Count == 0);
            foreach (var qtree in qtrees)
            {
                // A qtree q1 on volume vol1 gives /vol/vol1/q1; a path containing a space is
                // wrapped in double quotes so it stays a single argument.
                string qtreePath = "/vol/" + qtree.Volume.Name + "/" + qtree.Name;
                string qtreePathPart = qtreePath.Contains(" ") ? "\"" + qtreePath + "\"" : qtreePath;
                string qtreeCommand = string.Format("qtree create {0}", qtreePathPart);
                sb.AppendLine(qtreeCommand);

                // The security line is written only when a style is set, and directly after its
                // create line, so each qtree's lines stay together.
                if (!string.IsNullOrEmpty(qtree.SecurityStyle))
                {
                    AssignQtreeSecuritySevenMode(qtree);
                }
            }
        }

        private void AssignQtreeSecuritySevenMode(Qtree qtree)
        {
            // The path is rebuilt the same way as in the create method, so both lines name the
            // same quoted path.
            string qtreePath = "/vol/" + qtree.Volume.Name + "/" + qtree.Name;
            string qtreePathPart = qtreePath.Contains(" ") ? "\"" + qtreePath + "\"" : qtreePath;
            string qtreeCommand = string.Format("qtree security {0} {1}", qtreePathPart, qtree.SecurityStyle);
            sb.AppendLine(qtreeCommand);
        }

        private void QtreeCreateCMode()
        {
            // Unlike the 7-mode query, this one keeps only volumes with a VServer, because each
            // clustered line names it.
            var qtrees = controller.Volumes.Where(vol => vol.VServer != null).SelectMany(vol => vol.Qtrees).Where(qtree => qtree.SnapshotReplicationRelationships.Count == 0);
            foreach (var qtree in qtrees)
            {
                string vservername = qtree.Volume.VServer.Name;
                string qtreePath = "/vol/" + qtree.Volume.Name + "/" + qtree.Name;
                string qtreePathPart = qtreePath.Contains(" ") ? "\"" + qtreePath + "\"" : qtreePath;

                string qtreeCommand = string.Format("volume qtree create -vserver {0} -qtree-path {1}", vservername, qtreePathPart);
                sb.AppendLine(qtreeCommand);

                if (!string.IsNullOrEmpty(qtree.SecurityStyle))
                {
                    AssignQtreeSecurityCMode(qtree);
                }
            }
        }

        private void AssignQtreeSecurityCMode(Qtree qtree)
        {
            string vServer = qtree.Volume.VServer.Name;
            string qtreePath = "/vol/" + qtree.Volume.Name + "/" + qtree.Name;
            string qtreePathPart = qtreePath.Contains(" ") ? "\"" + qtreePath + "\"" : qtreePath;

            // An example line is "volume qtree security -vserver vs1 -qtree-path /vol/vol1/q1
            // -security-style" followed by the qtree's style string.
            string qtreeCommand = string.Format("volume qtree security -vserver {0} -qtree-path {1} -security-style {2}", vServer, qtreePathPart, qtree.SecurityStyle);
            sb.AppendLine(qtreeCommand);
        }
        #endregion
    }
}
