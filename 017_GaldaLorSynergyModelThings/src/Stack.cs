/*
 * Models a stack of shelves inside a storage system: its connection type sets how many shelves fit
 * and whether drive classes may mix, and four channel ports record what it is cabled to. Shelves
 * are not stored on the stack. DeclareIndexes hands the registry a predicate that selects shelves
 * whose Stack is this instance, and Shelves reads the lazy collection built from it. Shelves,
 * IsFull and the capacity check therefore work only after the registry has called DeclareIndexes.
 * Serialization is handled by SerializationAssistant, and after deserialization a missing name is
 * filled in from the storage system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class Stack: BelongsToScenario, IWantToRegisterIndexes, IAdjustMyDeserialization, ISerializable
    {
        /// <summary>
        /// Built once in the static constructor and shared by every instance, so AllChannelMappings
        /// can read the ports by name without writing out each property.
        /// </summary>
        readonly static Dictionary<string, Func<Stack, PhysicalBlockPort>> portGettersByPropertyName =
            new Dictionary<string, Func<Stack, PhysicalBlockPort>>();
        /// <summary>
        /// Not serialized and stays null until DeclareIndexes assigns it, so reading Shelves before
        /// that throws a NullReferenceException.
        /// </summary>
        [NonSerialized]
        Lazy<INotifiableCollection<Shelf>> shelves;
        Data.ShelfConnectionType type;
        StorageSystem storageSystem;
        string name;
        Policy policy;
        PhysicalBlockPort channelAIn;
        PhysicalBlockPort channelAOut;
        PhysicalBlockPort channelBIn;
        PhysicalBlockPort channelBOut;

        static Stack()
        {
            // These strings must match the property names exactly. A new channel property is
            // missing from AllChannelMappings until its name is added here.
            foreach (var propertyName in new[] { "ChannelAIn", "ChannelAOut", "ChannelBIn", "ChannelBOut" })
            {
                var getter = ExpressionsHelper.BuildValueGetter<Stack, PhysicalBlockPort>(propertyName);
                portGettersByPropertyName[propertyName] = getter;
            }
        }

        public Data.ShelfConnectionType Type 
        {
            get 
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public StorageSystem StorageSystem
        {
            get
            {
                return this.storageSystem;
            }
            set
            {
                // Keeps the old value so the change notification can pass it on. The notification
                // is raised only when the new value differs, and unlike the other setters here,
                // this one raises it explicitly.
                var originalValue = this.storageSystem;
                this.storageSystem = value;
                if (!Equals(originalValue, value)) OnExtendedPropertyChanged("StorageSystem", originalValue);
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public Policy Policy
        {
            get
            {
                return this.policy;
            }
            set
            {
                this.policy = value;
            }
        }

        /// <summary>
        /// The attribute lists AllChannelMappings because that property is computed from this port,
        /// so it is stale whenever the port changes.
        /// </summary>
        [AlsoNotifyForDerivedProperties(new[] { "AllChannelMappings" })]
        public PhysicalBlockPort ChannelAIn 
        {
            get
            {
                return this.channelAIn;
            }
            set
            {
                this.channelAIn = value;
            }
        }

        [AlsoNotifyForDerivedProperties(new[] { "AllChannelMappings" })]
        public PhysicalBlockPort ChannelAOut
        {
            get
            {
                return this.channelAOut;
            }
            set
            {
                this.channelAOut = value;
            }
        }

        [AlsoNotifyForDerivedProperties(new[] { "AllChannelMappings" })]
        public PhysicalBlockPort ChannelBIn
        {
            get
            {
                return this.channelBIn;
            }
            set
            {
                this.channelBIn = value;
            }
        }

        [AlsoNotifyForDerivedProperties(new[] { "AllChannelMappings" })]
        public PhysicalBlockPort ChannelBOut
        {
            get
            {
                return this.channelBOut;
            }
            set
            {
                this.channelBOut = value;
            }
        }

        public Dictionary<string, PhysicalBlockPort> AllChannelMappings 
        {
            get 
            {
                // Builds a new dictionary on every read, so callers cannot change the stack
                // through it. Unplugged channels stay in it as null, e.g. with only ChannelAIn set
                // the result has four keys and three null values.
                var result = new Dictionary<string, PhysicalBlockPort>();
                foreach (var keyValue in portGettersByPropertyName)
                {
                    var port = keyValue.Value(this);
                    result[keyValue.Key] = port;
                }
                return result;
            }
        }

        public bool IsFull
        {
            get
            {
                // With SAS and 10 shelves, 10 >= 10 gives true. With FC and 5 shelves, 5 >= 6
                // gives false.
                return this.Shelves.Count >= this.MaxShelves;
            }
        }

        public int MaxShelves
        {
            get
            {
                switch (this.Type) 
                {
                    case (Data.ShelfConnectionType.SAS):
                        return 10;
                    case (Data.ShelfConnectionType.FC):
                        return 6;
                    default:
                        // Any connection type other than SAS or FC throws, so IsFull and
                        // CanTakeNewShelfWithDrivesOfClass throw for it too.
                        throw new NotImplementedException("unknown shelf connection type");
                }
            }
        }


        public bool CanTakeNewShelfWithDrivesOfClass(DriveType driveClass)
        {
            switch (this.Type)
            {
                // SAS stacks may mix drive classes, so only the shelf count limits them.
                case (Data.ShelfConnectionType.SAS):
                    return !this.IsFull;
                case (Data.ShelfConnectionType.FC):
                    // An FC stack takes only one drive class: an empty stack accepts any,
                    // otherwise the new class must match the first shelf's first drive. The Count
                    // check must come first, since ClassOfFirstDrive throws on an empty stack.
                    return !this.IsFull && (this.Shelves.Count == 0 || this.ClassOfFirstDrive == driveClass);
                default:
                    throw new NotImplementedException("unknown shelf connection type");
            }
        }

        public DriveType ClassOfFirstDrive
        {
            get
            {
                // Enumerable.First throws InvalidOperationException on an empty sequence, so this
                // fails when there are no shelves or the first shelf has no drives.
                var firstShelf = this.Shelves.First();
                var firstDrive = firstShelf.Drives.First();
                return firstDrive.DriveClass;
            }
        }

        public INotifiableCollection<Shelf> Shelves
        {
            get
            {
                return this.shelves.Value;
            }
        }
        
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // Membership follows each shelf's Stack property, so assigning shelf.Stack elsewhere
            // moves a shelf into or out of this collection.
            this.shelves = registry.DeclareIndex<Shelf>(this, shelf => shelf.Stack == this);
        }

        public override void Delete()
        {
            // Going through the property setter raises the StorageSystem change notification with
            // the old system.
            this.StorageSystem = null;
            // ToList takes a snapshot first, because setting shelf.Stack to null removes the shelf
            // from the index predicate and so from the collection being looped over.
            this.Shelves.ToList().ForEach(shelf =>
            {
                shelf.Stack = null;
            });
            base.Delete();
        }

        internal void UnplugAllChannelsFrom(PhysicalBlockPort port) 
        {
            // Each channel is checked on its own, so a port cabled to several channels is cleared
            // from all of them.
            if (this.ChannelAIn == port)
            {
                this.ChannelAIn = null;
            }
            if (this.ChannelAOut == port)
            {
                this.ChannelAOut = null;
            }
            if (this.ChannelBIn == port)
            {
                this.ChannelBIn = null;
            }
            if (this.ChannelBOut == port)
            {
                this.ChannelBOut = null;
            }
        }

        #region Serialization
        [OnDeserialized]
        internal void OnDeserialized_Stack(StreamingContext context) 
        {
            // Only a null or empty name is replaced. Without a storage system the name becomes
            // null, so an empty string ends up as null.
            if (string.IsNullOrEmpty(this.Name))
            {
                this.Name = this.StorageSystem != null
                    ? this.StorageSystem.DetermineStackNameIfPossible(this)
                    : null;
            }
        }

        void IAdjustMyDeserialization.AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            assistant.ToString();
        }

        /// <summary>
        /// The runtime calls this explicit implementation through ISerializable, and the public
        /// method below does the same work for direct callers.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
        }
        #endregion
        #region PostSharp
        public Stack()
        {
        }

        /// <summary>
        /// Constructor used during deserialization. It does not set shelves, so the collection
        /// stays unusable until DeclareIndexes runs again.
        /// </summary>
        protected Stack(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.SetObjectData(this, info, context);
        }
        
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }
        #endregion
    }
}
