/*
 * Wraps one third-party drive set for display. It supplies the user control that shows the set and
 * lists the storage systems in the set's array model that can take third-party storage.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using System;
using System.Linq;
using System.Collections.Generic;

using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [AutoNotifyPropertyChanged]
    public class ThirdPartyDriveSetViewModel : ThirdPartyStorageViewModelBase
    {        
        public ThirdPartyDriveSetViewModel(ThirdPartyDriveSet driveSet)
        {
            DriveSet = driveSet;            
        }
                
        public ThirdPartyDriveSet DriveSet { get; private set; }
    
        public override UserControl CreateView()
        {
            return new View.ThirdPartyStorage.ThirdPartyDriveSetView();
        }

        public IEnumerable<StorageSystem> StorageSystems
        {
            get { 
                // The list is evaluated afresh on each read, so it reflects the array model's
                // current contents rather than a cached list.
                return DriveSet.Array.Model.OfType<StorageSystem>().Where(s => s.SupportsThirdPartyStorage());
            }
        }
    }
}
