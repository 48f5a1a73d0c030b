/*
 * Models a third-party array in a scenario, holding a name, vendor, model and an option
 * dictionary. It finds its drive sets through an index registry instead of a stored list. The
 * registry must call DeclareIndexes before ThirdPartyDriveSets is read, and Delete removes every
 * matching drive set before deleting the array itself.
 */
using System;
using System.Runtime.Serialization;

using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [NeedsUndoSupportForOptionDictionaries]
    public class ThirdPartyArray : BelongsToScenario, IWantToRegisterIndexes {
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
                        /// Deserialization skips the constructor, so a missing dictionary is
                        /// replaced here to keep Options non-null for callers.
                        /// </summary>
                        [OnDeserialized]
                        private void __Options_Default_On_Deserialized(StreamingContext context) {
                            if (Options == null) {
                                Options = new OptionDictionary();
                            }
                        }
    /// <summary>
    /// Vendor and model start as empty strings, while Name stays null until it is set.
    /// </summary>
    public ThirdPartyArray () : base() {
        Options = new OptionDictionary();
        ThirdPartyModel = string.Empty;
        ThirdPartyVendor = string.Empty;
    }
                private String _Name;
                public String Name { 
                                get { return _Name; } 
                                set { _Name = value; }}
                private String _ThirdPartyVendor;
                public String ThirdPartyVendor { 
                                get { return _ThirdPartyVendor; } 
                                set { _ThirdPartyVendor = value; }}
                private String _ThirdPartyModel;
                public String ThirdPartyModel { 
                                get { return _ThirdPartyModel; } 
                                set { _ThirdPartyModel = value; }}

                /// <summary>
                /// This field is not serialized, so after deserialization it is null until the
                /// registry calls DeclareIndexes again, and reading ThirdPartyDriveSets before then
                /// throws NullReferenceException.
                /// </summary>
                [NonSerialized]
                private System.Lazy< INotifiableCollection<ThirdPartyDriveSet>> driveSets;
                public INotifiableCollection<ThirdPartyDriveSet> ThirdPartyDriveSets { get { return driveSets.Value; } }
                /// <summary>
                /// The index covers every ThirdPartyDriveSet whose Array equals this instance under
                /// ==, and is handed back as a Lazy, so its value is only produced on first read.
                /// </summary>
                void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry) {
                    driveSets = registry.DeclareIndex<ThirdPartyDriveSet>(this, set => set.Array == this);
                }
                /// <summary>
                /// Drive sets are deleted first, then the base deletion runs for the array itself.
                /// </summary>
                public override void Delete() {
                    ExtendsEnumerationsOfModelObjects.DeleteAll(ThirdPartyDriveSets);
                    base.Delete();
                }
    }
}
