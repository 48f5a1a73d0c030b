/*
 * Produces the commands that start replication for one controller; BuildCommand stores the
 * controller and branches on IsCMode. For 7-mode it writes an enable line, restrict lines for
 * volume-to-volume relationships, then one initialize line per relationship. For C-mode it writes
 * one initialize line per SnapMirror relationship whose destination is this controller, with
 * version-dependent paths and an optional type flag.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Linq;
using System.Text;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    /// <summary>
    /// SnapMirror Initialization command.
    /// </summary>
    public class SnapMirrorInitCommand : ICreateSnapMirrorInitCommand
    {
        /// <summary>
        /// Set by BuildCommand; every getter and helper below reads it, so they rely on
        /// BuildCommand having run first.
        /// </summary>
        private Controller controller;

        /// <summary>
        /// Builds the command.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>SnapMirror Initialize command.</returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            if (!this.controller.StorageSystem.IsCMode)
            {
                return SnapMirrorInitCommandsSevenMode;
            }
            return SnapMirrorInitCommandsClusterMode;
        }

        /// <summary>
        /// Gets the snap mirror init commands seven mode.
        /// </summary>
        private string SnapMirrorInitCommandsSevenMode
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                // The call order fixes the output order: the enable line comes first, then all
                // restrict lines, then all initialize lines.
                SnapMirrorInitOnCommand(builder);
                SnapMirrorInitializeCommandSevenMode(builder);
                return builder.ToString().Trim();
            }
        }

        /// <summary>
        /// Gets the snap mirror init commands cluster mode.
        /// </summary>
        private string SnapMirrorInitCommandsClusterMode
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                SnapMirrorInitializeCommandClusterMode(builder);

                return builder.ToString().Trim();
            }
        }

        /// <summary>
        /// Snaps the mirror init on command.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapMirrorInitOnCommand(StringBuilder sb)
        {
            // Any relationship, SnapMirror or not, triggers the line. With none, the whole 7-mode
            // output is empty, since both later loops also add nothing.
            if (controller.SnapshotReplicationRelationships.Count > 0)
            {
                sb.AppendLine("snapmirror on");
            }
        }

        /// <summary>
        /// Snaps the mirror initialization command.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapMirrorInitializeCommandSevenMode(StringBuilder sb)
        {
            controller.SnapshotReplicationRelationships.ToList().ForEach(
                snapMirror =>
                {
                    // Only relationships with no qtree on either end get their destination volume
                    // restricted. This loop keeps collection order and finishes before any
                    // initialize line is written.
                    if (snapMirror.Source.Qtree == null && snapMirror.Destination.Qtree == null)
                    {
                        sb.AppendLine(string.Format("vol restrict {0}", snapMirror.Destination.Volume.Name));
                    }
                });

            // Initialize lines cover every relationship, qtree-based ones included, sorted by
            // destination controller name. The path strings come from the shared
            // DetermineSourceDestPathForSnapMirrorCommand helpers.
            controller.SnapshotReplicationRelationships.OrderBy(snapMirror => snapMirror.Destination.Controller.Name).ToList().ForEach(
                       snapMirror =>
                       {
                           string sourcePath = DetermineSourceDestPathForSnapMirrorCommand.GetSourcePathForSnapMirrorCommand(snapMirror);
                           string destPath = DetermineSourceDestPathForSnapMirrorCommand.GetDestPathForSnapMirrorCommand(snapMirror);
                           sb.AppendLine(string.Format("snapmirror initialize -S {0} {1}", sourcePath, destPath));
                       });
        }

        /// <summary>
        /// Snaps the mirror initialization command cluster mode.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        private void SnapMirrorInitializeCommandClusterMode(StringBuilder sb)
        {
            // Looping on the Volumes of this Authoritative Storage Controller which will serve as non-Authoritative/Destination Storage Controller.
            controller.SnapshotReplicationRelationships.Where(snapmirror => snapmirror is SnapMirror && snapmirror.Destination.Controller == controller).ToList().ForEach(
                snapMirror =>
                {
                    // Unlike the C-mode create command, this path does not filter out "XDP"
                    // relationships. Relationships without a source cluster, or without a VServer
                    // on either volume, are skipped.
                    if (snapMirror.Source.Controller.StorageSystem.Cluster != null
                        && snapMirror.Source.Volume.VServer != null
                        && snapMirror.Destination.Volume.VServer != null)
                    {
                        string controllerVersion = snapMirror.Source.Controller.StorageSystem.BoundPlatformIfKnown.Version;
                        string sourcePath = string.Format("{0}://{1}/{2}", snapMirror.Source.Volume.VServer.Cluster.Name, snapMirror.Source.Volume.VServer.Name, snapMirror.Source.Volume.Name);
                        string destinationPath = string.Format("{0}://{1}/{2}", snapMirror.Destination.Volume.VServer.Cluster.Name, snapMirror.Destination.Volume.VServer.Name, snapMirror.Destination.Volume.Name);
                        if (OntapVersion.FromVersionString(controllerVersion) >= OntapVersion.FromVersionString("8.2"))
                        {
                            sourcePath = string.Format("{0}:{1}", snapMirror.Source.Volume.VServer.Name, snapMirror.Source.Volume.Name);
                            destinationPath = string.Format("{0}:{1}", snapMirror.Destination.Volume.VServer.Name, snapMirror.Destination.Volume.Name);
                        }

                        // The destination path comes before the source path here, and the options
                        // text starts with its own space. A type of "XDP" at 8.2 gives "snapmirror
                        // initialize -destination-path vs2:v1 -source-path vs1:v1 -type XDP".
                        sb.AppendLine(
                         string.Format(
                         "snapmirror initialize -destination-path {0} -source-path {1}{2}",
                         destinationPath,
                         sourcePath,
                         SnapMirrorOptions(snapMirror)));
                    }
                });
        }

        /// <summary>
        /// Snaps the mirror options.
        /// </summary>
        /// <param name="snapMirrorRelationShip">The snap mirror controller.</param>
        /// <returns>SnapMirror options.</returns>
        private string SnapMirrorOptions(SnapshotReplicationRelationship snapMirrorRelationShip)
        {
            SnapMirror snapMirror = snapMirrorRelationShip as SnapMirror;
            string snapMirrorOptions = string.Empty;

            // Only the relationship type is passed on; throttle, tries and schedule are not added
            // to initialize. A non-SnapMirror relationship or an empty type gives empty text.
            if (snapMirror != null && !string.IsNullOrEmpty(snapMirror.RelationshipType))
            {
                snapMirrorOptions = string.Format("{0} -type {1}", snapMirrorOptions, snapMirror.RelationshipType);
            }

            return snapMirrorOptions;
        }
    }
}
