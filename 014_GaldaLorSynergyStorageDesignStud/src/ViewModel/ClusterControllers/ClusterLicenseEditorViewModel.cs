using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

using Telerik.Windows.Controls;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Represents the ViewModel for the feature key setting within Storage Cluster customer properties.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class ClusterLicenseEditorViewModel : IWeakEventListener
    {
        /// <summary>
        /// Cluster
        /// </summary>
        private readonly Cluster cluster;

        /// <summary>
        /// License key
        /// </summary>
        private readonly string key;

        /// <summary>
        /// The license
        /// </summary>
        private string licenseKey;

        /// <summary>
        /// The license feature
        /// </summary>
        private string feature;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClusterLicenseEditorViewModel"/> class.
        /// </summary>
        /// <param name="cluster">The Cluster.</param>
        /// <param name="key">license key.</param>
        public ClusterLicenseEditorViewModel(Cluster cluster, string key)
        {
            // The cluster is not null-checked here; the license lookup and listener registration
            // below both dereference it.
            this.cluster = cluster;
            this.key = key;
            // The key "snapmirror" is stored and looked up in the cluster under "snapmirror_dp";
            // the null-check is absent, so a null key throws here.
            if (this.key.Equals("snapmirror"))
            {
                this.key = "snapmirror_dp";
            }

            // Runs before the listener is added, so the initial state comes from the cluster
            // rather than from a change event.
            this.UpdateLicenseKeyFromCluster();

            // Uses the caller's original key, not the remapped one, so the feature name for
            // "snapmirror" is looked up under "snapmirror".
            this.Feature = new DefaultLicenseOptionFactory().LicenseOptions.First(option => option.LicenseIdentifier == key).LicenseDescription;

            // A weak listener keeps the cluster's license collection from holding this view model
            // alive; any add, remove or replace reloads the key.
            CollectionChangedEventManager.AddListener(cluster.Licenses, this);
        }

        /// <summary>
        /// Updates the license key from cluster.
        /// </summary>
        private void UpdateLicenseKeyFromCluster()
        {
            // An exact match wins; "syncmirror_local" falls back to the older "local_syncmirror"
            // entry only when its own entry is missing.
            if (cluster.Licenses.ContainsKey(key))
            {
                this.licenseKey = cluster.Licenses[key];
            }
            else if (key.Equals("syncmirror_local") && cluster.Licenses.ContainsKey("local_syncmirror"))
            {
                this.licenseKey = cluster.Licenses["local_syncmirror"];
            }
            else
            {
                // A null key means the feature is unchecked, because IsChecked tests for null.
                licenseKey = null;
            }

            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("LicenseKey");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsChecked");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsEnabled");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsEditEnabled");
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        [AlsoNotifyForDerivedProperties("IsEditEnabled")]
        public bool IsChecked
        {
            // An empty string still counts as checked here, although the LicenseKey setter removes
            // the entry for empty input.
            get { return licenseKey != null; }
            set
            {
                // Re-checking an already checked feature must not overwrite a real key with the
                // placeholder.
                if (value != IsChecked)
                {
                    // no premium feature available without key.
                    LicenseKey = value ? "XXXXXXX" : null;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        [AlsoNotifyForDerivedProperties("IsEditEnabled")]
        public bool IsEnabled
        {
            // Only "syncmirror_local" is shown but never editable.
            get { return !"syncmirror_local".Equals(key); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is edit enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is edit enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditEnabled
        {
            get { return IsChecked && IsEnabled; }
        }

        /// <summary>
        /// Gets the feature.
        /// </summary>
        /// <value>
        /// The feature.
        /// </value>
        public string Feature
        {
            get { return feature; }
            private set { feature = value; }
        }

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        [AlsoNotifyForDerivedProperties("IsChecked")]
        public string LicenseKey
        {
            get { return licenseKey; }
            set
            {
                // Skipping equal values avoids an empty undo group and a needless collection
                // change.
                if (licenseKey == value)
                {
                    return;
                }

                // The field is set before the cluster is changed, so the change event sees an
                // equal value and the reload leaves it as is.
                licenseKey = value;

                var undoGroupDescription = GetUndoGroupDescription(value);

                using (UndoGroupWrapperFactory.GetUndoGroupWrapper(cluster, undoGroupDescription))
                {
                    // Null and empty both remove the entry, so no empty key is ever stored.
                    if (string.IsNullOrEmpty(value))
                    {
                        cluster.Licenses.Remove(key);
                    }
                    else
                    {
                        cluster.Licenses[key] = value;
                    }
                }

                // Only the "snapmirror_dp" key affects controllers' replication relationships, so
                // only then are the controllers told to refresh them.
                if (key == "snapmirror_dp")
                {
                    foreach (StorageSystem ss in cluster.StorageSystems)
                    {
                        ss.Controllers.ToList().ForEach(c => ((IHaveOnPropertyChangedMethod)c).OnPropertyChanged("SnapshotReplicationRelationships"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the undo group description.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetUndoGroupDescription(string value)
        {
            // The text becomes the undo entry's label; for example, removing gives "remove license
            // snapmirror_dp on" followed by the cluster's text.
            if (string.IsNullOrEmpty(value))
            {
                return string.Format("remove license {0} on {1}", key, cluster);
            }

            return string.Format("license {0} = {1} on {2}", key, value, cluster);
        }

        #region IWeakEventListener

        /// <summary>
        /// Receives the weak event.
        /// </summary>
        /// <param name="managerType">Type of the manager.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        /// <returns></returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The event is not checked, so any change to the collection reloads this key and
            // raises all four properties again.
            UpdateLicenseKeyFromCluster();

            return true;
        }

        #endregion IWeakEventListener
    }
}
