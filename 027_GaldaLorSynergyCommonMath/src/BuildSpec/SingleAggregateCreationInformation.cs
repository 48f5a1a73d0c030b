using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath.BuildSpec
{
	/// <summary>
	/// A container of the basic information needed to create a single aggregate with a single Raid Type.  This is from
	/// the simulations perspective.  Actually getting the drive count right, as defined by the SKUs is very complicated
	/// anyway, so we're only creating a target here, and the later software projects will work out how to make these.
	/// </summary>
	public class SingleAggregateCreationInformation
	{
		/// <summary>
		/// DriveCountSummary is stored by reference, so copies made with AsDedicatedRoot share it.
		/// </summary>
		public SingleAggregateCreationInformation(RaidType raidType, int raidSize, DriveCountSummary driveCountSummary,
			bool isDedicatedRoot, AggregateType aggrType, bool isMirrored)
		{
			RaidType = raidType;
			RaidSize = raidSize;
			DriveCountSummary = driveCountSummary;
			IsDedicatedRoot = isDedicatedRoot;
			AggrType = aggrType;
			IsMirrored = isMirrored;
		}

		public RaidType RaidType { get; private set; }
		public bool IsMirrored { get; private set; }
		public int RaidSize { get; private set; }
		public DriveCountSummary DriveCountSummary { get; private set; }
		public bool IsDedicatedRoot { get; private set; }
		public AggregateType AggrType { get; private set; }

		/// <summary>
		/// Returns a new instance with IsDedicatedRoot set; this instance is left unchanged.
		/// </summary>
		public SingleAggregateCreationInformation AsDedicatedRoot()
		{
			return new SingleAggregateCreationInformation(RaidType, RaidSize, DriveCountSummary, true, AggrType, IsMirrored);
		}
	}
}
