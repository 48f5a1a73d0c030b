/*
 * Keeps a display Description of a Shelf up to date for a notifying base proxy. It names what the
 * base should watch: the shelf model and number properties and the drive collection. It also
 * supplies how to rebuild the text, through the shared stack, shelf and drive describer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Things.Properties;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ShelfDescriptionProxy : DescriptionProxyOfNotifiable<Shelf>
    {
        public string Description { get; private set; }

        protected override IEnumerable<String> GetInterestingPropertyNames()
        {
            // nameof ties these strings to Shelf's property names, so a renamed property cannot
            // silently stop being watched.
            yield return nameof(Shelf.ShelfModelIfKnown);
            yield return nameof(Shelf.Number);

        }

        protected override IEnumerable<INotifyCollectionChanged> GetInterestingSubCollections(Shelf shelf)
        {
            // The drives are watched as a collection, so adding or removing a drive can also
            // refresh the description.
            yield return shelf.Drives;
        }

        protected override void UpdateDescriptionProperties(Shelf shelf)
        {
            Description = DescribesStacksAndShelvesAndDrives.GetDescription(shelf);
        }
    }
}
