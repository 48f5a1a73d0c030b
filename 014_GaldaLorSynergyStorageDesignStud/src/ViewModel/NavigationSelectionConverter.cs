/*
 * Walks a selected model object up its ownership chain so navigation can reach the owner a view
 * needs. The chain runs from lun or qtree to volume, aggregate, controller and storage system, or
 * to VServer and cluster. Each method tests the input's type in turn. Most wrap the walk in a try
 * block, so a missing link yields null instead of an exception. The combined methods try one
 * mapping and then fall back to another.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
	public static class NavigationSelectionConverter
	{		
		
		/// <summary>
		/// For example, a Qtree returns Volume.Aggregate.Controller.StorageSystem. If that volume
		/// has no aggregate, the NullReferenceException is caught and null is returned. Null and
		/// unlisted types also return null.
		/// </summary>
		internal static StorageSystem ConvertToStorageSystem(object foreign)
		{
			try
			{
				if (foreign is StorageSystem)
				{
					return (StorageSystem)foreign;
				}

				if (foreign is Controller)
				{
					return ((Controller)foreign).StorageSystem;
				}

				if (foreign is Aggregate)
				{
					return ((Aggregate)foreign).Controller.StorageSystem;
				}

				if (foreign is Volume)
				{
					return ((Volume)foreign).Aggregate.Controller.StorageSystem;
				}

				if (foreign is Qtree)
				{
					return ((Qtree)foreign).Volume.Aggregate.Controller.StorageSystem;
				}

				if (foreign is Lun)
				{
					return ((Lun)foreign).Volume.Aggregate.Controller.StorageSystem;
				}

				return null;
			}
			catch (NullReferenceException)
			{
				return null;
			}
		}

		/// <summary>
		/// Cluster and VServer are tested first because ConvertToStorageSystem does not handle
		/// them. Everything else goes through it.
		/// </summary>
		internal static BelongsToScenario ConvertToClusterOrStorageSystem(object foreign)
		{
            if (foreign is Cluster)
            {
                return (Cluster)foreign;
            }
            if (foreign is VServer)
            {
                return ((VServer)foreign).Cluster;
            }

			return ConvertToStorageSystem(foreign);
		}

		internal static BelongsToScenario ConvertToClusterOrVServer(object foreign)
		{
			try
			{
				if(foreign is StorageSystem)
				{
					return ((StorageSystem)foreign).Cluster;
				}

				if (foreign is Cluster || foreign is VServer)
				{
					return (BelongsToScenario)foreign;
				}

				if (foreign is Volume)
				{
					return ((Volume)foreign).VServer;
				}

				if (foreign is Qtree)
				{
					return ((Qtree)foreign).Volume.VServer;
				}

				if (foreign is Lun)
				{
                    // The qtree path is tried first; the direct volume path is used when the lun
                    // has no qtree or the qtree's volume has no VServer.
                    Lun lun = (Lun)foreign;
                    return (lun.Qtree != null ? lun.Qtree.Volume.VServer : null) ?? lun.Volume.VServer;
				}

				return null;
			}
			catch (NullReferenceException)
			{
				return null;
			}
		}	

		internal static Controller ConvertToController(object foreign)
		{
			try
			{
				if (foreign is Controller)
				{
					return (Controller)foreign;
				}

				if (foreign is Aggregate)
				{
					return ((Aggregate)foreign).Controller;
				}

				if (foreign is Volume)
				{
					return ((Volume)foreign).Aggregate.Controller;
				}

				if (foreign is Qtree)
				{
					return ((Qtree)foreign).Volume.Aggregate.Controller;
				}

				if (foreign is Lun)
				{
					return ((Lun)foreign).Volume.Aggregate.Controller;
				}

				return null;
			}
			catch(NullReferenceException)
			{
				return null;
			}
		}

		/// <summary>
		/// An aggregate or any deeper item maps to its controller. A storage system maps to itself,
		/// because ConvertToController returns null for it.
		/// </summary>
		internal static BelongsToScenario ConvertToControllerOrStorageSystem(object foreign)
		{
			BelongsToScenario ret = ConvertToController(foreign);
			if (ret == null)
			{
				ret = foreign as StorageSystem;
			}
			return ret;
		} 
	}
}
