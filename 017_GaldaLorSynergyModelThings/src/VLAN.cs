/*
 * Models a VLAN as a derived network port on one base port, named by joining the base port's name
 * with the VLAN ID. Most members pass through to PortBase and the port type is fixed. Notification
 * comes from an aspect object rebuilt on construction, on aspect re-initialization and during
 * deserialization, because its field is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged(PublicByDefault = true)]
    public class VLAN : PortBase, IDerivedNetworkPort, INetworkPort, IPort
    {
        private int _ID;

        /// <summary>
        /// Name is derived from ID, so the attribute asks for a change to Name to be reported as
        /// well.
        /// </summary>
        [AlsoNotifyForDerivedProperties("Name")]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private bool _GVRPEnabled;

        public bool GVRPEnabled
        {
            get { return _GVRPEnabled; }
            set { _GVRPEnabled = value; }
        }

        public override string Name
        {
            get
            {
                // SingleOrDefault yields null when there are no base ports and throws
                // InvalidOperationException if there is more than one.
                var basePort = base.BasePorts.SingleOrDefault();
                // For a base port named e0a and ID 100 this gives e0a-100; with no base port it
                // gives -100.
                return string.Format("{0}-{1}", basePort == null ? string.Empty : basePort.Name, ID);
            }
        }

        public override PortType Type
        {
            get { return PortType.VirtualLANPort; }
            // The type is always VirtualLANPort; any attempt to set it throws.
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// These hiding members expose the base ports, configuration and IP space through this
        /// type, forwarding each read and write to PortBase; setting base ports also changes Name.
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

        public VLAN() : base()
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
        /// Runs before any fields are restored, so the aspect exists while the object is being
        /// filled in.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAutoNotifyAspect();
        }
    }
}
