/*
 * Serializable set of five independent on/off build settings, all false by default and with no
 * checks between them.
 */
using System;

namespace GaldaLor.Synergy.CommonMath
{
    [Serializable]
    public class SystemBuildOptions
    {
        public bool WholeDiskShelf { get; set; }

        public bool LocalSyncMirror { get; set; }

        public bool MultiPathHighAvailability { get; set; }

        public bool DedicatedRootAggregate { get; set; }

        public bool StartAggregatesAtRaidGroupBoundaries { get; set; }
    }
}
