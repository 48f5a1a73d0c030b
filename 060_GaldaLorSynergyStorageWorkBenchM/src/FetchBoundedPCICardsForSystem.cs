/*
 * Wraps the data manager's SysConfigCard rows in observable collections for binding. All three
 * public methods draw on FetchBoundedPCICards, which returns every SysConfigCard row from
 * LazyDataManagerLoader.DataManager. Network cards are the first ten of those rows, while disk
 * adapters and other cards get all of them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public static class FetchBoundedPCICardsForSystem
    {
        private static IEnumerable<SysConfigCardRow> FetchBoundedPCICards(BoundPlatformOSRow boundPlatformOS)
        {
            // Each call enumerates the table again, and each caller gets its own new
            // ObservableCollection filled from it.
            return LazyDataManagerLoader.DataManager.SysConfigCard.AsEnumerable();
        }

        public static ObservableCollection<SysConfigCardRow> FetchBoundedNetWorkCards(BoundPlatformOSRow boundPlatformOS)
        {
            // Takes the first ten rows in table order, or all rows if there are fewer than ten.
            return new ObservableCollection<SysConfigCardRow>(FetchBoundedPCICards(boundPlatformOS).Take(10));
        }

        public static ObservableCollection<SysConfigCardRow> FetchBoundedDiskAdapters(BoundPlatformOSRow boundPlatformOS)
        {
            return new ObservableCollection<SysConfigCardRow>(FetchBoundedPCICards(boundPlatformOS));
        }

        public static ObservableCollection<SysConfigCardRow> FetchBoundedOtherCards(BoundPlatformOSRow boundPlatformOS)
        {
            return new ObservableCollection<SysConfigCardRow>(FetchBoundedPCICards(boundPlatformOS));
        }
    }
}
