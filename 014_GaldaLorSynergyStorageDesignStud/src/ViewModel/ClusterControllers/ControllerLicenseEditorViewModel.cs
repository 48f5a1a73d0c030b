/*
 * Binds one license entry of a controller's Licenses dictionary, chosen by the key given to the
 * constructor, to view properties for a check box and a text field. Reads go through
 * UpdateLicenseKeyFromController, which copies the dictionary value into a cached field and raises
 * change notifications. It runs at construction and again on every weak event from the Licenses
 * collection or from the storage system's BoundPlatformIfKnown or IsCMode properties. Writing
 * LicenseKey updates the cache, then, inside an undo group, sets or removes the entry on this
 * controller and on its partner controller.
 */
#region Using Directives

using PostSharp.Aspects.Advices;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;
using GaldaLor.Synergy.CommonMath;
using System.Collections.Specialized;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

#endregion Using Directives

#pragma warning disable 67

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    #region Class ControllerLicenseEditorViewModel
    /// <summary>
    /// Controller license Editor's ViewModel
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class ControllerLicenseEditorViewModel : IWeakEventListener, IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        private readonly Controller controller;
        /// <summary>
        /// Identifies the license entry this editor owns and selects the Feature description.
        /// </summary>
        private readonly string key;
        /// <summary>
        /// Cached copy of the entry's value; null means the controller is not licensed for the key.
        /// </summary>
        private string licenseKey;

        public ControllerLicenseEditorViewModel(Controller controller, string key)
        {
            this.controller = controller;
            this.key = key;
            UpdateLicenseKeyFromController();
            // First needs a license option whose identifier equals key; with none it throws
            // InvalidOperationException.
            Feature = new DefaultLicenseOptionFactory().LicenseOptions.First(option => option.LicenseIdentifier == key).LicenseDescription;

            // Weak listeners let the controller's collection and storage system raise events here
            // without keeping this view model alive; all three subscriptions end in
            // ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(controller.Licenses, this);
            PropertyChangedEventManager.AddListener(this.controller.StorageSystem, this, "BoundPlatformIfKnown");
            PropertyChangedEventManager.AddListener(this.controller.StorageSystem, this, "IsCMode");
        }

        #region Private methods

        private void UpdateLicenseKeyFromController()
        {
            // Lookup order: the exact key, then for "syncmirror_local" only the alternative
            // "local_syncmirror" entry, else null; writes always use key itself.
            if (controller.Licenses.ContainsKey(key))
            {
                licenseKey = controller.Licenses[key];
            }
            else if (key.Equals("syncmirror_local") && controller.Licenses.ContainsKey("local_syncmirror"))
            {
                licenseKey = controller.Licenses["local_syncmirror"];
            }
            else
            {
                licenseKey = null;
            }
            // The field is assigned directly rather than through the setter, so each dependent
            // property is announced by hand.
            OnPropertyChanged("LicenseKey");
            OnPropertyChanged("IsChecked");
            OnPropertyChanged("IsEnabled");
            OnPropertyChanged("IsEditEnabled");
        }

        #endregion Private methods

        #region Public properties

        [AlsoNotifyForDerivedProperties("IsEditEnabled")]
        public bool IsChecked
        {
            get
            {
                return (licenseKey != null);
            }

            set
            {
                if (value != IsChecked)
                {
                    // Checking stores a placeholder value through LicenseKey, so it is written to
                    // both controllers; unchecking passes null, which removes the entry.
                    LicenseKey = value ? "XXXXXXX" : null;
                }
            }
        }

        [AlsoNotifyForDerivedProperties("IsEditEnabled")]
        public bool IsEnabled
        {
            get
            {
                // True for every key except "syncmirror_local"; that one is enabled only when a
                // storage system exists and is not in C-mode, e.g. IsCMode true gives false.
                return !"syncmirror_local".Equals(key) || (controller.StorageSystem != null && !controller.StorageSystem.IsCMode);
            }
        }

        public bool IsEditEnabled
        {
            get
            {
                // Editing the key text needs the license present and the key allowed on this
                // system.
                return IsChecked && IsEnabled;
            }
        }

        public string Feature { get; private set; }

        [AlsoNotifyForDerivedProperties("IsChecked")]
        public string LicenseKey
        {
            get
            {
                return licenseKey;
            }
            set
            {
                // Skips the undo group and dictionary writes when nothing changes, including null
                // to null.
                if (licenseKey == value)
                {
                    return;
                }

                // The cache is set before the dictionaries, so the getters already reflect the new
                // value while the writes run.
                licenseKey = value;
                var undoGroupDescription = GetUndoGroupDescription(value);

                // Groups the writes to this controller and the partner into one undo step
                // described by GetUndoGroupDescription.
                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(controller, undoGroupDescription))
                {
                    // Null and empty are both treated as removal.
                    if (string.IsNullOrEmpty(value))
                    {
                        controller.Licenses.Remove(key);
                        RemoveLicenseKeyFromPartnerControllerIfExist();
                    }
                    else
                    {
                        controller.Licenses[key] = value;
                        AddLicenseKeyToPartnerControllerIfExist();
                    }
                }
                // Raised after the undo group is disposed, so listeners see the finished
                // dictionary state.
                if (key == "snapmirror")
                {
                    // Because interdepenency to SnapshotReplicationRelationships.
                    ((IHaveOnPropertyChangedMethod)controller).OnPropertyChanged("SnapshotReplicationRelationships");
                }
            }
        }

        #endregion Public Properties

        private string GetUndoGroupDescription(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // E.g. key "snapmirror" gives "remove license snapmirror on " followed by the
                // storage system's string form.
                return string.Format("remove license {0} on {1}", key, controller.StorageSystem);
            }
            else
            {
                // E.g. key "snapmirror" with value "ABC" gives "license snapmirror = ABC on " plus
                // the storage system.
                return string.Format("license {0} = {1} on {2}", key, value, controller.StorageSystem);
            }
        }

        private Controller GetPartnerController()
        {
            // Any controller of the same storage system other than this one; null when this is the
            // only controller.
            return controller.StorageSystem.Controllers.SingleOrDefault(c => c != controller);
        }

        private void RemoveLicenseKeyFromPartnerControllerIfExist()
        {
            Controller partner = GetPartnerController();
            if (partner != null)
            {
                partner.Licenses.Remove(key);
            }
        }

        private void AddLicenseKeyToPartnerControllerIfExist()
        {
            Controller partner = GetPartnerController();
            if (partner != null)
            {
                // Copies the cached value, which the LicenseKey setter has already assigned.
                partner.Licenses[key] = licenseKey;
            }
        }

        #region IWeakEventListener implementation

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Any event, from any manager or sender, triggers a full re-read; returning true tells
            // the manager it was handled.
            UpdateLicenseKeyFromController();
            return true;
        }

        #endregion IWeakEventListener implementation

        #region AutoNotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Triggers property change notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        /// <summary>
        /// Triggers property change notification.
        /// </summary>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue) { }
        /// <summary>
        /// Triggers property change notification.
        /// </summary>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) { }
        /// <summary>
        /// For internal use.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            // Explicit interface members forward to the protected virtual methods, so callers
            // holding only the interface, such as the snapmirror notification above, raise the
            // same events.
            OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// For internal use.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            // Exposes the public PropertyChanged event through the interface so bindings and the
            // weak event managers subscribe to the same handler list.
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }
        /// <summary>
        /// For internal use.
        /// </summary>
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            // Forwards to a method whose body is empty here, so extended notifications have no
            // effect unless a subclass overrides it.
            OnExtendedPropertyChanged(propertyName, originalValue);
        }
        /// <summary>
        /// For internal use.
        /// </summary>
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }
        #endregion
    }
    #endregion
}

#pragma warning restore 67
