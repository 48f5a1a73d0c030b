/*
 * Options view model that adds a fixed list of RAID types on top of the shared options base.
 */
namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System.Collections.Generic;
    using CommonMath;
    using CommonMath.RAID;
    using GaldaLor.Synergy.Model.Things;
    using StorageWorkBench.Model;
    using Core.Aspects;
    using Core.Interfaces;

    [AutoNotifyPropertyChanged]
    public class ESeriesOptionsViewModel : OptionsViewModelBase
    {
        public IEnumerable<RaidType> SupportedRaidTypes { get; private set; }

        public ESeriesOptionsViewModel(StorageViewModel storageViewModel, StorageWorkbenchSettings settings)
            : base(storageViewModel, settings)
        {
            // The list is computed once, after the base constructor has loaded the system and
            // settings, from the SSD drive type with the flag true.
            this.SupportedRaidTypes = ExtendsDriveType.GetSupportedRaidTypes(DriveType.SSD, true);
        }
    }
}
