/*
 * Holds the settings of one ONTAP SnapMirror relationship as a serializable data object, with
 * string fields for throttle, window size, schedule, tries and retry that the constructor fills
 * with defaults before any caller sets them.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using System;

    /// <summary>
    /// ONTAP-specific
    /// </summary>
    [Serializable]
    public class SnapMirror : SnapshotReplicationRelationship
    {
        /// <summary>
        /// Options, Schedule, RelationshipType, Name and CronJob are not assigned here, so they
        /// start null and readers must allow for that; Type starts as VSM, the enum's first member.
        /// </summary>
        public SnapMirror()
        {
            Throttle = "";
            Sync = false;
            WSize = "default";
            Outstanding = string.Empty;
            // The four schedule fields start as the literal "-" rather than an empty string.
            SchedMinutes = "-";
            SchedHours = "-";
            SchedDOM = "-";
            SchedDOW = "-";
            SrcPath = string.Empty;
            DestPath = string.Empty;
            Tries = "unlimited";
            Retry = "always";
        }

        public enum SnapMirrorType
        {
            VSM,
            QSM
        }

        [Obsolete(@"ONTAP doesn't let us name SnapVault relationships. If we need a description, add a Description field.")]
        public string Name { get; set; }

        public string Options { get; set; }

        public string Throttle { get; set; }

        public bool Sync { get; set; }

        public string WSize { get; set; }

        public string Outstanding { get; set; }

        public string SchedMinutes { get; set; }

        public string SchedHours { get; set; }

        public string SchedDOM { get; set; }

        public string SchedDOW { get; set; }

        /// <summary>
        /// The constructor still sets this obsolete path to empty, so it reads as null only if a
        /// caller assigns null.
        /// </summary>
        [Obsolete("Use Source.FullPath")]
        public string SrcPath { get; set; }

        [Obsolete("Use Destination.FullPath")]
        public string DestPath { get; set; }

        public string Schedule { get; set; }

        public SnapMirrorType Type { get; set; }

        public string Tries { get; set; }

        public string Retry { get; set; }

        public string RelationshipType { get; set; }

        public CronJob CronJob { get; set; }
    }
}
