/*
 * Models one drive of a third-party drive set as a serializable Drive. Its summary is created with
 * DriveType.Third and zero values, and it adds a name, byte size, unit, comment and checksum kind.
 * The owning set is not a separate field but the inherited Container, cast to ThirdPartyDriveSet
 * on read. Options is non-null after construction or deserialization, and Delete detaches the
 * drive from its set before the base deletion.
 */
using System;
using System.Runtime.Serialization;

using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [NeedsUndoSupportForOptionDictionaries]
    public class ThirdPartyDrive : Drive {
                private OptionDictionary _Options;
                public OptionDictionary Options { 
                    get {
                        return this._Options;
                    }
                    set {
                        this._Options = value;
                    }
                }
                        /// <summary>
                        /// Restored objects skip the public constructor, so this fills Options when
                        /// the serialized data had none.
                        /// </summary>
                        [OnDeserialized]
                        private void __Options_Default_On_Deserialized(StreamingContext context) {
                            if (Options == null) {
                                Options = new OptionDictionary();
                            }
                        }
    /// <summary>
    /// The summary passed to the base starts with type Third and four zero values, and Size_Bytes
    /// likewise starts at 0, while Name, Unit and Comment stay null.
    /// </summary>
    public ThirdPartyDrive () : base(new DriveSummary(DriveType.Third, 0, 0, 0, 0)) {
        Options = new OptionDictionary();
        Size_Bytes = 0;
    }
                        /// <summary>
                        /// This serialization constructor leaves all restoring to the base Drive,
                        /// and the OnDeserialized handler still covers a missing Options.
                        /// </summary>
                        protected ThirdPartyDrive(SerializationInfo info, StreamingContext context) : base(info, context) {
                        }
                /// <summary>
                /// Reading casts Container, so a container of another type throws
                /// InvalidCastException, while a null container gives null.
                /// </summary>
                public ThirdPartyDriveSet DriveSet { 
                                get { return (ThirdPartyDriveSet)Container; } 
                                set { Container = value; }}
                private String _Name;
                public String Name { 
                                get { return _Name; } 
                                set { _Name = value; }}
                private Int64 _Size_Bytes;
                public Int64 Size_Bytes { 
                                get { return _Size_Bytes; } 
                                set { _Size_Bytes = value; }}
                private String _Unit;
                public String Unit { 
                                get { return _Unit; } 
                                set { _Unit = value; }}
                private String _Comment;
                public String Comment { 
                                get { return _Comment; } 
                                set { _Comment = value; }}
                private ThirdPartyDrive.ChecksumType _Checksum;
                [Obsolete(@"Might be better off in DriveLikeObject: our drives can be block or one checksum, also!")]
                public ThirdPartyDrive.ChecksumType Checksum { 
                                get { return _Checksum; } 
                                set { _Checksum = value; }}

        /// <summary>
        /// An unset Checksum holds the first value, Block.
        /// </summary>
        public enum ChecksumType {
            Block,
            Zone,
        }
        /// <summary>
        /// Setting DriveSet to null clears Container before the base deletion runs.
        /// </summary>
        public override void Delete() {
            DriveSet = null;
            base.Delete();
        }
    }
}
