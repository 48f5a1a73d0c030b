using System;
using System.ComponentModel;
using PostSharp;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath.Spares
{
	/// <summary>
	/// Calculates spare drive requirements based on an ESeries RaidType.  This is a simulation tool view of the
	/// requirements, so it only posits a certain spare count based only on drive count, and possibly drive type.
	/// This can lead to some planning deviations that could have been avoided if different counting methods were
	/// derived so that the simulator drive counts were more likely to be equal to or under requirementSkus planned
	/// afterwards.
	/// </summary>
	[AutoNotifyPropertyChanged]
	public partial class ESeriesSpareCountCalculator : ICalculateSpareDriveRequirements
	{
		public ESeriesSpareCountCalculator()
			: base()
		{
			DriveCount = 0;
			RaidType = RaidType.DDP;
			// Any input property change recalculates, so QualifyingSparesRequired stays current
			// without explicit calls.
			Post.Cast<ESeriesSpareCountCalculator, INotifyPropertyChanged>(this).PropertyChanged += My_PropertyChanged;
			Recalculate();
		}

		/// <remarks>
		/// DOCUMENT: DJ982036 Generate Drive Count in the user interface for general information only.
		/// </remarks>
		public int QualifyingSparesRequired { get { return qualifyingSparesRequired; } private set { SetAndNotify(ref qualifyingSparesRequired, value, "QualifyingSparesRequired"); } }

		public int DriveCount { get { return driveCount; } set { SetAndNotify(ref driveCount, value, "DriveCount"); } }

		[DefaultValue(RaidType.DDP)]
		public RaidType RaidType { get { return raidType; } set { SetAndNotify(ref raidType, value, "RaidType"); } }

		private void Recalculate()
		{
			QualifyingSparesRequired = DetermineSparesRequirement();
		}

		private int DetermineSparesRequirement()
		{
			if ( RaidType == RaidType.DDP )
			{
				return 0; // DDP already has all the spares it needs.
			}
			// For example, 120 drives gives 2.4, which rounds up to 3 spares; 0 drives gives 0.
			return (int) Math.Ceiling( DriveCount * 0.02 ); // this implements a 2% spare requirement, rounded up.
		}

		/// <remarks>
		/// Recalculates whenever an input property changes.
		/// </remarks>
		private void My_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Skipping the result property's own change notice stops Recalculate from
			// re-triggering itself.
			if ( e.PropertyName != "QualifyingSparesRequired" )
			{
				Recalculate();
			}
		}
	}
}
