using System;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
	/// This represents the grouping of drives that provide a DPP for the larger storage
	/// container.  Each group has a RAID group number.
	[Serializable]
	public class RaidGroup : BelongsToScenario, IWantToRegisterIndexes
	{
		[NonSerialized]
		private Lazy<INotifiableCollection<Drive>> drives;

		public RaidGroup()
		{
			// -1 marks plex and group numbers as not yet assigned, which keeps them apart from a
			// real number 0.
			PlexNumber = -1;
			RaidGroupNumber = -1;
		}

		/// Is the restul of the FedPool name
		public string Name
		{
			get;
			set;
		}

		/// The aggrgate that this RAID group claims.
		public Aggregate Aggregate
		{
			get;
			set;
		}

		/// Number of plex that this RAID-DP is part of
		public int PlexNumber
		{
			get;
			set;
		}

		/// number of raid groups that this RAID group is part of
		public int RaidGroupNumber
		{
			get;
			set;
		}

		public INotifiableCollection<Drive> Drives
		{
			get
			{
				return drives.Value;
			}
		}

		void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
		{
			// Drives is computed lazily from drives whose RaidGroup is this instance; it is only
			// usable after the registry has called this method, because the field is null before
			// that.
			drives = registry.DeclareIndex<Drive>(this, drive => drive.RaidGroup == this);
		}

		public override void Delete()
		{
			// The aggregate link is cleared before the base deletion so the deleted group no
			// longer refers to the aggregate.
			Aggregate = null;
			base.Delete();
		}
	}
}
