/*
 * Models a set of third-party drives that belongs to a ThirdPartyArray and finds its drives
 * through an index the registry keeps, holding those whose Container is this set. Property-change
 * notification comes from an aspect object that is rebuilt on construction, on aspect
 * re-initialization and at the start of deserialization, because the field holding it is not
 * serialized.
 */
using System;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged(PublicByDefault = true)]
    public class ThirdPartyDriveSet : ContainsDrives
    {
        public ThirdPartyDriveSet() : base()
        {
            InitializeAutoNotifyAspect();
        }

        /// <summary>
        /// Serialization constructor; the base restores the stored state, then the notification
        /// aspect is rebuilt because its field is never saved.
        /// </summary>
        protected ThirdPartyDriveSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitializeAutoNotifyAspect();
        }

        private ThirdPartyArray _Array;

        public ThirdPartyArray Array
        {
            get { return _Array; }
            set { _Array = value; }
        }

        /// <summary>
        /// Reads the lazy index, so DeclareMoreIndexes must have run first; before that drives is
        /// null and this throws.
        /// </summary>
        public INotifiableCollection<ThirdPartyDrive> Drives
        {
            get { return drives.Value; }
        }

        [NonSerialized]
        private Lazy<INotifiableCollection<ThirdPartyDrive>> drives;

        protected override void DeclareMoreIndexes(IHandleIndexRegistrations registry)
        {
            // The predicate compares by reference, so only drives whose Container is this exact
            // instance are listed.
            drives = registry.DeclareIndex<ThirdPartyDrive>(this, drive => drive.Container == this);
            base.DeclareMoreIndexes(registry);
        }

        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute __domainAspectInstance;

        protected override void InitializeAspects()
        {
            base.InitializeAspects();
            InitializeAutoNotifyAspect();
        }

        private void InitializeAutoNotifyAspect()
        {
            var _autoNotifyPropertyChangedAspect = new AutoNotifyPropertyChangedAttribute();
            _autoNotifyPropertyChangedAspect.BaseOnPropertyChanged = OnPropertyChanged;
            _autoNotifyPropertyChangedAspect.BaseOnExtendedPropertyChanged = OnExtendedPropertyChanged;
            _autoNotifyPropertyChangedAspect.RuntimeInitializeInstance();
            __domainAspectInstance = _autoNotifyPropertyChangedAspect;
        }

        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAutoNotifyAspect();
        }
    }
}
