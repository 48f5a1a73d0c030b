/*
 * Shelf models one storage shelf in a rack: imported descriptor values, a rack number and
 * position, and lazily indexed collections of the cards and drives that point back to it.
 * DeclareMoreIndexes fills the two lazies through the index registry, and Cards and Drives read
 * those lazies directly, so the indexes must be declared before either is used. Assigning
 * ShelfModelIfKnown copies its id and slot count into plain properties. After binary
 * deserialization, legacy rack position data goes through RackPosition's helper. Delete empties
 * the cards before detaching the shelf, and JSON saving adds model data and a bill-of-materials
 * description.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Json.Helpers;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [SuppressMessage("ReSharper", "CSharpWarnings::CS0618")]
    public class Shelf : 
        ContainsDrives, 
        IWantToRegisterIndexes,
        IHaveCards,
        IHaveRackPosition,
        IBelongToSite,
        IComparable
    {
        /// <summary>
        /// Marked NonSerialized and assigned only in DeclareMoreIndexes, so it stays null until the
        /// index registration has run.
        /// </summary>
        [NonSerialized]
        Lazy<INotifiableCollection<Card>> shelfModules;

        [NonSerialized]
        Lazy<INotifiableCollection<PhysicalDrive>> drives;

        /// <summary>
        /// Marked NonSerialized, so a deserialized shelf has no model until the property is set
        /// again.
        /// </summary>
        [NonSerialized]
        private ShelfRow shelfModelIfKnown;

        #region ImportedProperties
        public Site Site { [OnChange(Never = true)] get; [OnChange(Never = true)] set; }

        /// <summary>
        /// The fields already default to 0, so these setter calls find no change and raise no
        /// change notification.
        /// </summary>
        public Shelf()
        {
            RackNumber = 0;
            PositionInRack = 0;
        }

        //THIS CONSTRUCTOR IS KEPT FOR BACKWARDS COMPATIBILITY WITH SERIALIZED SHELVES.  IT MUST BE KEPT FOR ANY OTHER LEGACY SHELVES
        protected Shelf(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Shelf objects don't serialize the indexer lazies (shelfModules, and drives)
        }

        /// <summary>
        /// Returns 1 for any argument, including this shelf itself, so every comparison reports
        /// this shelf as greater.
        /// </summary>
        public int CompareTo(object obj)
        {
            // If you need to override this in the future then follow Device implementation.
            return 1;
        }

        /// <summary>
        /// Runs after the serializer has rebuilt the object, so the obsolete RackPosition value is
        /// present when handed to the helper.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            RackPosition.ExtractOldRackPositionToNewProperties(this);
        }

        public ShelfRow ShelfModelIfKnown
        {
            get { return shelfModelIfKnown; }
            // Null resets DM_ShelfId and DriveSlotCount to 0. Otherwise they are copied from the
            // model, e.g. a model with CarrierSlotCount 24 sets DriveSlotCount to 24. Later
            // changes to the model object are not copied.
            set
            {
                shelfModelIfKnown = value;
                DM_ShelfId = value == null ? 0 : value.ShelfId;
                DriveSlotCount = value == null ? 0 : value.CarrierSlotCount;
            }
        }

        public Stack Stack { [OnChange(Never = true)] get; [OnChange(Never = true)] set; }

        #endregion ImportedProperties

        [AutoJson.Ignore]
        public int DM_ShelfId { get; set; }

        #region Descriptor

        [AutoJson.FieldName("shelf_model")]
        public string ImportedModelIdentifier { get; set; }

        [AutoJson.Ignore]
        public string ImportedLocation { get; set; }

        [AutoJson.FieldName("shelf_type")]
        public string ImportedModuleIdentifier { get; set; }

        /// <summary>
        /// Serial number provided at time of insert (less confusing than the derived Device.SerialNumber).
        /// </summary>
        [AutoJson.FieldName("serial_no")]
        public string ImportedSerialNumber { get; set; }

        /// <summary>
        /// Firmware version provided by the customer (less confusing than the derived Device.FirmwareVersion).
        /// </summary>
        [AutoJson.FieldName("shelf_firmware_rev")]
        public string ImportedFirmwareVersion { get; set; }
            
        [Obsolete("Name ambiguous. Use ShelfModelIfKnown.CarrierSlotCount or .TotalDriveCount.")]
        [AutoJson.FieldName("bay_count")]
        public int DriveSlotCount { get; set; }

        [AutoJson.FieldName("channel_name")]
        public string ImportedChannel { get; set; }

        [AutoJson.FieldName("_isembedded")]
        public bool IsEmbedded { get; set; }

        #endregion Descriptor
        
        #region Number

        [AutoJson.FieldName("shelf_number")]
        public int Number { get; set; }

        [Obsolete("Use RackNumber and PositionInRack")]
        [AutoJson.Ignore]
        public RackPosition RackPosition { get; set; }

        [AutoJson.FieldName("shelf_rack_number")]
        public int RackNumber
        {
            get { return rackNumber; }
            // The new value is stored before the notification, which carries the old value.
            // Changing 3 to 5 raises "RackNumber" with 3, while setting 5 again raises nothing.
            set { var originalValue = rackNumber; rackNumber = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("RackNumber", originalValue); }
        }
        // AutoJson reads the attributes of a written-out property from its field.
        [AutoJson.FieldName("shelf_rack_number")]
        private int rackNumber;
        [AutoJson.FieldName("shelf_rack_position")]
        public int PositionInRack
        {
            get { return positionInRack; }
            // Same store-then-notify pattern as RackNumber, raising "PositionInRack" with the
            // previous value.
            set { var originalValue = positionInRack; positionInRack = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("PositionInRack", originalValue); }
        }
        // AutoJson reads the attributes of a written-out property from its field.
        [AutoJson.FieldName("shelf_rack_position")]
        private int positionInRack;
        #endregion

        /// <summary>
        /// Unlike DriveSlotCount, this is read live from the model and is 0 when no model is known.
        /// </summary>
        public int MaxDriveCount { get { return ShelfModelIfKnown == null ? 0 : ShelfModelIfKnown.TotalDriveCount; } }

        public INotifiableCollection<Card> Cards { get { return shelfModules.Value; } }
        public INotifiableCollection<PhysicalDrive> Drives { get { return drives.Value; } }

        protected override void DeclareMoreIndexes(IHandleIndexRegistrations registry)
        {
            // Both predicates compare by reference, so only cards whose Controller is this exact
            // object, and drives whose Shelf is this exact object, are indexed.
            shelfModules = registry.DeclareIndex<Card>(this, shelfModule => shelfModule.Controller == this);
            drives = registry.DeclareIndex<PhysicalDrive>(this, drive => drive.Shelf == this);
        }

        public void Clear()
        {
            Cards.DeleteAll();
        }

        public override void Delete()
        {
            // Cards are removed first, while the shelf still has its StorageSystem and Stack
            // links, then those links are cleared before the base deletion.
            Clear();

            StorageSystem = null;
            Stack = null;

            base.Delete();
        }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);

            // Runs after the base has written its keys, so these values replace any shelf_model or
            // shelf_type the base wrote. Without a model, the base values are left as they are.
            if (shelfModelIfKnown != null)
            {
                json.AddOrUpdateJsonKeyInObject("shelf_model", shelfModelIfKnown.ShelfName);
                json.AddOrUpdateJsonKeyInObject("rack_units", shelfModelIfKnown.RackUnits);

                // Falls back to "unknown" when the model's class has no value. Otherwise the
                // enum-style value is written as text.
                var shelfType = "unknown";
                if (shelfModelIfKnown.GetClass().HasValue)
                    shelfType = shelfModelIfKnown.GetClass().Value.ToString();

                json.AddOrUpdateJsonKeyInObject("shelf_type", shelfType);
            }

            // If json contains _description when attempting to update shelf state, the json object attributes will overwrite BOM of the original shelf i.e. _description = BOM values 
            // Create BOM from self to load shelf context default values in _description
            json["_description"] = StorageSystemJsonHelper.CreateBillOfMaterialsSummaryForGivenShelf(this)["description"];
        }

        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);
        }

        string IHaveCards.GetPortNameFormatString(IPort port)
        {
            // Two placeholders are left for the caller to fill; the shelf adds nothing else to the
            // port name.
            return "Module{0}:{1}";
        }

        /// <summary>
        /// Falls back to the Identifier text when no shelf model is set.
        /// </summary>
        string IHaveCards.Name { get { return ShelfModelIfKnown == null ? Identifier.ToString() : ShelfModelIfKnown.ShelfName; } }
        public decimal RackHeight
        {
            get
            {
                // The model's RackUnits value cast to decimal; 0 when no model is known.
                return this.ShelfModelIfKnown == null ? 0 : (decimal)this.ShelfModelIfKnown.RackUnits;
            }
        }
    }
}
