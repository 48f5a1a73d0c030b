/*
 * Builds the volume list for a navigation view from a multi-binding that carries a volume
 * collection and a protection-type string. Each string value clears what was built so far. If a
 * collection was seen earlier, it then adds one filtered view of that collection, so the result is
 * a collection view over at most one container. "SnapVault" keeps only volumes that pass
 * IsClusterSnapVaultSupported; any other non-empty string keeps every volume that is not an
 * InfiniVol constituent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    public class DataProtectionVolumeNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {         
            var compositeCollection = new CompositeCollection();           
            ReadOnlyNotifiableCollection<Volume> parentCollection = null;
            foreach (object value in values)
            {
                // Reset on every value, so the filter below runs only on the iteration that reads
                // a string; the collection must come earlier in values than the string, or nothing
                // is added.
                String netSuite = null;
                if (value is ReadOnlyNotifiableCollection<Volume>)
                {
                    parentCollection = value as ReadOnlyNotifiableCollection<Volume>;
                }
                else if (value is String)
                {
                    netSuite = (String)value;
                    // Because of this clearing, when several strings are bound only the last one's
                    // filter remains.
                    compositeCollection.Clear();
                }
                if ((parentCollection != null) && ( !String.IsNullOrEmpty(netSuite)))
                {
                    String defProtection = "SnapVault";
                    IEnumerable<Volume> collection;
                    // The comparison is ordinal and case-sensitive, so "snapvault" takes the
                    // non-SnapVault branch.
                    if (!defProtection.Equals(netSuite))
                    {
                        collection = (from vol in parentCollection where !vol.IsInfiniVolConstituent select vol);
                    }
                    else
                    {
                        // Only Cluster and c-mode deployed storage system's volume can be protected by SnapVault.
                        collection = (from vol in parentCollection where IsClusterSnapVaultSupported(vol) select vol);
                    }                  
                    var container = new CollectionContainer { Collection = collection };
                    compositeCollection.Add(container);
                }
            }
            var outerCollection = new CollectionViewSource { Source = compositeCollection };
            return outerCollection.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        private bool IsClusterSnapVaultSupported(Volume volume)
        {
            if (volume is InfiniteVolume)
            {
                // Infinite Volume is not supported in 8.2
                return false;
            }
            // A volume qualifies only on a striped aggregate as a data constituent whose storage
            // system's bound platform reports version 8.2 or later; an unknown platform
            // disqualifies it.
            if (volume.Aggregate != null && volume.Aggregate.AggrType==AggregateType.striped && volume.ConstituentRole == ConstituentRoleType.datavol)
            {
                var platform = volume.Aggregate.Controller.StorageSystem.BoundPlatformIfKnown;
                if (platform == null)
                {
                    return false;
                }
                String version = platform.Version;
                return (OntapVersion.FromVersionString(version) >= OntapVersion.FromVersionString("8.2"));
            }
            return false;
        }
    }
}
