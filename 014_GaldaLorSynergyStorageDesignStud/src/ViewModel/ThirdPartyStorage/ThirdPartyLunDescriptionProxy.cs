/*
 * Exposes a third-party drive's description as a bindable property, recomputing it from the drive
 * each time the base proxy calls for its description properties to be updated.
 */
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [AutoNotifyPropertyChanged]
    public class ThirdPartyLunDescriptionProxy : DescriptionProxyOfNotifiable<ThirdPartyDrive>
    {
        public string Description { get; private set; }

        protected override void UpdateDescriptionProperties(ThirdPartyDrive drive)
        {
            Description = drive.GetDescription();
        }
    }
}
