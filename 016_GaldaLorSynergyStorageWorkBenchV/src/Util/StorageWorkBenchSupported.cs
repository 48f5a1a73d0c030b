using System.Collections.ObjectModel;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageWorkBench.Util
{
    /// <summary>
    /// What the workbench offers: the supported platforms, and whether end-of-availability
    /// platforms and drives are shown (the "Interface"/"ShowEOA" option of the options dialog).
    /// </summary>
    public static class StorageWorkBenchSupported
    {
        public static bool ShowEOA()
        {
            return bool.Parse(SynergySettings.Instance.GetValue("Interface", "ShowEOA", "false"));
        }

        /// <summary>
        /// A new collection each call, since callers prune their copy in place.
        /// </summary>
        public static ObservableCollection<PlatformModelRow> GetSupportedPlatforms()
        {
            return ShowEOA()
                ? new ObservableCollection<PlatformModelRow>(GaldaLorSupportedPlatform.GetGaldaLorSupportPlatform())
                : GaldaLorSupportedPlatform.GetGaldaLorSupportPlatformExcludingEOASystems();
        }
    }
}
