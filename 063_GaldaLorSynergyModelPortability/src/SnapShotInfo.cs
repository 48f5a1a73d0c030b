using System;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// One snapshot of a volume as SNAP-LIST-N lists it: the day it was taken (month name, day,
    /// time), its name, and whether SnapMirror or SnapVault made it.
    /// </summary>
    [Serializable]
    public class SnapShotInfo
    {
        public string Month { get; set; }
        public int Day { get; set; }
        public string Time { get; set; }
        public string Name { get; set; }
        public bool SnapMirror { get; set; }
        public bool SnapVault { get; set; }
    }
}
