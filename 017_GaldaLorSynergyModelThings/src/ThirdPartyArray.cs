/*
 * Models a scenario's third-party array and the drive sets it owns. The constructor and
 * OnDeserialized both keep Options non-null. Vendor and model start empty, but Name starts null.
 * The drive-set collection is lazy and exists only after the index registry calls DeclareIndexes,
 * so ThirdPartyDriveSets and Delete need that registration first.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Scenario only!
    /// Contains a set of third party drivesets
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    [NeedsUndoSupportForOptionDictionaries]
    public class ThirdPartyArray: BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// Not serialized, so after deserialization this is null until DeclareIndexes runs again.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<ThirdPartyDriveSet>> driveSets;

        public ThirdPartyArray() 
        {
            Options = new OptionDictionary();
            ThirdPartyModel = string.Empty;
            ThirdPartyVendor = string.Empty;
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Serialized data may carry a null Options, and this restores the constructor's
            // non-null rule.
            if (Options == null)
            {
                Options = new OptionDictionary();
            }
        }

        /// <summary>
        /// Unique (within a scenario) name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Should be a valid vendor/model.
        /// </summary>
        public string ThirdPartyVendor { get; set; }

        public string ThirdPartyModel { get; set; }
        /// <summary>
        /// do not access this, it is a hack to get around NEOS not getting the option json out.  
        /// it is here ONLY until the Options dictionary is enabled from NEOS.  It should not be used and will be deprecated.
        /// </summary>
        public OptionDictionary Options { get; set; }

        /// <summary>
        /// Something like NL-SAS
        /// </summary>
        public INotifiableCollection<ThirdPartyDriveSet> ThirdPartyDriveSets
        {
            get { return driveSets.Value; }
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // The index holds every drive set whose Array is this exact instance, compared by
            // reference rather than by equality.
            driveSets = registry.DeclareIndex<ThirdPartyDriveSet>(
                this,
                set => ReferenceEquals(set.Array, this));
        }

        public override void Delete()
        {
            // Child sets are deleted while the index can still find them; base.Delete then runs
            // last.
            ThirdPartyDriveSets.DeleteAll();

            base.Delete();
        }
    }
}
