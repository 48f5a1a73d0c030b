/*
 * Holds the user's drive, shelf and operating-system choices that feed the search for conforming
 * models.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;

    using GaldaLor.Synergy.CommonMath;

    [Serializable]
    public class DiskShelfAndOperatingSystemSelections
    {
        public FuzzyDrive SelectedDrive { get; set; }

        public FuzzyShelf SelectedShelf { get; set; }

        public string SelectedOperatingSystem { get; set; }
    }
}
