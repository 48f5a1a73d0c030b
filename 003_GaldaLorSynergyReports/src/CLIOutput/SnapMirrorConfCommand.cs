/*
 * Writes replication configuration lines for a 7-mode controller and returns empty text for a
 * C-mode one. BuildCommand stores the controller, then SnapMirrorConfCommands emits one line per
 * SnapMirror relationship, sorted by destination controller name. Each line holds the source path,
 * destination path, an option list from SnapMirrorOptions and four schedule fields from
 * SnapMirrorSchedule, separated by single spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    /// <summary>
    /// Snap Mirror conf command class.
    /// </summary>
    public class SnapMirrorConfCommand : ICreateSnapMirrorConfCommand
    {
        /// <summary>
        /// Holds the controller from the last BuildCommand call; SnapMirrorConfCommands reads it,
        /// so it only works after BuildCommand.
        /// </summary>
        private Controller controller;

        /// <summary>
        /// Builds the command.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>SnapMirror Conf command.</returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            if (!this.controller.StorageSystem.IsCMode)
            {
                return SnapMirrorConfCommands();
            }
            return string.Empty;
        }

        /// <summary>
        /// Snaps the mirror conf commands.
        /// </summary>
        /// <returns>SnapMirror Conf Commands.</returns>
        private string SnapMirrorConfCommands()
        {
            StringBuilder builder = new StringBuilder();
            // Sorting runs before OfType, so non-SnapMirror relationships take part in the sort
            // but are dropped from the output. The paths come from the shared
            // DetermineSourceDestPathForSnapMirrorCommand helpers.
            controller.SnapshotReplicationRelationships.OrderBy(s => s.Destination.Controller.Name).OfType<SnapMirror>().ToList().ForEach(
                snapMirror =>
                {
                    string sourcePath = DetermineSourceDestPathForSnapMirrorCommand.GetSourcePathForSnapMirrorCommand(snapMirror);
                    string destPath = DetermineSourceDestPathForSnapMirrorCommand.GetDestPathForSnapMirrorCommand(snapMirror);

                    builder.AppendLine(
                        string.Format(
                        "{0} {1} {2} {3}",
                        sourcePath,
                        destPath,
                        SnapMirrorOptions(snapMirror),
                        SnapMirrorSchedule(snapMirror)));
                });

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Snaps the mirror options.
        /// </summary>
        /// <param name="snapMirror">The snap mirror.</param>
        /// <returns>SnapMirror Options.</returns>
        private string SnapMirrorOptions(SnapMirror snapMirror)
        {
            string snapMirrorOptions = string.Empty;
            // Each present option is written as name=value followed by a comma, in the order kbs
            // (from Throttle), wsize, tries, retry.
            if (!string.IsNullOrEmpty(snapMirror.Throttle))
            {
                snapMirrorOptions = string.Format("{0}kbs={1},", snapMirrorOptions, snapMirror.Throttle);
            }

            if (!string.IsNullOrEmpty(snapMirror.WSize))
            {
                snapMirrorOptions = string.Format("{0}wsize={1},", snapMirrorOptions, snapMirror.WSize);
            }

            if (!string.IsNullOrEmpty(snapMirror.Tries))
            {
                snapMirrorOptions = string.Format("{0}tries={1},", snapMirrorOptions, snapMirror.Tries);
            }

            if (!string.IsNullOrEmpty(snapMirror.Retry))
            {
                snapMirrorOptions = string.Format("{0}retry={1},", snapMirrorOptions, snapMirror.Retry);
            }

            // The last comma is removed, so Throttle "500" and Tries "3" alone give
            // "kbs=500,tries=3". With no options, a single dash still fills the options field of
            // the space-separated line.
            if (snapMirrorOptions != string.Empty)
            {
                snapMirrorOptions = snapMirrorOptions.Remove(snapMirrorOptions.Length - 1, 1);
                return snapMirrorOptions;
            }
            else
            {
                return "-";
            }
        }

        /// <summary>
        /// Snaps the mirror schedule.
        /// </summary>
        /// <param name="snapMirror">The snap mirror.</param>
        /// <returns>SnapMirror schedule.</returns>
        private string SnapMirrorSchedule(SnapMirror snapMirror)
        {
            // Writes minutes, hours, DOW and DOM in that order, replacing only an exact empty
            // string with a dash. A null value is not replaced, and string.Format writes it as
            // nothing.
            return string.Format(
                "{0} {1} {2} {3}",
                snapMirror.SchedMinutes == string.Empty ? "-" : snapMirror.SchedMinutes,
                snapMirror.SchedHours == string.Empty ? "-" : snapMirror.SchedHours,
                snapMirror.SchedDOW == string.Empty ? "-" : snapMirror.SchedDOW,
                snapMirror.SchedDOM == string.Empty ? "-" : snapMirror.SchedDOM);
        }
    }
}
