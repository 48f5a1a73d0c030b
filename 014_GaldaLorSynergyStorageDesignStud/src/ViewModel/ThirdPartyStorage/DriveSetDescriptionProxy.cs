/*
 * Keeps a Description string for a third-party drive set, taken from the GetDescription extension,
 * which gives the storage system's name. The set's Drives collection is reported to the base class
 * as a sub-collection of interest, and UpdateDescriptionProperties recomputes the text.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [AutoNotifyPropertyChanged]
    public class DriveSetDescriptionProxy : DescriptionProxyOfNotifiable<ThirdPartyDriveSet>
    {
        private string description;

        public string Description
        {
            // Only UpdateDescriptionProperties writes this value.
            private set { description = value; }
            get { return description; }
        }

        protected override IEnumerable<INotifyCollectionChanged> GetInterestingSubCollections(ThirdPartyDriveSet driveSet)
        {
            yield return driveSet.Drives;
        }

        protected override void UpdateDescriptionProperties(ThirdPartyDriveSet driveSet)
        {
            Description = driveSet.GetDescription();
        }
    }
}
