/*
 * Exposes a storage system's first two controllers and a LicensesViewModel for each, for a
 * licensing view of one controller or an HA pair. The constructor subscribes to the system's
 * PropertyChanged and pulls values at once. Later pulls happen when all properties change or when
 * BoundPlatformIfKnown changes, and each pull rebuilds both sub view models and raises change
 * notifications. Dispose must be called to unsubscribe, since the system's event holds a reference
 * to this object.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers {
    [AutoNotifyPropertyChanged]

    public partial class StorageSystemLicensesViewModel : IDisposable {

        public StorageSystemLicensesViewModel(StorageSystem system) {
            storageSystem = system;
            storageSystem.PropertyChanged += StorageSystem_PropertyChanged;

            PullValuesFromStorageSystem();
        }

        public Controller PrimaryNode { get; private set; }
        public Controller PartnerNode { get; private set; }

        /// <summary>
        /// Reads the system's own HasTwoControllers, not the property below, so it is Visible only
        /// for a non-null system reporting two controllers.
        /// </summary>
        public Visibility IsHAPair {
            get { return ((storageSystem == null) || (!storageSystem.HasTwoControllers)) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool HasTwoControllers { get; private set; }

        public bool IsClustered {
            get { return (storageSystem.Cluster != null); }
        }

        public bool IsPrimarySelected { get; set; }

        public LicensesViewModel ControllerLicensesViewModelPrimary { get; private set; }
        public LicensesViewModel ControllerLicensesViewModelPartner { get; private set; }

        private void PullValuesFromStorageSystem() {
            // Until a model is known nothing is set, so nodes and sub view models stay null or
            // keep earlier values.
            if (storageSystem.Model == null) {
                return;
            }
            // ElementAtOrDefault yields null when there are too few controllers, so a
            // one-controller system gets a null partner, null partner licenses and
            // HasTwoControllers false.
            PrimaryNode = storageSystem.Controllers.ElementAtOrDefault(0);
            PartnerNode = storageSystem.Controllers.ElementAtOrDefault(1);

            ControllerLicensesViewModelPrimary = MakeSubViewIfPossible(PrimaryNode);
            ControllerLicensesViewModelPartner = MakeSubViewIfPossible(PartnerNode);
            HasTwoControllers = PartnerNode != null;
            OnPropertyChanged("PrimaryNode");
            OnPropertyChanged("PartnerNode");
            OnPropertyChanged("IsHAPair");
            OnPropertyChanged("ControllerLicensesViewModelPrimary");
            OnPropertyChanged("ControllerLicensesViewModelPartner");
        }

        private static LicensesViewModel MakeSubViewIfPossible(Controller controller) {
            if (controller == null) {
                return null;
            }
            return new LicensesViewModel(controller);
        }


        void StorageSystem_PropertyChanged(object sender, PropertyChangedEventArgs args) {

            // A null or empty name means every property may have changed, so all values are pulled
            // again.
            if (string.IsNullOrEmpty(args.PropertyName)) {
                PullValuesFromStorageSystem();
                return;
            }
            // Sometimes we compute the model late - so when the Model cell appears, it still does not have a valid Model value
            if ("BoundPlatformIfKnown".Equals(args.PropertyName)) {
                PullValuesFromStorageSystem();
            }
        }

        private readonly StorageSystem storageSystem;

        #region Support for IDisposable

        public void Dispose() {
            storageSystem.PropertyChanged -= StorageSystem_PropertyChanged;
        }

        #endregion
    }
}
