namespace GaldaLor.Synergy.CommonMath.Spares
{
	/// <summary>
	/// Interface defines a mechanism by which spare drives are added to aggregates, the aggregates are defined
	/// by the class that does the adding.  This interface adds DriveCount and QualifyingSpares for use in calcuation
	/// methods to determine how many true spare drives are required to satisify QualifyingSpares.
	/// </summary>
	public interface ICalculateSpareDriveRequirements
	{
		/// <summary>
		/// An immutable value indicating the numbers of spare drives to be added for every sparing level.
		/// </summary>
		int QualifyingSparesRequired
		{
			// Read-only here, so implementers fix the count.
			get;
		}
		/// <summary>
		/// The total number of drives across all aggregates / controller.  
		/// </summary>
		int DriveCount
		{
			// Covers all aggregates on a controller, not a single aggregate.
			get;
			set;
		}
	}
}
