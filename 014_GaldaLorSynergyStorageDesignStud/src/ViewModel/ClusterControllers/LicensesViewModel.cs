/*
 * Builds the license editor rows shown for either one controller or a whole cluster, and rebuilds
 * them when the watched storage system's BoundPlatformIfKnown property changes. A constructor
 * stores the owner in c and calls CompleteSetup, which creates the collection and both commands,
 * fills the rows, then registers as a weak listener on that storage system. SetUpLicenses picks
 * controller or cluster editors by casting c. The view's loaded command resizes grid columns in
 * two passes, and the delete command clears one row in place.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public class LicensesViewModel : IWeakEventListener
    {
        /// <summary>
        /// Holds either a Controller or a Cluster; SetUpLicenses tells them apart by casting, so
        /// any other kind would produce no rows.
        /// </summary>
        private readonly BelongsToScenario c;
        public ObservableCollection<IWeakEventListener> Licenses { get; private set; }
        public ComposableCommand DeleteCommand { get; private set;  }
        public ComposableCommand LicensesView_Loaded{ get; private set; }

        public LicensesViewModel(Controller controller)
        {
            c = controller;
            CompleteSetup(controller.StorageSystem);
        }

        public LicensesViewModel(Cluster cluster)
        {
            
            c = cluster;
            // With no storage systems CompleteSetup never runs, so Licenses and both commands stay
            // null and no listener is registered; otherwise only the first system is watched.
            if (cluster.StorageSystems.Any())
            {
                CompleteSetup(cluster.StorageSystems.First());
            }
        }

        private void CompleteSetup(StorageSystem system)
        {
            Licenses = new ObservableCollection<IWeakEventListener>();
            AttachCommands();
            SetUpLicenses();
            // The weak listener lets the system raise property changes without keeping this view
            // model alive; each notification reaches ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(system, this, "BoundPlatformIfKnown");
        }

        private void AttachCommands()
        {
            DeleteCommand = new ComposableCommand((license) => Delete(license));
            LicensesView_Loaded = new ComposableCommand(param => HandleViewLoadedEvent(param));
        }

        private void SetUpLicenses()
        {
            // A controller whose StorageSystem is null matches neither branch below, because the
            // Cluster cast is null too, so no rows are added.
            var controller = c as Controller;
            var cluster = c as Cluster;
            // First, handle the case where the object we were given was a controller
            if (controller != null && controller.StorageSystem != null)
            {
                // One row per option from the default factory, in the factory's order.
                foreach (string licenseKey in new DefaultLicenseOptionFactory().LicenseOptions.Select(option => option.LicenseIdentifier))
                {
                    // The vstorageattach row is kept if the storage system supports it or the
                    // controller already has a license entry under that key.
                    if (licenseKey.Equals("vstorageattach") && !controller.StorageSystem.SupportsVStorageAttachLicense() &&
                        !controller.Licenses.ContainsKey("vstorageattach"))
                        continue;
                    
                    Licenses.Add(new ControllerLicenseEditorViewModel(controller, licenseKey));
                }
            }

                // Otherwise, we were given a cluster.
            else if (cluster != null)
            {
                foreach (string licenseKey in new DefaultLicenseOptionFactory().LicenseOptions.Select(option => option.LicenseIdentifier))
                {
                    // For a cluster, a single supporting storage system, or an existing cluster
                    // entry for the key, is enough to keep the row.
                    if (licenseKey.Equals("vstorageattach") && !cluster.StorageSystems.Any(s => s.SupportsVStorageAttachLicense()) &&
                        !cluster.Licenses.ContainsKey("vstorageattach"))
                        continue;
                     
                    Licenses.Add(new ClusterLicenseEditorViewModel(cluster, licenseKey));
                }
            }
        }

        /// <summary>
        /// Arguments of any other type, and null, are ignored; a matching row stays in the list
        /// with an empty key and unchecked.
        /// </summary>
        private void Delete(Object license)
        {
            if (license != null)
            {
                if (license is ControllerLicenseEditorViewModel)
                {
                    var model = license as ControllerLicenseEditorViewModel;
                    model.LicenseKey = string.Empty;
                    model.IsChecked = false;
                    
                }
                else if (license is ClusterLicenseEditorViewModel)
                {
                    var model = license as ClusterLicenseEditorViewModel;
                    model.LicenseKey = string.Empty;
                    model.IsChecked = false;

                }
            }
        }

        private void HandleViewLoadedEvent(object param)
        {
            var dialogView = param as FrameworkElement;
            if (dialogView != null)
            {
                // If the parameter is not a FrameworkElement or no grid has that name, the columns
                // are left unchanged.
                var gridView = dialogView.FindName("LicensesGridView") as RadGridView;
                if (gridView != null)
                {
                    AdjustTheGridViewColumnWidths(gridView);
                }
            }
        }

        private void AdjustTheGridViewColumnWidths(RadGridView gridView)
        {
            //A. fix it so that the licenseKeyColumn has a width of a huge number.
            SetDummyColumnWidths(gridView);

            //B. Fix it so that the licenseKeyColumn has a value that is 1 star. 
            SetRealColumnWidths(gridView);


        }
        
        /// <summary>
        /// Every column gets a width here and is overwritten in SetRealColumnWidths, which must run
        /// after it: the key column goes from 9999 pixels to one star, and each other column from 1
        /// pixel to Auto.
        /// </summary>
        private void SetDummyColumnWidths(RadGridView gridView)
        {
            foreach (var col in gridView.Columns)
            {
                if (col.Name == "LicensesGridViewLicenseKeyColumn")
                {
                    col.Width = new GridViewLength(9999, GridViewLengthUnitType.Pixel);
                }
                else
                {
                    col.Width = new GridViewLength(1, GridViewLengthUnitType.Pixel);
                }
            }
        }

        private void SetRealColumnWidths(RadGridView gridView)
        {
            foreach (var col in gridView.Columns)
            {
                if (col.Name == "LicensesGridViewLicenseKeyColumn")
                {
                    col.Width = new GridViewLength(1, GridViewLengthUnitType.Star);
                }
                else
                {
                    col.Width = new GridViewLength(0, GridViewLengthUnitType.Auto);
                }
            }
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Sender and arguments are not checked: any delivered event clears and rebuilds all rows,
        /// and returning true reports it handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            Licenses.Clear();
            SetUpLicenses();
            return true;
        }

        #endregion
    }
}
