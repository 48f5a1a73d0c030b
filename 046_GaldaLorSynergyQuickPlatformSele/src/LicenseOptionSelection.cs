/*
 * Serializable record of one license option with whether it is checked and enabled.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;

    [Serializable]
    public class LicenseOptionSelection
    {
        public LicenseOption LicenseOption { get; set; }

        public bool IsChecked { get; set; }

        public bool IsEnabled { get; set; }
    }
}
