using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// The results from an install form, or derived from a config dump.  This can be the recorded user intent, or what
	/// was discovered to actually be there.
	/// </summary>
	public class AggregateDriveCountAndCapacitySummary
	{
		/// <summary>
		/// The drive counts that define the installation from a drives perspective.
		/// </summary>
		public DriveCountSummary DriveCountSummary { get; set; }

		/// <summary>
		/// The space of an array of physical drives.  This includes Snap Reserve.
		/// </summary>
		public TiB AggregateSize { get; set; }

		/// <summary>
		/// Capacity used for the Flash Pool cache.
		/// </summary>
		public TiB FlashPoolCacheSize { get; set; }

		/// <summary>
		/// The space set aside as Snap Reserve.
		/// </summary>
		public TiB SnapReserveSize { get; set; }

		/// <summary>
		/// How much space is usable after subtracting out the Snap Reserve space.
		/// </summary>
		public TiB UsableSize { get { return AggregateSize - SnapReserveSize; } }
	}
}
