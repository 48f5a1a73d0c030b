/*
 * Models one drive inside a third-party drive set, holding its name, size in bytes, unit, comment
 * and checksum style. The base drive summary starts as an unknown type with all numbers zero. The
 * owning set is stored as the base Container and cast back on read, and deleting a drive detaches
 * it from its set first.
 */
using System;
using System.Runtime.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Typically, this would be a 4tb or 6tb drive in a vendor's array or enclosure.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    [NeedsUndoSupportForOptionDictionaries]
    public class ThirdPartyDrive : Drive
    {
        
        /// <summary>
        /// Block is the first member, so a new drive's Checksum defaults to Block.
        /// </summary>
        public enum ChecksumType
        {
            Block,
            Zone,

        }
       
        
        public ThirdPartyDrive()
            : base(new DriveSummary(DriveType.LUN, 0, 0, 0, 0))
        {
            Options = new OptionDictionary();
            Size_Bytes = 0;
        }

        /// <summary>
        /// This constructor sets nothing itself, so the OnDeserialized handler is what fills a
        /// missing Options.
        /// </summary>
        protected ThirdPartyDrive(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
       

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Options == null)
            {
                Options = new OptionDictionary();
            }
        }


        public ThirdPartyDriveSet DriveSet
        {
            // A null Container gives null, and a Container of any other type throws
            // InvalidCastException.
            get { return (ThirdPartyDriveSet)Container; }
            set { Container = value; }
        }

        /// <summary>
        /// eg, CN4423E8938
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// do not access this, it is a hack to get around NEOS not getting the option json out.  
        /// it is here ONLY until the Options dictionary is enabled from NEOS.  It should not be used and will be deprecated.
        /// </summary>
        public OptionDictionary Options { get; set; }

        /// <summary>
        /// Starts at zero and holds the drive's size here, separately from the zeroed base summary.
        /// </summary>
        public long Size_Bytes { get; set; }

        /// <summary>
        /// C.Am in UI but can be in another language.  Not used yet.
        /// </summary>
        public string Unit { get; set; }

        
        public string Comment { get; set; }

        [Obsolete("Might be better off in DriveLikeObject: our drives can be block or one checksum, also!")]
        public ChecksumType Checksum { get; set; }


        public override void Delete()
        {
            // Clearing the container before base.Delete detaches the drive from its set.
            DriveSet = null;
            base.Delete();
        }
    }
}
