/*
 * Models a port that groups other network ports, with a mode and a traffic distribution function
 * taken from its two enums. Members live in the PortBase storage: Add checks one port, appends it
 * to BasePorts and passes the whole list to SetBasePorts. BasePorts, Configuration and IPSpace
 * hide the PortBase members with `new` and only forward to them.
 */
namespace GaldaLor.Synergy.Model.Things
{
	using System;
	using System.Linq;
	using GaldaLor.Synergy.CommonMath;
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Core.Aspects;

	[Serializable]
	public class InterfaceGroup : PortBase, IWantToRegisterIndexes, IDerivedNetworkPort
	{
		#region Public enums

		public enum InterfaceGroupMode
		{
			SingleMode,
			MultiMode,
			LACP
		}

		public enum InterfaceGroupDistributionFunctionType
		{
			Sequential,
			Mac,
			IP,
			Port
		}

		#endregion

		#region Public constructor

		public InterfaceGroup()
			: base()
		{
			// New groups start with an empty name, MultiMode and IP distribution.
			Name = string.Empty;
			Mode = InterfaceGroupMode.MultiMode;
			DistributionFunctionType = InterfaceGroupDistributionFunctionType.IP;
		}

		#endregion

		#region Public properties and methods

		private string name;
        [AutoNotifyPropertyChanged]
        public override string Name {
			get {
				return (name);
			}

			set {
				name = value;
			}
		}

		public void Add(IPort port)
		{
			// A port that is not an IDerivableNetworkPort is rejected, so the group holds no null members.
			IDerivableNetworkPort input = port as IDerivableNetworkPort;
			if (input == null) {
				throw new ArgumentException("Port must be an IDerivableNetworkPort.", "port");
			}
			// The member list is rebuilt rather than changed in place, and nothing here rejects a
			// port that is already in the group.
			this.SetBasePorts(this.BasePorts.Concat(new IDerivableNetworkPort[] { input }));
		}

        [AutoNotifyPropertyChanged]
        public override PortType Type {
			get {
				return (PortType.InterfaceGroup);
			}

			set {
				// The type is fixed as InterfaceGroup, so any assignment fails.
				throw new InvalidOperationException();
			}
		}

		private InterfaceGroupMode mode;
        [AutoNotifyPropertyChanged]
        public InterfaceGroupMode Mode {
			get {
				return (this.mode);
			}

			set {
				this.mode = value;
			}
		}

		private InterfaceGroupDistributionFunctionType interfaceGroupDistributionFunctionType;
        [AutoNotifyPropertyChanged]
        public InterfaceGroupDistributionFunctionType DistributionFunctionType {
			get {
				return (this.interfaceGroupDistributionFunctionType);
			}

			set {
				this.interfaceGroupDistributionFunctionType = value;
			}
		}

		/// <summary>
		/// A PortBase reference reaches the base member instead of this one, because `new` hides
		/// rather than overrides.
		/// </summary>
		public new System.Collections.Generic.IEnumerable<IDerivableNetworkPort> BasePorts {
			get {
				return (base.BasePorts);
			}
		}

		public void SetBasePorts(System.Collections.Generic.IEnumerable<IDerivableNetworkPort> basePorts)
		{
			base.SetBasePorts(basePorts);
		}

        [AutoNotifyPropertyChanged]
        public new LIF7 Configuration {
			get {
				return (base.Configuration);
			}

			set {
				base.Configuration = value;
			}
		}

        [AutoNotifyPropertyChanged]
        public new IPSpace IPSpace {
			get {
				return (base.IPSpace);
			}

			set {
				base.IPSpace = value;
			}
		}

		#endregion
	}
}
