/*
 * Defines the abstract storage drive of a scenario model: its RAID role, its links to a shelf,
 * storage system, controller and RAID group, the imported fields mapped to JSON, and short display
 * strings for speed and capacity. The shelf link is live, because the drive subscribes to the
 * shelf's StorageSystem changes through a weak event manager and caches that system in
 * ContainerStorageSystem. Deserialization runs in a set order: OnDeserializing rebuilds the
 * change-notification aspect, the serialization constructor fills fields through
 * SerializationAssistant, and OnDeserialized recomputes the cached storage system, re-subscribes
 * to the shelf and maps an unowned role to spare. RAID group membership is changed only through
 * AssignToRaidGroup, UnAssign and Delete.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public abstract class Drive : BelongsToScenario, IAdjustMyDeserialization, ISerializable, IComparable
    {
        /// <summary>
        /// Every new drive starts as a spare in pool 0, taking its drive class from the summary, so
        /// capacitySummary must not be null. With no shelf set yet, the base Container is null and
        /// ContainerStorageSystem ends up null.
        /// </summary>
        public Drive(DriveSummary capacitySummary) : base()
        {
            this.CapacitySummary = capacitySummary;
            this.Role = Roles.Spare;
            this.Pool = 0;
            this.DriveClass = capacitySummary.DriveType;
            UpdateContainerStorageSystem();
        }
        
        public int CompareTo(object obj)
        {
            return 1;
        }
    
        public Drive() : base()
        {
            // This constructor leaves CapacitySummary null, so ShortSpeedDescription and
            // ShortCapacityDescription throw NullReferenceException until a summary is assigned.
            Trace.TraceError("Drive abstract class argument-less constructor called.");
            this.CapacitySummary = null;
            this.Role = Roles.Spare;
            this.Pool = 0;
            this.DriveClass = DriveType.FC_SAS;
            UpdateContainerStorageSystem();
        }
    
        protected Drive(SerializationInfo info, StreamingContext context) : base()
        {
            // The cached storage system and the shelf subscription are not set up here;
            // OnDeserialized restores both once deserialization completes.
            SerializationAssistant.SetObjectData(this, info, context);
        }
    
        [ProvidesStringConstantsFor(typeof(Drive), "Role")]
        public static class Roles
        {
            public const string Spare = "spare";
            public const string PolicySpare = "policyspare";
            public const string VolGroupSpare = "volgroupspare";
            public const string Unowned = "unowned";
            public const string Data = "data";
            public const string Parity = "parity";
            public const string DParity = "dparity";
            public const string CacheData = "cachedata";
            public const string CacheParity = "cacheparity";
            public const string CacheDoubleParity = "cachedoubleparity";

            public static bool IsSpareOrPolicySpare(string role)
            {
                // VolGroupSpare also counts as a spare here, in addition to Spare and PolicySpare.
                return role == Roles.Spare || role == Roles.PolicySpare || role == Roles.VolGroupSpare;
            }
    
            public static bool IsParityForData(string role)
            {
                return role == Roles.Parity || role == Roles.DParity;
            }
    
            public static bool IsForData(string role)
            {
                // Data and both parity roles count, while the three cache roles are kept apart and
                // are tested by IsForCache.
                return role == Roles.Data || role == Roles.Parity || role == Roles.DParity;
            }
    
            public static bool IsForCache(string role)
            {
                return role == Roles.CacheData || role == Roles.CacheParity || role == Roles.CacheDoubleParity;
            }

            public static StringConstantCollection GetMap()
            {
                // Builds the collection from the constants declared on Drive.Roles, so a constant
                // added above appears in the map automatically.
                return StringConstantCollection.From(typeof(Drive.Roles));
            }
        }
    
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

        public void AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            AdjustsDeserializationOfDriveObjects.AdjustDeserialization(assistant);
        }
    
        #region things to contain ContainsDrives
    
        protected ContainsDrives shelf;
    
        /// <summary>
        /// get or set the parent shelf, updating the container storage system and listening for its storage system changes
        /// </summary>
        [RecommendIgnore]
        public virtual ContainsDrives Container
        {
            get { return this.shelf; }
            set
            {
                // The listener is removed from the old shelf before the field changes, so
                // StorageSystem changes on a shelf the drive has left no longer reach it.
                if (this.shelf != null)
                {
                    PropertyChangedEventManager.RemoveListener(this.shelf, this, "StorageSystem");
                }
                this.shelf = value;
                // The cached storage system is recomputed before subscribing, so it matches the
                // new shelf even if that shelf never raises a change; a null value clears the
                // cache.
                UpdateContainerStorageSystem();
                if (this.shelf != null)
                {
                    PropertyChangedEventManager.AddListener(this.shelf, this, "StorageSystem");
                }
            }
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            var args = e as PropertyChangedEventArgs;
            // Only a StorageSystem change on the current shelf is acted on, and changes flagged as
            // safe to ignore for undo are skipped. Every event is still passed to the base class.
            if (object.ReferenceEquals(sender, this.shelf) && args != null && args.PropertyName == "StorageSystem")
            {
                if (!args.IsSafeToIgnoreForUndo())
                {
                    UpdateContainerStorageSystem();
                }
            }
            return base.ReceiveWeakEvent(managerType, sender, e);
        }
        
        [OnDeserialized]
        internal void OnDeserialized_Drive(StreamingContext context)
        {
            // containerStorageSystem is not serialized, so it is rebuilt here from the restored
            // shelf, and the weak-event subscription, which is not serialized either, is
            // re-created.
            UpdateContainerStorageSystem();
            if (this.shelf != null)
            {
                PropertyChangedEventManager.AddListener(this.shelf, this, "StorageSystem");
            }
            // A role stored as unowned is loaded as spare.
            FixDriveRole();
        }
    
        [NonSerialized]
        private StorageSystem containerStorageSystem;
        
        [RecommendIgnore]
        public StorageSystem ContainerStorageSystem { get { return this.containerStorageSystem; } private set { this.containerStorageSystem = value; } }
    
        private void UpdateContainerStorageSystem()
        {
            // Reads through Container, so an override of Container in a derived class decides
            // which shelf's storage system is cached.
            this.ContainerStorageSystem = (this.Container == null) ? null : this.Container.StorageSystem;
        }
        #endregion
    
        public void FixDriveRole()
        {
            // Calling Equals on the constant avoids a NullReferenceException when Role is null.
            if (Roles.Unowned.Equals(this.Role))
            {
                this.Role = Roles.Spare;
            }
        }
    
        #region things to contain DriveSummary
    
        private DriveSummary capacitySummary;
    
        [RecommendIgnore]
        public DriveSummary CapacitySummary { get { return capacitySummary; } set { capacitySummary = value; } }
    
        #endregion
    
        #region attributes belonging to BelongsToStorageSystemActiveScenario
    
        StorageSystem storageSystem;

        public StorageSystem StorageSystem { get { return storageSystem; } set { storageSystem = value; } }
        
        #endregion
    
        #region attributes belonging to BelongsToController
    
        Controller controller;

        [RecommendIgnore]
        public Controller OwningController { get { return controller; } set { controller = value; } }
    
        #endregion
    
        #region attributes belonging to BelongsToRaidGroup
    
        RaidGroup raidGroup;

        /// <summary>
        /// Aggregate is derived from RaidGroup and has no setter of its own, so it changes only
        /// when RaidGroup changes.
        /// </summary>
        [AlsoNotifyForDerivedProperties("Aggregate")]
        public RaidGroup RaidGroup { get { return this.raidGroup; } set { this.raidGroup = value; } }
    
        [RecommendIgnore]
        public Aggregate Aggregate { get { return (this.RaidGroup == null) ? null : this.RaidGroup.Aggregate; } }
    
        #endregion
    
        #region StringConstantProviders
    
        string role;
    
        [GetValuesFromStringConstantsOn(typeof(Drive.Roles))]
        public string Role { get { return role; } set { this.role = value; } }
    
        #endregion

        #region things only used by AutoJson

        string importedDriveSerialNumber;
        [FieldName("serial_number")]
        [RecommendIgnore]
        public string ImportedSerialNumber { get { return importedDriveSerialNumber; } set { importedDriveSerialNumber = value; } }

        string importedDriveModelIdentifier;
        [FieldName("disk_model")]
        [RecommendIgnore]
        public string ImportedModelIdentifier { get { return importedDriveModelIdentifier; } set { importedDriveModelIdentifier = value; } }

        string importedDevice;
        /// <summary>
        /// Marked Ignore, so AutoJson neither writes nor reads this value.
        /// </summary>
        [RecommendIgnore]
        [Ignore]
        public string ImportedDevice { get { return importedDevice; } set { importedDevice = value; } }

        int pool;
        [FieldName("pool")]
        [RecommendIgnore]
        public int Pool { get { return pool; } set { pool = value; } }

        DriveType driveClass;
        /// <summary>
        /// AutoJson skips this property, so SaveStateToJsonObject writes the drive class itself
        /// under disk_type.
        /// </summary>
        [Ignore]
        [RecommendIgnore]
        public DriveType DriveClass { get { return driveClass; } set { driveClass = value; } }

        decimal importedRightSizedCapacity_KiB;
        [Ignore]
        [RecommendIgnore]
        public decimal ImportedRightSizedCapacity_KiB { get { return importedRightSizedCapacity_KiB; } set { importedRightSizedCapacity_KiB = value; } }

        decimal importedPhysicalCapacity_KiB;
        [FieldName("physical_space")]
        [RecommendIgnore]
        public decimal ImportedPhysicalCapacity_KiB { get { return importedPhysicalCapacity_KiB; } set { importedPhysicalCapacity_KiB = value; } }

        string importedVendor;
        [FieldName("vendor_id")]
        [RecommendIgnore]
        public string ImportedVendor { get { return importedVendor; } set { importedVendor = value; } }

        decimal importDriveSpeed;
        [FieldName("rpm")]
        [RecommendIgnore]
        public decimal ImportedDriveSpeed { get { return importDriveSpeed; } set { importDriveSpeed = value; } }
        #endregion

        public void AssignToRaidGroup(RaidGroup raidGroup, string role)
        {
            // The role is checked before any field is written, so a null group or an invalid role
            // leaves the drive unchanged.
            if (raidGroup == null)
            {
                throw new ArgumentNullException();
            }
            EnsureNewRoleIsValidForRaidGroupAssignment(role);
            this.Role = role;
            this.RaidGroup = raidGroup;
            // Dereferences raidGroup.Aggregate, so a group with no aggregate throws
            // NullReferenceException after Role and RaidGroup are already set.
            this.OwningController = raidGroup.Aggregate.Controller;
        }

        private void EnsureRoleIsSpareBeforeMakingAssignment()
        {
            if (this.Role != Roles.Spare)
            {
                throw new NotSupportedException(String.Format("drives must be spares for assignment, not {0}", Role));
            }
        }

        private static void EnsureNewRoleIsValidForRaidGroupAssignment(string role)
        {
            // Spare, PolicySpare and Unowned are absent, so a drive cannot be assigned to a RAID
            // group in those roles; UnAssign is the way back to Spare.
            var rolesOtherThanSpareForRaidGroupAssignment = new [] {
                Roles.DParity, Roles.Parity, Roles.Data,
                Roles.VolGroupSpare,
                Roles.CacheData, Roles.CacheParity, Roles.CacheDoubleParity
            };
            
            if (!rolesOtherThanSpareForRaidGroupAssignment.Contains(role))
            {
                throw new ArgumentOutOfRangeException("role");
            }
        }
        
        public void UnAssign()
        {
            this.Role = Roles.Spare;
            this.RaidGroup = null;
        }
        
        public override void Delete()
        {
            // Each link is cleared before base.Delete runs. Setting Container to null also removes
            // the shelf listener and clears ContainerStorageSystem.
            this.RaidGroup = null;
            this.OwningController = null;
            this.Container = null;
            this.StorageSystem = null;
            base.Delete();
        }
        
        [RecommendIgnore]
        public virtual string ShortTypeDescription
        {
            get { return this.DriveClass.ToString(); }
        }
        
        [RecommendIgnore]
        public string ShortCapacityAndSpeedDescription
        {
            // Puts speed before capacity, so a 7.2 kRPM, 1200 GB drive reads "7.2k @1.2TB".
            get { return String.Format("{0} @{1}", ShortSpeedDescription, ShortCapacityDescription); }
        }
    
        [RecommendIgnore]
        public string ShortSpeedDescription
        {
            get
            {
                decimal speed = CapacitySummary.RotationalSpeed_kRPM;
            
                // Rounding to one decimal and subtracting the whole part decides whether a decimal
                // is shown: 7.2 gives 0.2 and prints "7.2k"; 10.04 rounds to 10.0, gives 0 and
                // prints "10k"; 9.96 rounds to 10.0, gives 1.0 and prints "10.0k".
                decimal remainder = Math.Round(speed, 1) - Math.Truncate(speed);
            
                string format = remainder > 0 ? "{0:N1}k" : "{0:N0}k";
            
                return string.Format(format, speed);
            }
        }
    
        [RecommendIgnore]
        public string ShortCapacityDescription
        {
            get
            {
                decimal capacity = CapacitySummary.RawMarketingCapacity.Value;
            
                // Values from 1000 up are shown in TB, one decimal at most: 1200 becomes 1.2 and
                // prints "1.2TB", 4000 becomes 4.0 and prints "4TB", while 999 prints "999GB". The
                // N formats use the current culture's separators.
                if (capacity > 999)
                {
                    decimal capacityTB = Math.Round(capacity/1000, 1);
                    decimal remainder = capacityTB - Math.Truncate(capacityTB);
                    return (remainder > 0) ?
                        String.Format("{0:N1}TB", capacityTB) : String.Format("{0:N0}TB", capacityTB);
                }
                {
                    return string.Format("{0:N0}GB", capacity);
                }
            }
        }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            // Written after the base state, so this disk_type value replaces any value the base
            // class put under the same key.
            json["disk_type"] = this.DriveClass.ToString();
        }

        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);
        }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            // The aspect field is not serialized, so it must be rebuilt before the deserialized
            // object starts raising property changes.
            this.InitializeAspects();
        }

        protected override void InitializeAspects()
        {
            // The base aspects are initialized first, then the change-notification aspect for this
            // class.
            base.InitializeAspects();
            this.InitializedNotifyPropertyChangedAspect();
        }

        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute notifyPropertyChangedAspect;

        /// <summary>
        /// Builds the change-notification aspect bound to this drive's handlers, as the woven
        /// build does for every constructor and deserialization.
        /// </summary>
        private void InitializedNotifyPropertyChangedAspect()
        {
            var aspect = new AutoNotifyPropertyChangedAttribute();
            // Both handlers are wired before RuntimeInitializeInstance, and the aspect is stored
            // in the field only after that call returns.
            aspect.BaseOnPropertyChanged = OnPropertyChanged;
            aspect.BaseOnExtendedPropertyChanged = OnExtendedPropertyChanged;
            aspect.RuntimeInitializeInstance();
            notifyPropertyChangedAspect = aspect;
        }
    }
}
