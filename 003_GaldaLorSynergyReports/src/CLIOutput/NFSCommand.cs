using System;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    /// <summary>
    /// Writes persistent NFS exports for legacy mode only. Clustered mode always yields an empty
    /// string.
    /// </summary>
    public class NFSCommand : ICreateFilerCommand
    {
        private Controller controller;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Creates the command string for the list of CLI commands for the NFSExports
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;

            string cmds = string.Empty;
            if (!this.controller.StorageSystem.IsCMode)
            {
                cmds = CreateNFSExports.Trim();
            }

            return cmds; 
        }
        #endregion

        #region NFSExport methods

        /// <summary>
        /// Builds the CLI commands so the NFSExport can be created
        /// </summary>
        /// <returns></returns>
        private string CreateNFSExports
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                foreach (NFSExport nfsexport in controller.NFSExports)
                {
                    // "-p" makes the export persistent. The option string and the path are written
                    // exactly as stored, without quoting.
                    string commandString = String.Format("exportfs -p {0} {1}", nfsexport.ExportString, nfsexport.FullPath);
                    sb.AppendLine(commandString);
                }

                return sb.ToString();
            }
        }
        #endregion
    }
}
