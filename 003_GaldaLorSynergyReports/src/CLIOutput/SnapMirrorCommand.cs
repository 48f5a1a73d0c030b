/*
 * Builds replication setup commands for one controller as newline-separated CLI text. BuildCommand
 * stores the controller and branches on IsCMode. In 7-mode it yields one access line listing the
 * destination controller names. In C-mode it yields a create line for each SnapMirror relationship
 * whose type is not "XDP" and whose destination is this controller; the paths are formatted by the
 * source platform version, and the flags come from SnapMirrorOptions.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    /// <summary>
    /// SnapMirror command.
    /// </summary>
    public class SnapMirrorCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set by BuildCommand and read by both property getters and the create helper, so those
        /// getters depend on BuildCommand having run first for the intended controller.
        /// </summary>
        private Controller controller;

        /// <summary>
        /// Builds the command.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>SnapMirror command.</returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            if (!controller.StorageSystem.IsCMode)
            {
                return SnapMirrorAccessCommand;
            }
            else
            {
                return SnapMirrorInitCommandsCMode;
            }
        }

        /// <summary>
        /// Gets the snap mirror access command.
        /// </summary>
        private string SnapMirrorAccessCommand
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                // Accumulates destination controller names, each followed by a comma. The
                // relationships are sorted by destination name before Distinct removes repeated
                // controllers.
                string controllerName = string.Empty;
                // Looping thru the Storage Controllers which are Clients of this Authoritative Storage Controller.                
                this.controller.SnapshotReplicationRelationships.OrderBy(s => s.Destination.Controller.Name).Select(s => s.Destination.Controller).Distinct().ToList().ForEach(
                    controller =>
                    {
                        controllerName = string.Format("{0}{1},", controllerName, controller.Name);
                    });

                // An empty name list means the controller has no relationships, so no access line
                // is written and the property returns empty text.
                if (!string.IsNullOrEmpty(controllerName))
                {
                    // Drops the trailing comma. Destinations named b, a and b sort to a, b, b and
                    // collapse to a and b. They build "a,b," and yield "options snapmirror.access
                    // host=a,b".
                    controllerName = controllerName.Remove(controllerName.Length - 1, 1);
                    builder.AppendLine(
                        string.Format(
                            "options snapmirror.access host={0}", controllerName));
                }

                return builder.ToString().Trim();
            }
        }

        /// <summary>
        /// Gets the snap mirror init commands cmode.
        /// </summary>
        /// <value>
        /// The string.
        /// </value>
        public string SnapMirrorInitCommandsCMode
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                SnapMirrorInitializeCommandCmode(builder);
                return builder.ToString().Trim();
            }
        }

        /// <summary>
        /// Snaps the mirror initialize command cmode.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void SnapMirrorInitializeCommandCmode(StringBuilder sb)
        {
            // Looping on the Volumes of this Authoritative Storage Controller which will serve as non-Authoritative/Destination Storage Controller.
            controller.SnapshotReplicationRelationships.Where(s => s is SnapMirror && !"XDP".Equals((s as SnapMirror).RelationshipType))
                .Where(snapmirror => snapmirror.Destination.Controller == controller).ToList().ForEach(
                snapMirror =>
                {
                    // Relationships without a source cluster, or without a VServer on either
                    // volume, are skipped without output, because the path formats below need
                    // VServer names.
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

                        // Options are appended straight after the destination path with no
                        // separator, since each option fragment from SnapMirrorOptions begins with
                        // its own space.
                        sb.AppendLine(
                         string.Format(
                         "snapmirror create -source-path {0} -destination-path {1}{2}",
                         sourcePath,
                         destinationPath,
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
            // A relationship that is not a SnapMirror yields empty options; the caller here only
            // passes relationships that passed the SnapMirror type filter.
            SnapMirror snapMirror = snapMirrorRelationShip as SnapMirror;
            string snapMirrorOptions = string.Empty;

            if (snapMirror != null)
            {
                // Flags are added in the fixed order throttle, tries, type, schedule, each only
                // when its value is present. For example, Throttle "100", Tries "2", an empty type
                // and no cron job give " -throttle 100 -tries 2".
                if (!string.IsNullOrEmpty(snapMirror.Throttle))
                {
                    snapMirrorOptions = string.Format("{0} -throttle {1}", snapMirrorOptions, snapMirror.Throttle);
                }

                if (!string.IsNullOrEmpty(snapMirror.Tries))
                {
                    snapMirrorOptions = string.Format("{0} -tries {1}", snapMirrorOptions, snapMirror.Tries);
                }

                if (!string.IsNullOrEmpty(snapMirror.RelationshipType))
                {
                    snapMirrorOptions = string.Format("{0} -type {1}", snapMirrorOptions, snapMirror.RelationshipType);
                }
                // The schedule flag uses the cron job's name, not its fields.
                if (snapMirror.CronJob != null)
                {
                    snapMirrorOptions = string.Format("{0} -schedule {1}", snapMirrorOptions, snapMirror.CronJob.Name);
                }
            }

            return snapMirrorOptions;
        }
    }
}
