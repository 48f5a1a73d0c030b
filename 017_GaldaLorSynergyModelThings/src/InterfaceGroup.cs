/*
 * A serializable network-port model that groups base ports into one logical link, fixes its port
 * type, and publicly exposes the base class's base-port list, configuration and IP space. Ports
 * join through Add, which casts each one and appends it to the existing set. On deserialization,
 * aspect setup runs again before field values are restored.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using CommonMath;
    using Core.Aspects;
    using Core.ModelSupport;
    using Core.Interfaces;

    [Serializable]
    [AutoNotifyPropertyChanged]
    public class InterfaceGroup : PortBase, IWantToRegisterIndexes, IDerivedNetworkPort
    {
        private string m_Name;

        #region Enumerated Types

        public enum InterfaceGroupMode
        {
            SingleMode, MultiMode, LACP
        }

        public enum InterfaceGroupDistributionFunctionType
        {
            Sequential, Mac, IP, Port
        }

        #endregion

        #region Constructors

        public InterfaceGroup()
        {
            Name = string.Empty;
            Mode = InterfaceGroupMode.MultiMode;
            DistributionFunctionType = InterfaceGroupDistributionFunctionType.IP;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public void Add(IPort port)
        {
            // The cast throws InvalidCastException when the port is not an IDerivableNetworkPort.
            // A null port passes the cast and reaches SetBasePorts as a null entry.
            var basePort = (IDerivableNetworkPort)port;
            // Builds a new sequence from the current ports plus the new one and hands the whole
            // set to SetBasePorts. Duplicates are not filtered here.
            SetBasePorts(BasePorts.Concat(new IDerivableNetworkPort[] { basePort }));
        }

        public override PortType Type
        {
            get { return PortType.AggregatedNetworkPort; }
            // The type is always IfGroup, so any assignment throws.
            set { throw new InvalidOperationException(); }
        }

        public InterfaceGroupMode Mode { get; set; }

        public InterfaceGroupDistributionFunctionType DistributionFunctionType { get; set; }

        public new IEnumerable<IDerivableNetworkPort> BasePorts { get { return base.BasePorts; } }
        public new void SetBasePorts(IEnumerable<IDerivableNetworkPort> basePorts)
        {
            base.SetBasePorts(basePorts);
        }

        public new LIF7 Configuration { get { return base.Configuration; } set { base.Configuration = value; } }

        public new IPSpace IPSpace { get { return base.IPSpace; } set { base.IPSpace = value; } }

        #endregion

        #region Serializaiton Stuff

        /// <summary>
        /// Deserialization skips constructors, so aspects such as change notification must be
        /// initialized here, before field values arrive.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            InitializeAspects();
        }

        protected override void InitializeAspects()
        {
            base.InitializeAspects();
        }

        #endregion
    }
}
