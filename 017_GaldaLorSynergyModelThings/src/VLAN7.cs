/*
 * Models a VLAN port derived from a single base port that also takes part in index registration
 * through IWantToRegisterIndexes. Its name joins the base port's name and the ID, its type is
 * fixed, and its other members pass through to PortBase. Notification comes from an aspect object
 * rebuilt on construction, on aspect re-initialization and at the start of deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged(PublicByDefault = true)]
    public class VLAN7 : PortBase, IWantToRegisterIndexes, IDerivedNetworkPort, INetworkPort, IPort
    {
        private int _ID;

        /// <summary>
        /// Because Name is computed from ID, the attribute has a change to ID reported for Name
        /// too.
        /// </summary>
        [AlsoNotifyForDerivedProperties("Name")]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public override string Name
        {
            get
            {
                // More than one base port makes SingleOrDefault throw; having none gives null,
                // which the next line handles.
                var basePort = base.BasePorts.SingleOrDefault();
                // Example: base port a0b with ID 20 yields a0b-20; without a base port the result
                // is -20.
                return string.Format("{0}-{1}", basePort == null ? string.Empty : basePort.Name, ID);
            }
        }

        public override PortType Type
        {
            get { return PortType.VirtualLANPort; }
            // Writing Type is rejected with InvalidOperationException; the getter returns
            // VirtualLANPort regardless.
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Hiding members that forward to PortBase, exposing base ports, configuration and IP space
        /// on this type.
        /// </summary>
        public new IEnumerable<IDerivableNetworkPort> BasePorts { get { return base.BasePorts; } }
        public new void SetBasePorts(IEnumerable<IDerivableNetworkPort> basePorts) { base.SetBasePorts(basePorts); }

        public new LIF7 Configuration
        {
            get { return base.Configuration; }
            set { base.Configuration = value; }
        }

        public new IPSpace IPSpace
        {
            get { return base.IPSpace; }
            set { base.IPSpace = value; }
        }

        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute __domainAspectInstance;

        public VLAN7() : base()
        {
            InitializeAutoNotifyAspect();
        }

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

        /// <summary>
        /// Called before fields are restored, so the unserialized aspect field is set again for the
        /// object being rebuilt.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAutoNotifyAspect();
        }
    }
}
