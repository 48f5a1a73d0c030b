/*
 * Models a logical interface bound to a port in a scenario, with address, netmask, role and
 * protocol flags. Changing Port raises an extended notification carrying the old value, which also
 * covers RequiresAddress. Deserialization backfills empty address fields from the obsolete
 * configuration, and Delete detaches portset links and management references before the base
 * deletion.
 */
namespace GaldaLor.Synergy.Model.Things
{
	using GaldaLor.Synergy.CommonMath;

	using PostSharp.Aspects;
	using PostSharp.Extensibility;

	using System;
	using System.Linq;
	using System.Runtime.Serialization;

	using Core.Aspects;
	using GaldaLor.Synergy.Core;


	[NotifyPropertyChanged]
	[Serializable]
	[MultipleSelfInheritance]
	public partial class LIF : BelongsToScenario, IHaveIPAddressAndNetmask
	{
		#region Inner classes
		public enum LIFRoleType
		{
			data, 			// default
			cluster, 
			nodeManagement,
			clusterManagement,
			intercluster
		}

		#endregion
	
		public VServer VServer { get; set; }
		
		[AlsoNotifyForDerivedProperties("RequiresAddress")]
		public IPort Port
		{
			get { return port; }
			// Notifies only on a real change, passing the previous port to listeners.
			set { var originalValue = port; port = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Port", originalValue); }
		}
		private IPort port;
		
		public string Name { get; set; }

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			//For compatibility with files saved by older versions
			if (IPConfiguration != null) {
				// Only empty fields are filled, so addresses already stored in the new fields win.
				if (String.IsNullOrEmpty(IPAddress))
					IPAddress = IPConfiguration.Address;
				if (String.IsNullOrEmpty(IPNetmask))
					IPNetmask = IPConfiguration.Netmask;
			}
		}

		[Obsolete("Use IPAddress and IPNetmask")]
		public IPConfiguration IPConfiguration { get; set; }

		public string IPAddress { get; set; }
       
		public string IPNetmask { get; set; }

		public bool RequiresAddress
		{
			get
			{
				// A missing port, or one without the Ethernet flag, needs no address.
				if (Port == null) return false;
				return Port.Type.HasFlag(PortType.Ethernet);
			}
		}

		public int MTUSize { get; set; }

		public LIFRoleType LIFRole { get; set; }

		public bool DataProtocolCifs { get; set; }
		public bool DataProtocolNfs { get; set; }
		public bool DataProtocolIscsi { get; set; }
		public bool DataProtocolFcp { get; set; }
		public bool DataProtocolFlexCache { get; set; }
		public bool DataProtocolNone { get; set; }

		public override void Delete()
		{
			RemoveFromAllPortset();
			// Any object using this interface as its management interface gets null, so none keeps
			// a reference to the deleted one.
			Model.OfType<IHaveManagementLIF>().ToList().Where(c => c.ManagementLIF == this).ToList().ForEach(c => c.ManagementLIF = null);
			base.Delete();
		}

		public void RemoveFromAllPortset()
		{
			Model.GetAllOf<LIFBelongsToPortset>().Where(l => l.Lif == this).DeleteAll();
		}
	}
}
