using System;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using AutoJson = GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Represents a Drive in the physical hardware.  
    /// This is derived from a DM record, when running live, 
    /// or described from the description in a saved-to-file scenario.
    /// </summary>
    [Serializable]
    public class PhysicalDrive : Drive
    {
        /// <summary>
        /// Not serialized, so after deserialization the DM record is null while DM_DriveId still
        /// holds the old id.
        /// </summary>
        [NonSerialized] DriveRow driveRowIfKnown = null;
        [NonSerialized] AutoNotifyPropertyChangedAttribute am;

        /// <summary>
        /// Description-built drives start at carrier position 1 with no DM record, which sets
        /// DM_DriveId to -1.
        /// </summary>
        public PhysicalDrive(DriveSummary capacitySummary)
            : base(capacitySummary)
        {
            this.BaseInitializeAspects();
            PhysicalModelIfKnown = null;
            this.PositionInCarrier = 1;
        }

        /// <summary>
        /// This constructor is for the most common drive record we're
        /// likely to wrap.
        /// </summary>
        /// <param name="driveRow"></param>
        public PhysicalDrive(DriveRow driveRow)
            : base(driveRow.GetCapacitySummary())
        {
            this.BaseInitializeAspects();
            PhysicalModelIfKnown = driveRow;
            // DriveClass is taken from the record here; the summary constructor leaves it as the
            // base sets it.
            DriveClass = driveRow.GetDriveClass();
        }

        [Obsolete("Please pass a DriveCapacitySummary or DM.DriveRow.")]
        public PhysicalDrive()
            : this(new DriveSummary(DriveType.SSD, 0, 0, 0, 0))
        {
        }


        #region Serialization

        /// <summary>
        /// Field initializers and constructors do not run for this path, so the notification aspect
        /// is wired here as well as in OnDeserializing.
        /// </summary>
        protected PhysicalDrive
            (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.BaseInitializeAspects();
        }
        #endregion

        /// <summary>
        /// Shelf is currently implemented as a synonym for
        /// Container.
        /// </summary>
        public Shelf Shelf
        {
            // The cast throws if Container holds something other than a Shelf.
            get { return (Shelf)Container; }
            set
            {
                PropagateStorageSystemMembershipFromShelf(value);
            }
        }

        /// <summary>
        /// I think perhaps this should be enforced at a higher-level.  
        /// For example, if I had not done just now what I did,
        /// but rather, just said PhysicalDrive.Container = value,
        /// oddly nothing would have happened, as DriveMountable 
        /// maintaind the reciprocal reference to us elsewhere.
        /// So I think repudiating that dereference must be 
        /// something you own.
        /// </summary>
        /// <param name="value"></param>
        void PropagateStorageSystemMembershipFromShelf(Shelf value)
        {
            // A null shelf is ignored, so Shelf = null never detaches the drive from its
            // container.
            if (value == null)
            {
                return;
            }
            // Mismatch alone is not an error: a drive or shelf with no storage system simply
            // adopts the other's, and only two different non-null systems are rejected.
            var inconsonantStorageSystems = value.StorageSystem != StorageSystem;
            var bothHaveStorageSystems = value.StorageSystem != null && StorageSystem != null;
            if (inconsonantStorageSystems)
            {
                if (bothHaveStorageSystems)
                {
                    throw new ArgumentOutOfRangeException
                        ("value", "StorageSystem conflict");
                }
            }
            Container = value;
            // Assigned after Container so a shelf without a storage system also clears the drive's
            // own; a null shelf returns earlier and leaves both untouched.
            StorageSystem = value.StorageSystem;
        }


        /// <summary>
        /// Usually this is the slot, 0-23 or so, which a PhysicalDrive inhabits.
        /// </summary>
        public int? ShelfSlot { get; set; }

        /// <summary>
        /// Identifies the unique placement of this drive in its carrier.
        /// 
        /// A PhysicalDrive -ordinarily- comes in a carrier (uncommonly, it can
        /// be sleeved an adapted mounted in carriers with no other roles;
        /// SSD is an example, at least some of the time.)
        /// 
        /// So the vast majority of PhysicalDrives are inside a carrier and
        /// inside - or potentially even over their connector's threshold.
        /// </summary>
        public int PositionInCarrier { get; set; }

        /// <summary>
        /// Identifies a DM.Drive record.
        /// When it is available, this is the information of record for the
        /// Drive.
        /// 
        /// At such time, any fields which are also settable on PhysicalDrive,
        /// should seek $PhysicalModel first.
        /// </summary>
        public DriveRow PhysicalModelIfKnown
        {
            get
            {
                return this.driveRowIfKnown;
            }
            set
            {
                this.driveRowIfKnown = value;
                // -1 marks "no DM record"; with a record the id is copied so it serializes under
                // "id".
                this.DM_DriveId = value != null ? value.DriveId : -1;
                // Imported speed and part number are only overwritten when a record is given;
                // clearing the record keeps the last imported values.
                if (value != null)
                {
                    this.ImportedDriveSpeed = value.DriveSpeed;
                    this.ImportedModelIdentifier = value.PartNumber;
                }
            }
        }

        /// <summary>
        /// Answers an awkward question.
        /// DriveCE class is not singly-different from DriveRow DriveClass,
        /// because DM is a broken and noisy data structure.
        /// This attempts to balance that view across this structure.
        /// But also to be an elegant alternative to using the tower.
        /// </summary>
        /// <param name="fuzzyDrive"></param>
        /// <returns></returns>
        public bool Matches(FuzzyDrive fuzzyDrive)
        {
            // Both capacities are converted to decimal before comparing, so the match is exact
            // equality with no tolerance; 1.0 and 1.00 match, 1.0 and 1.01 do not.
            return
                DriveClass == fuzzyDrive.DriveType
                &&
                (decimal)this.CapacitySummary.RawMarketingCapacity
                ==
                (decimal)fuzzyDrive.RawMarketingCapacity_GB;
        }

        /// <summary>
        /// Records unique DM id.
        /// We go to pains to make sure this is serialized out with
        /// "id" name for the client's sake.
        /// Surprisingly this has never made a compatibility problem, but
        /// I'm sure it will, sooner or later.
        /// </summary>
        [AutoJson.FieldName("id")]
        public int DM_DriveId { get; set; }


        /// <summary>
        /// An example value is "27" 
        /// It identifies I/O location with respect to the Shelf,
        /// from left to right.
        /// "A regular full set of 12 drives on a Shelf will have slots
        /// numbered 0-11" 
        /// </summary>
        [AutoJson.FieldName("bay")]
        public int ShelfBay { get; set; }

        /// <summary>
        /// ??intersects & cross-nominates with container, shelf, etc.
        /// </summary>
        [AutoJson.FieldName("shelf")]
        public int ImportedShelfNumber { get; set; }

        public override string ShortTypeDescription
        {
            get
            {
                // A DM record's type text takes precedence over the description-derived text.
                if (PhysicalModelIfKnown != null)
                {
                    return PhysicalModelIfKnown.DriveType;
                }
                return
                    base.ShortTypeDescription;
            }
        }
        #region Automatic Aspect Reconstitution

        /// <summary>
        /// Runs the base aspects first, then rebinds this class's notification handlers so they are
        /// not left on the base wiring.
        /// </summary>
        protected override void InitializeAspects()
        {
            base.InitializeAspects();
            this.BaseInitializeAspects();
        }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            this.BaseInitializeAspects();
        }

        /// <summary>
        /// Must run before any property setter fires notifications, which is why every constructor
        /// and the deserialization hook call it first.
        /// </summary>
        void BaseInitializeAspects()
        {
            this.am = new AutoNotifyPropertyChangedAttribute();
            this.am.BaseOnPropertyChanged = this.OnPropertyChanged;
            this.am.BaseOnExtendedPropertyChanged = this.OnExtendedPropertyChanged;
            this.am.RuntimeInitializeInstance();
        }
        #endregion
    }
}
