using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// Constants whose values have to be agreed upon by members of different teams.
	/// </summary>
	/// <remarks>
	/// These are initialized in the static constructor.
	/// </remarks>
	public static class ImportantConstants
	{
		/// <summary>
		/// The amount of memory (MiB) that is reserved on each drive for the OS.
		/// </summary>
		public static MiB PerDiskOperatingSystemReservation { get; private set; }


		/// <summary>
		/// The amount of space (out of 100%) that is reduced (on all disks) due to WAFL formatting
		/// </summary>
		public static Proportion WaflOverhead { get; private set; }


		/// <summary>
		/// Initializes the <see cref="ImportantConstants" /> class.
		/// </summary>
		static ImportantConstants()
		{
			// These mirror the literals used in PerformsRAIDCalculations, 0.205 MiB and a 0.9
			// yield, so changing one value without the other makes the two disagree.
			PerDiskOperatingSystemReservation = 0.205m;
			// A 0.1 overhead corresponds to keeping 0.9 of each drive's capacity.
			WaflOverhead = 0.1m;
		}
	}
}
