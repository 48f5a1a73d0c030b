/*
 * Holds the per-workload provisioning options for a use case: deduplication, compression, disk
 * choice, thin provisioning, snapshots, clones, vaulting and offsite mirroring. The attributes let
 * the options be edited in a property grid. Every setter stores the value and then raises
 * PropertyChanged with the property's name. The constructor creates the nested disk-choice and
 * thin-provisioning objects and relays their change events as changes of this object, so a
 * listener subscribed only here still sees edits made one level deeper. CompressionOptionAvailable
 * ties the options together: setting it to false clears the compression flag and makes that
 * property read-only in the grid.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System;
    using System.ComponentModel;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

    /// <summary>
    /// Provisioning options for the workloads of a use case.
    /// </summary>
    [Serializable]
    public class UseCaseProvisioningOptions : CustomRangeAttributeObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Define the event.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Provide defaults for options.
        /// </summary>
        public UseCaseProvisioningOptions()
        {
            // DiskChoice has a private setter and is assigned only here, so this one instance
            // lives as long as the options object. Subscribing to it once is therefore enough to
            // catch every nested edit.
            this.DiskChoice = new UseCaseDiskChoiceOptions();
            // Any change inside the disk-choice object, whichever nested property it was, is
            // raised again as a change of this object. The nested event arguments are not passed
            // on.
            this.DiskChoice.PropertyChanged += (o, e) =>
            {
                // FYI, this next one makes "Needs Recalculation" set to true. Meaning, when this use case's
                // ISupportNotifications notices a property change, it Raises the PropertyChanged() of the
                // use case, which is the factory. Fan out would not recognize a change if it happened deeper
                // in the hierarchy than one level without this next call.
                this.OnPropertyChanged("DiskChoices");
            };

            // Uses the same pattern as DiskChoice: the instance is created once, its setter is
            // private, and its events are relayed by the handler below.
            this.ThinProvisioning = new UseCaseThinProvOptions();
            this.ThinProvisioning.PropertyChanged += (o, e) =>
            {
                // The relayed change is reported under this object's property name. A listener
                // filtering on names therefore sees "ThinProvisioning" for any nested
                // thin-provisioning edit.
                this.OnPropertyChanged("ThinProvisioning");
            };

            // This goes through the setter rather than the field. As a result, building an
            // instance also sets the ReadOnly flag on the GaldaLor_UseCompression descriptor back
            // to writable. The event raised here has no subscribers yet, so OnPropertyChanged
            // drops it.
            this.CompressionOptionAvailable = true;
        }

        /// <summary>
        /// If true, create a data store that has deduplication turned on.
        /// </summary>
        private bool galdaLor_UseDeDuplication = true;

        /// <summary>
        /// Should the GaldaLor solution deduplicate this workload's data?
        /// </summary>
        [Category("Deduplication")]
        [DisplayName("Enable deduplication: True/False")]
        [Description("Should the GaldaLor solution deduplicate this workload's data?")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_UseDeDuplication
        {
            // Deduplication is on by default, unlike the other features in this class.
            get { return this.galdaLor_UseDeDuplication; }
            // The setter never compares against the old value, so assigning the same value still
            // raises PropertyChanged and counts as a change. Every setter in this class behaves
            // this way.
            set { this.galdaLor_UseDeDuplication = value; this.OnPropertyChanged("GaldaLor_UseDeDuplication"); }
        }

        /// <summary>
        /// If true, create a data store that has compression turned on.
        /// </summary>
        private bool galdaLor_UseCompression = false;

        /// <summary>
        /// Should the GaldaLor solution compress this workload's data?
        /// </summary>
        [Category("Compression")]
        [DisplayName("Enable data compression: True/False")]
        [Description("Should the GaldaLor solution compress this workload's data?")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_UseCompression
        {
            // Compression is off by default. It can also be forced off by
            // CompressionOptionAvailable, which writes the field directly.
            get { return this.galdaLor_UseCompression; }
            // When CompressionOptionAvailable clears this flag, it bypasses this setter. No
            // "GaldaLor_UseCompression" event is raised in that case; only the availability change
            // is reported.
            set { this.galdaLor_UseCompression = value; this.OnPropertyChanged("GaldaLor_UseCompression"); }
        }

        /// <summary>
        /// What combination of disk types do we desire for this workload?
        /// </summary>
        [GaldaLorCategory("Category_DiskChoice")]
        [GaldaLorDisplayName("DisplayName_DiskChoice")]
        [GaldaLorDescription("Description_DiskChoice")]
        [ReadOnly(false)]
        [Browsable(true)]
        [TypeConverter(typeof(ProvisioningOptionsConverter))]
        [Bindable(true)]
        [DesignOnly(false)]
        public UseCaseDiskChoiceOptions DiskChoice { get; private set; }

        /// <summary>
        /// If thin provisioning is used, what combination of disk types and thin provisioning options do we desire?
        /// </summary>
        [GaldaLorCategory("Category_ThinProvisioning")]
        [GaldaLorDisplayName("DisplayName_ThinProvisioning")]
        [GaldaLorDescription("Description_ThinProvisioning")]
        [ReadOnly(false)]
        [Browsable(true)]
        [TypeConverter(typeof(ProvisioningOptionsConverter))]
        [Bindable(true)]
        [DesignOnly(false)]
        public UseCaseThinProvOptions ThinProvisioning { get; private set; }

        /// <summary>
        /// Should the GaldaLor solution account for snapshot storage for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapShot")]
        [GaldaLorDisplayName("DisplayName_SnapShotsEnabled")]
        [GaldaLorDescription("Description_SnapShotsEnabled")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_SnapshotsEnabled
        {
            // The retention counts below are stored independently of this flag. Turning snapshots
            // off leaves their values untouched.
            get { return this.galdaLor_SnapshotsEnabled; }
            // Nothing here depends on the other snapshot properties, so they can be set in any
            // order.
            set { this.galdaLor_SnapshotsEnabled = value; this.OnPropertyChanged("GaldaLor_SnapshotsEnabled"); }
        }

        /// <summary>
        /// If true, account for snapshot storage for this workload.
        /// </summary>
        private bool galdaLor_SnapshotsEnabled = false;

        /// <summary>
        /// What is the snapshot retention count for daily snapshots for this workload?
        /// </summary>
        private int galdaLor_SnapshotRetentionCountForDailySnapshots = 7;

        /// <summary>
        /// What is the snapshot retention count for daily snapshots for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapShot")]
        [GaldaLorDisplayName("DisplayName_SnapshotRetentionCountForDailySnapshots")]
        [GaldaLorDescription("Description_SnapshotRetentionCountForDailySnapshots")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public int GaldaLor_SnapshotRetentionCountForDailySnapshots
        {
            // Defaults to 7 daily snapshots.
            get { return this.galdaLor_SnapshotRetentionCountForDailySnapshots; }
            // There is no range check, so zero or negative counts are stored exactly as given.
            set { this.galdaLor_SnapshotRetentionCountForDailySnapshots = value; this.OnPropertyChanged("GaldaLor_SnapshotRetentionCountForDailySnapshots"); }
        }

        /// <summary>
        /// What is the snapshot retention count for weekly snapshots for this workload?
        /// </summary>
        private int galdaLor_SnapshotRetentionCountForWeeklySnapshots = 0;

        /// <summary>
        /// What is the snapshot retention count for weekly snapshots for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapShot")]
        [GaldaLorDisplayName("DisplayName_SnapshotRetentionCountForWeeklySnapshots")]
        [GaldaLorDescription("Description_SnapshotRetentionCountForWeeklySnapshots")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public int GaldaLor_SnapshotRetentionCountForWeeklySnapshots
        {
            // Defaults to 0, meaning no weekly snapshots are counted unless the user asks for
            // them.
            get { return this.galdaLor_SnapshotRetentionCountForWeeklySnapshots; }
            // Like the daily count, this is stored unchecked.
            set { this.galdaLor_SnapshotRetentionCountForWeeklySnapshots = value; this.OnPropertyChanged("GaldaLor_SnapshotRetentionCountForWeeklySnapshots"); }
        }

        /// <summary>
        /// Should the GaldaLor solution account for clone storage for this workload?
        /// </summary>
        private bool galdaLor_ClonesEnabled = false;

        /// <summary>
        /// Should the GaldaLor solution account for clone storage for this workload?
        /// </summary>
        [GaldaLorCategory("Category_Clone")]
        [GaldaLorDisplayName("DisplayName_ClonesEnabled")]
        [GaldaLorDescription("Description_ClonesEnabled")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_ClonesEnabled
        {
            // Clones are off by default. The clone count below keeps its value whether or not
            // clones are enabled.
            get { return this.galdaLor_ClonesEnabled; }
            set { this.galdaLor_ClonesEnabled = value; this.OnPropertyChanged("GaldaLor_ClonesEnabled"); }
        }

        /// <summary>
        /// What clone count should we support for 100% of the workload?
        /// </summary>
        private int galdaLor_CloneCountForFullWorkoad = 1;

        /// <summary>
        /// What clone count should we support for 100% of the workload?
        /// </summary>
        [GaldaLorCategory("Category_Clone")]
        [GaldaLorDisplayName("DisplayName_CloneCountForFullWorkoad")]
        [GaldaLorDescription("Description_CloneCountForFullWorkoad")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public int GaldaLor_CloneCountForFullWorkoad
        {
            // Defaults to 1 clone for the full workload.
            get { return this.galdaLor_CloneCountForFullWorkoad; }
            // There is no lower bound, so 0 or a negative count is accepted as given.
            set { this.galdaLor_CloneCountForFullWorkoad = value; this.OnPropertyChanged("GaldaLor_CloneCountForFullWorkoad"); }
        }

        /// <summary>
        /// Should the GaldaLor solution be configured to replicate snapshots to a vault for this workload?
        /// </summary>
        private bool galdaLor_SnapVaultEnabled = false;

        /// <summary>
        /// Should the GaldaLor solution be configured to replicate snapshots to a vault for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapVault")]
        [GaldaLorDisplayName("DisplayName_SnapVaultEnabled")]
        [GaldaLorDescription("Description_SnapVaultEnabled")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_SnapVaultEnabled
        {
            // Vaulting is off by default. The vault retention counts below default to 5 weekly and
            // 13 monthly, and they are kept even while vaulting is off.
            get { return this.galdaLor_SnapVaultEnabled; }
            set { this.galdaLor_SnapVaultEnabled = value; this.OnPropertyChanged("GaldaLor_SnapVaultEnabled"); }
        }

        /// <summary>
        /// What's the vault retention count for weekly snapshots for this workload?
        /// </summary>
        private int galdaLor_SnapVaultRetentionCountForWeeklySnapshots = 5;

        /// <summary>
        /// What's the vault retention count for weekly snapshots for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapVault")]
        [GaldaLorDisplayName("DisplayName_SnapVaultRetentionCountForWeeklySnapshots")]
        [GaldaLorDescription("Description_SnapVaultRetentionCountForWeeklySnapshots")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public int GaldaLor_SnapVaultRetentionCountForWeeklySnapshots
        {
            // Defaults to 5 weekly snapshots in the vault.
            get { return this.galdaLor_SnapVaultRetentionCountForWeeklySnapshots; }
            // Stored unchecked, like the other retention counts.
            set { this.galdaLor_SnapVaultRetentionCountForWeeklySnapshots = value; this.OnPropertyChanged("GaldaLor_SnapVaultRetentionCountForWeeklySnapshots"); }
        }

        /// <summary>
        /// What's the vault retention count for monthly snapshots for this workload?
        /// </summary>
        private int galdaLor_SnapVaultRetentionCountForMonthlySnapshots = 13;

        /// <summary>
        /// What's the vault retention count for monthly snapshots for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapVault")]
        [GaldaLorDisplayName("DisplayName_SnapVaultRetentionCountForMonthlySnapshots")]
        [GaldaLorDescription("Description_SnapVaultRetentionCountForMonthlySnapshots")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public int GaldaLor_SnapVaultRetentionCountForMonthlySnapshots
        {
            // Defaults to 13 monthly snapshots in the vault.
            get { return this.galdaLor_SnapVaultRetentionCountForMonthlySnapshots; }
            // Stored unchecked. Its value does not depend on the weekly vault count.
            set { this.galdaLor_SnapVaultRetentionCountForMonthlySnapshots = value; this.OnPropertyChanged("GaldaLor_SnapVaultRetentionCountForMonthlySnapshots"); }
        }

        /// <summary>
        /// Should the snapshots be quiesced before they're mirrored in the snap vault?
        /// </summary>
        private bool galdaLor_SnapVaultMirrored = false;

        /// <summary>
        /// Should the snapshots be quiesced before they're mirrored in the snap vault?
        /// </summary>
        [GaldaLorCategory("Category_SnapVault")]
        [GaldaLorDisplayName("DisplayName_SnapVaultMirrored")]
        [GaldaLorDescription("Description_SnapVaultMirrored")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool GaldaLor_SnapVaultMirrored 
        {
            // Off by default. This flag is independent of GaldaLor_SnapVaultEnabled and can be
            // true while vaulting is off.
            get { return this.galdaLor_SnapVaultMirrored; }
            set { this.galdaLor_SnapVaultMirrored = value; this.OnPropertyChanged("GaldaLor_SnapVaultMirrored"); }
        }

        /// <summary>
        /// How much free space should the GaldaLor solution duplicate to its DR site for this workload?
        /// </summary>
        private decimal galdaLor_SnapVaultFreeSpace = 5;

        /// <summary>
        /// How much free space should the GaldaLor solution duplicate to its DR site for this workload?
        /// </summary>
        [GaldaLorCategory("Category_SnapVault")]
        [GaldaLorDisplayName("DisplayName_SnapVaultFreeSpace")]
        [GaldaLorDescription("Description_SnapVaultFreeSpace")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        [CustomRange("0", "100")]
        public decimal GaldaLor_SnapVaultFreeSpace
        {
            // Defaults to 5. The CustomRange attribute on this property declares the range 0 to
            // 100.
            get { return this.galdaLor_SnapVaultFreeSpace; }
            // The setter itself does not check the declared range, so any decimal, for example 150
            // or -1, is stored and reported as given.
            set { this.galdaLor_SnapVaultFreeSpace = value; this.OnPropertyChanged("GaldaLor_SnapVaultFreeSpace"); }            
        }

#region SnapMirror

        /// <summary>
        /// Is this workload expected to be kept offsite at a DR site?
        /// </summary>
        private bool offsiteMirrorKept = false;

        /// <summary>
        /// Is this workload expected to be kept offsite at a DR site?
        /// </summary>
        [GaldaLorCategory("Category_SnapMirror")]
        [GaldaLorDisplayName("DisplayName_OffsiteMirrorKept")]
        [GaldaLorDescription("Description_OffsiteMirrorKept")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool OffsiteMirrorKept
        {
            // Offsite mirroring is off by default.
            get { return this.offsiteMirrorKept; }
            // The matching-performance option below is not tied to this flag by anything in this
            // class.
            set { this.offsiteMirrorKept = value; this.OnPropertyChanged("OffsiteMirrorKept"); }
        }

        /// <summary>
        /// Is the DR site expected to have performance capability that matches its main site for this workload
        /// in the event that we fail over to it?
        /// </summary>
        private bool offsiteMirrorHasMatchingPerformance = false;

        /// <summary>
        /// Is the DR site expected to have performance capability that matches its main site for this workload
        /// in the event that we fail over to it?
        /// </summary>
        [GaldaLorCategory("Category_SnapMirror")]
        [GaldaLorDisplayName("DisplayName_OffsiteMirrorHasMatchingPerformance")]
        [GaldaLorDescription("Description_OffsiteMirrorHasMatchingPerformance")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignOnly(false)]
        public bool OffsiteMirrorHasMatchingPerformance
        {
            // Off by default. It can be set to true even when OffsiteMirrorKept is false, because
            // the setters do not check each other.
            get { return this.offsiteMirrorHasMatchingPerformance; }
            // Raises a change for this property only; OffsiteMirrorKept is left as it is.
            set { this.offsiteMirrorHasMatchingPerformance = value; this.OnPropertyChanged("OffsiteMirrorHasMatchingPerformance"); }
        }

#endregion

        /// <summary>
        /// This property signals to the use case, and ultimately the UI, whether or not the compression
        /// options should are available for the workload. If not available, than they should be made read-only and
        /// greyed out. The main way this is set is if any disk choice for the workload has compression.
        /// </summary>
        private bool compressionOptionAvailable = true;

        /// <summary>
        /// This property signals to the use case, and ultimately the UI, whether or not the compression
        /// options should are available for the workload. If not available, than they should be made read-only and
        /// greyed out. The main way this is set is if any disk choice for the workload has compression.
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public bool CompressionOptionAvailable
        {
            get
            {
                // Returns the last value assigned; the constructor sets it to true.
                return this.compressionOptionAvailable;
            }

            set
            {
                // The field is updated before the attribute below, so the value and the read-only
                // state change together within this one call.
                this.compressionOptionAvailable = value;

                // Since options may land us with a situation where a user can hide the compression options,
                // we should turn them off if that happens so we don't perform compression incorrectly.
                if (value.Equals(false))
                {
                    // This writes the field rather than the property. It avoids raising a separate
                    // compression event, and the single notification at the end of the setter
                    // covers both changes. Setting availability back to true does not restore
                    // compression; it stays off until set again.
                    this.galdaLor_UseCompression = false;
                }

                // The descriptor is looked up by name for the type, not for this instance. If the
                // string no longer matches the property's name, the indexer yields null and the
                // next line throws.
                PropertyDescriptor galdaLor_UseCompressionPd = TypeDescriptor.GetProperties(GetType())["GaldaLor_UseCompression"];
                // This is the attribute instance the property grid reads. The cast relies on the
                // ReadOnly attribute declared on GaldaLor_UseCompression being present.
                ReadOnlyAttribute attribute = (ReadOnlyAttribute)galdaLor_UseCompressionPd.Attributes[typeof(ReadOnlyAttribute)];
                // ReadOnlyAttribute has no public setter, so its non-public instance field is
                // located by name.
                var fld = attribute.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    ?? attribute.GetType().GetField("<IsReadOnly>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance); // Mono's name for the field
                // Worked example: with value false, isReadOnly becomes true and the compression
                // option is shown read-only. With value true, isReadOnly becomes false and the
                // option is editable again.
                fld.SetValue(attribute, value != true);
                // The event is raised only after the field, the compression flag and the attribute
                // are all updated, so listeners see the final state. RefreshProperties.All on this
                // property makes the grid re-read every property, which picks up the cleared
                // compression flag and its new read-only state.
                this.OnPropertyChanged("CompressionOptionAvailable");
            }
        }

        /// <summary>
        /// Property changed event caller.
        /// </summary>
        /// <param name="name">the name of the property that changed</param>
        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The sender is always this options object, including for changes relayed from
                // DiskChoice and ThinProvisioning.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
