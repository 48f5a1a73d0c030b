/*
 * Wraps one named shelf for the disk shelf view. It holds the drive configurations the shelf
 * supports, sorted by capacity, and sends a chosen drive to the shared ShelfSubNavigator. The add
 * command picks the largest drive and writes it through SelectedDriveType.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged()]
    public partial class ShelfAndSupportedDrives : IHaveOnPropertyChangedMethod, IHaveOnExtendedPropertyChangedMethod 
    {
        #region Constructors
        public ShelfAndSupportedDrives(string shelfName, ShelfSubNavigator shelfSubNavigator)
        {
            ShelfName = shelfName;
            ShelfSubNavigator = shelfSubNavigator;
            // The command is given IsShelfSupported, the property that is true only when the shelf
            // has drives to offer.
            AddShelfCommand = new ComposableCommand(AddShelfButtonPressed, this, "IsShelfSupported");
            
        }
        #endregion

        #region Public properties

        public ComposableCommand AddShelfCommand { get; private set; }

        public ShelfSubNavigator ShelfSubNavigator { get; private set; }

        //Shelf Name
        public string ShelfName { get; private set; }

        //Drives that are supported by this Shelf
        [AlsoNotifyForDerivedProperties("IsShelfSupported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDrives { get; set; }

        public bool IsShelfSupported
        {
            get { return SupportedDrives != null && SupportedDrives.Count() > 0; }
        }
        #endregion

        public void ClearSupportedDrives()
        {
            if ( SupportedDrives != null &&  SupportedDrives.Count() > 0)
            {
                SupportedDrives.Clear();
                // Clear keeps the same collection instance, so the count-based IsShelfSupported
                // has to be announced here.
                OnPropertyChanged("IsShelfSupported");
            }
        }


        public void AssignSupportedDrives(Dictionary<string, ObservableCollection<ShelfConfigProxy>> shelfDriveMap)
        {
            // A shelf with no entry in the map keeps its current drive list unchanged.
            if (shelfDriveMap.ContainsKey(ShelfName))
            {
                // Each drive's sort key is the capacity of its DriveRow entry with the largest
                // Item2, so DriveRow must not be empty; drives keyed 1800 GB and 900 GB come out
                // in that order.
                SupportedDrives = new ObservableCollection<ShelfConfigProxy>(shelfDriveMap[ShelfName].OrderByDescending(d =>
                    d.DriveRow.OrderBy(tuple => tuple.Item2).Last().Item1.MarketingCapacity_GB));
                OnPropertyChanged("SupportedDrives");
                OnPropertyChanged("IsShelfSupported");
            }
        }

        public ShelfConfigProxy SelectedDriveType {
            get
            {
                // Reading always yields null; the property only forwards assignments to the
                // navigator.
                return null;}
            set
            {
                ShelfSubNavigator.SelectedDriveType = value;
            } 
           }

        #region Methods

        private void AddShelfButtonPressed()
        {
            { SelectedDriveType = SupportedDrives.ToList().OrderBy(d =>
                       d.DriveRow.OrderBy(tuple => tuple.Item2).Last().Item1.MarketingCapacity_GB).LastOrDefault(); } 
        }
        #endregion
    }
}
