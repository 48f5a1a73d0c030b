using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides a mere representation of the default export policy of a VServer.
	/// </summary>
	public class DefaultExportPolicyRepresentative
	{		
		/// <summary>
		/// The VServer is kept so that a binding on this placeholder can still reach its owner.
		/// </summary>
		public DefaultExportPolicyRepresentative(VServer vserver)
		{
			VServer = vserver;
		}

		#region Properties

		/// <summary>
		/// Read-only property. The VServer that host this default export policy.
		/// </summary>
		public VServer VServer
		{
			get; private set;
		}

		
		/// <summary>
		/// Read-only property. The constant name of the default export policy.
		/// </summary>
		public static string Name
		{
			// Static and constant, so every instance reports the same name whichever VServer it
			// stands for.
			get { return "default"; }
		}
		
		#endregion

	}
}
