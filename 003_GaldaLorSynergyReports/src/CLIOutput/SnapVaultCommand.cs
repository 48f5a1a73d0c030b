/*
 * Generates vault setup commands for one controller; BuildCommand stores the controller and
 * branches on IsCMode. In 7-mode, SnapVaultAccess enables vaulting and grants access to the
 * destination controllers of SnapVault relationships. SnapVaultStart then writes a start line per
 * SnapVault relationship from each end's FullPath. In C-mode, SnapMirror relationships of type
 * "XDP" whose destination is this controller each become a snapmirror create line with
 * vserver:volume paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    /// <summary>
    /// SnapVault Command.
    /// </summary>
    public class SnapVaultCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set by BuildCommand and read by all command builders; the public SnapVaultCModeCommand
        /// getter needs it set first.
        /// </summary>
        private Controller controller;

        /// <summary>
        /// Builds the command.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>SnapVault command.</returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            if (!controller.StorageSystem.IsCMode)
            {
                return SnapVaultCommands;
            }
            else
            {
                return SnapVaultCModeCommand;
            }
        }

        /// <summary>
        /// Gets the snap vault commands.
        /// </summary>
        private string SnapVaultCommands
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Access lines are appended before start lines, and both are trimmed together at
                // the end.
                SnapVaultAccess(builder);
                SnapVaultStart(builder);

                return builder.ToString().Trim();
            }
        }

        /// <summary>
        /// Snaps the vault access.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapVaultAccess(StringBuilder sb)
        {
            // Collects the distinct destination controllers of SnapVault relationships as
            // comma-terminated names. Unlike the SnapMirror access list, they are not sorted.
            string controllerName = string.Empty;
            // Looping thru the Storage Controllers which are Clients of this Authoritative Storage Controller.
            this.controller.SnapshotReplicationRelationships.Where(s => s is SnapVault).Select(s => s.Destination.Controller).Distinct().ToList().ForEach(
                controller =>
                {
                    controllerName = string.Format("{0}{1},", controllerName, controller.Name);
                });

            if (!string.IsNullOrEmpty(controllerName))
            {
                // This runs only when some SnapVault relationship exists, and the trailing comma
                // is cut. For example, controllers x and y give "options snapvault.enable on"
                // followed by "options snapvault.access host=x,y".
                controllerName = controllerName.Remove(controllerName.Length - 1, 1);
                sb.AppendLine("options snapvault.enable on");
                sb.AppendLine(
                    string.Format(
                        "options snapvault.access host={0}", controllerName));
            }
        }

        /// <summary>
        /// Snaps the vault start.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapVaultStart(StringBuilder sb)
        {
            // Lines follow the collection order of the relationships, with no sorting.
            controller.SnapshotReplicationRelationships.Where(s => s is SnapVault).ToList().ForEach(
                snapVault =>
                {
                    // Uses the endpoints' FullPath rather than the shared path helpers the
                    // SnapMirror commands use.
                    sb.AppendLine(string.Format("snapvault start -S {0} {1}", snapVault.Source.FullPath, snapVault.Destination.FullPath));
                });
        }
        /// <summary>
        /// Gets the snap vault commands.
        /// </summary>
        public string SnapVaultCModeCommand
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                SnapVaultCreateCommandCmode(builder);
                return builder.ToString().Trim();
            }
        }
        /// <summary>
        /// Snaps the vault create command cmode.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapVaultCreateCommandCmode(StringBuilder sb)
        {
            // Looping on the Volumes of this Authoritative Storage Controller which will serve as non-Authoritative/Destination Storage Controller.
            controller.SnapshotReplicationRelationships.Where(s => s is SnapMirror && "XDP".Equals((s as SnapMirror).RelationshipType)).Where(snapmirror => snapmirror.Destination.Controller == controller).ToList().ForEach(
                snapMirror =>
                {
                    // Relationships lacking a source cluster, or a VServer on either volume, are
                    // skipped. Paths are always "vserver:volume", with no version check as in the
                    // SnapMirror create command.
                    if (snapMirror.Source.Controller.StorageSystem.Cluster != null
                        && snapMirror.Source.Volume.VServer != null
                        && snapMirror.Destination.Volume.VServer != null)
                    {
                        string sourcePath = string.Format("{0}:{1}", snapMirror.Source.Volume.VServer.Name, snapMirror.Source.Volume.Name);
                        string destinationPath = string.Format("{0}:{1}", snapMirror.Destination.Volume.VServer.Name, snapMirror.Destination.Volume.Name);
                        // Because the filter requires type "XDP", the options always include "
                        // -type XDP", plus " -schedule name" when a cron job is set.
                        sb.AppendLine(
                            string.Format(
                            "snapmirror create -source-path {0} -destination-path {1} {2}",
                            sourcePath,
                            destinationPath,
                            SnapVaultOptions(snapMirror)));
                    }
                });
        }

        /// <summary>
        /// Snaps the vault options.
        /// </summary>
        /// <param name="snapMirrorRelationShip">The snap mirror controller.</param>
        /// <returns>SnapVault options.</returns>
        private string SnapVaultOptions(SnapshotReplicationRelationship snapMirrorRelationShip)
        {
            // The type is added before the schedule, and the schedule uses the cron job's name. A
            // non-SnapMirror relationship, or one with neither value, gives empty text.
            SnapMirror snapMirror = snapMirrorRelationShip as SnapMirror;
            string snapMirrorOptions = string.Empty;

            if (snapMirror != null)
            {
                if (!string.IsNullOrEmpty(snapMirror.RelationshipType))
                {
                    snapMirrorOptions = string.Format("{0} -type {1}", snapMirrorOptions, snapMirror.RelationshipType);
                }

                if (snapMirror.CronJob != null)
                {
                    snapMirrorOptions = string.Format("{0} -schedule {1}", snapMirrorOptions, snapMirror.CronJob.Name);
                }
            }

            return snapMirrorOptions;
        }
    }
}
