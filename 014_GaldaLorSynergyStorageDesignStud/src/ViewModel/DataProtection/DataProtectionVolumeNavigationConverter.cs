/*
 * Builds the volume list for a data-protection view from a multi-binding that supplies a volume
 * collection and a selected-tab string. Convert remembers the last volume collection it has seen.
 * Each tab string clears what was gathered and adds one filtered container, so the collection must
 * come before the string in the bound values. The private helper decides which volumes qualify on
 * the tab that gets the stricter filter.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Controls;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    public class DataProtectionVolumeNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var compositeVolumnCollection = new CompositeCollection();
            ReadOnlyNotifiableCollection<Volume> volumes = null;
            foreach (var value in values)
            {
                // This is declared inside the loop, so it only holds a string from the same value.
                // A string placed before the collection finds no volumes and adds nothing.
                string selectedTab = null;

                if (value is ReadOnlyNotifiableCollection<Volume>)
                {
                    volumes = value as ReadOnlyNotifiableCollection<Volume>;
                }
                else if (value is string)
                {
                    selectedTab = (string) value;
                    compositeVolumnCollection.Clear();
                }

                if (volumes != null && !string.IsNullOrEmpty(selectedTab))
                {
                    // Where is deferred, so the filter runs when the view enumerates the
                    // container. Every other tab drops only volumes flagged as constituents.
                    var volumeList = selectedTab.Equals("SnapVault")
                        ? volumes.Where(vol => IsClusterSnapVaultSupported(vol))
                        : volumes.Where(vol => !(vol.IsInfiniVolConstituent));

                    compositeVolumnCollection.Add(new CollectionContainer { Collection = volumeList });
                }
            }

            var view = new CollectionViewSource {Source = compositeVolumnCollection};
            return view.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true only for a volume that is not an InfiniteVolume, sits on an unmirrored
        /// aggregate, has the Data role, and whose platform version parses to at least 8.2. For
        /// example, a version of 8.1 gives false.
        /// </summary>
        private bool IsClusterSnapVaultSupported(Volume volume)
        {
            if (volume is InfiniteVolume)
            {
                return false;
            }

            if (volume.Aggregate != null && !volume.Aggregate.IsSyncMirrored && volume.ConstituentRole == ConstituentRoleType.Data)
            {
                var platform = volume.Aggregate.Controller.StorageSystem.BoundPlatformIfKnown;
                if (platform == null)
                {
                    return false;
                }

                var version = platform.Version;
                return OntapVersion.FromVersionString(version) >= OntapVersion.FromVersionString("8.2");
            }

            return false;
        }
    }
}
