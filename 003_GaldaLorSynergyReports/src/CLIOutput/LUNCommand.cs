/*
 * Writes the commands that create each LUN of a controller and map it to its igroups, in clustered
 * or 7-mode syntax chosen by the storage system's IsCMode flag. BuildCommand stores the
 * controller, and the CreateLUN property picks one of two builders. Each builder collects LUNs
 * from the controller's volumes and sorts them by relative path. For every LUN it emits a create
 * line followed directly by that LUN's map lines. LUNReservation supplies the space reservation
 * option, and MapIGroup adds one map line per mapping that has an igroup.
 */
using System;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class LUNCommand : ICreateFilerCommand
    {
        private Controller controller;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Creates the command string for the list of CLI commands for the LUNs
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            return CreateLUN.Trim();
        }
        #endregion

        #region LUN methods

        /// <summary>
        /// Builds the CLI commands so the LUN can be created
        /// </summary>
        /// <returns></returns>
        private string CreateLUN
        {
            get 
            { 
                return controller.StorageSystem.IsCMode ? CreateClusterModeLUN : CreateSevenModeLUN; 
            }
        }

        private string CreateClusterModeLUN
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Clustered output covers only volumes with a VServer, since the create line needs
                // its name; the 7-mode builder takes every volume.
                var luns = controller.Volumes.Where(vol => vol.VServer != null).SelectMany(vol => vol.Luns).OrderBy(lun => lun.RelativePath);

                luns.ToList().ForEach(lun =>
                {
                    // With a qtree the options read "-volume v1 -qtree q1", because
                    // AppendQtreeIfExists supplies a leading space or nothing.
                    sb.AppendLine(String.Format("lun create -vserver {0} -volume {1}{2} -lun {3} -size {4} -ostype {5}{6}", lun.Volume.VServer.Name, lun.Volume.Name, AppendQtreeIfExists(lun), lun.RelativePath, lun.Size_Bytes, lun.OSType, LUNReservation(lun)));
                    MapIGroup(sb, lun);                        
                });

                return sb.ToString();
            }
        }

        private string AppendQtreeIfExists(Lun lun)
        {
            return lun.Qtree == null ? string.Empty : string.Format(" -qtree {0}", lun.Qtree.Name);
        }

        private string CreateSevenModeLUN
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var luns = controller.Volumes.SelectMany(vol => vol.Luns).OrderBy(lun => lun.RelativePath);

                luns.ToList().ForEach(lun =>
                {
                    sb.AppendLine(String.Format("lun create -s {0} -t {1}{2} {3}", lun.Size_Bytes, lun.OSType, LUNReservation(lun), lun.ShortPath));
                    MapIGroup(sb, lun);
                });

                return sb.ToString();
            }
        }

        private string LUNReservation(Lun lun)
        {
            var reserveCommandPart = string.Empty;

            // The mode is read through the LUN's volume, aggregate and controller rather than
            // through the stored controller field.
            if (lun.Volume.Aggregate.Controller.StorageSystem.IsCMode)
            {
                if (!lun.SpaceReservationIsEnabled)
                {
                    reserveCommandPart = " -space-reserve disabled";
                }
                else
                {
                    reserveCommandPart = " -space-reserve enabled";
                }
            }
            else
            {
                // 7-mode adds an option only when reservation is disabled, so an enabled LUN gets
                // no reservation text at all. Clustered output always states enabled or disabled.
                if (!lun.SpaceReservationIsEnabled)
                {
                    reserveCommandPart = " -o noreserve";
                }
            }

            return reserveCommandPart;
        }

        /// <summary>
        /// If the LUN is mapped to an IGroup, build the commands to create the mapping
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="lun"></param>
        private void MapIGroup(StringBuilder sb, Lun lun)
        {
            // Mappings without an igroup are skipped, so a LUN whose mappings have no igroups
            // writes only its create line.
            if (lun.LunMappings.Count > 0)
            {
                var lunMaps = lun.LunMappings.Where(l => l.IGroup != null).ToList();
                lunMaps.ForEach(map =>
                {
                    if (controller.StorageSystem.IsCMode)
                    {
                        // The map line takes its VServer and volume from the qtree's volume when a
                        // qtree is set. It is skipped when that volume has no VServer.
                        var vol = lun.Qtree != null ? lun.Qtree.Volume : lun.Volume;
                        if (vol.VServer != null)
                        {
                            // Every map line for a LUN uses the same lun.ID as its LUN id,
                            // whichever igroup it names.
                            sb.AppendLine(String.Format("lun map -vserver {0} -volume {1}{2} -lun {3} -igroup {4} -lun-id {5}", vol.VServer.Name, vol.Name, AppendQtreeIfExists(lun), lun.RelativePath, map.IGroup.Name, lun.ID));
                        }
                    }
                    else
                    {
                        sb.AppendLine(String.Format("lun map {0} {1} {2}", lun.ShortPath, map.IGroup.Name, lun.ID));
                    }
                });
            }
        }
        #endregion
    }
}
