/*
 * Presents an Aggregate as flat, read-only display values (name, intended drive count, drive size
 * and rotational speed) for a summary row. Refresh pulls each value from the aggregate through the
 * base proxy's Fetch. GetNewTarget maps a display property back to the aggregate property behind
 * it, so validation can point at the model object.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class AggregateSummaryProxy:
		WiringSummaryProxy<Aggregate>,
		INeedIndirectValidation
	{
		/// <summary>
		/// Kept so GetNewTarget can hand the model object itself to the target changer.
		/// </summary>
		private Aggregate aggr;
		private string name;
		private decimal spinningDriveSize;
		private decimal speed;
		private int count;
		private string status;

		public string Name
		{
			get { return name; }
			private set { name = value; }
		}

		public decimal SpinningDriveSize
		{
			get { return spinningDriveSize; }
			private set { spinningDriveSize = value; }
		}

		public decimal Speed
		{
			get { return speed; }
			private set { speed = value; }
		}

		public int Count
		{
			get { return count; }
			private set { count = value; }
		}

		public string Status
		{
			get { return status; }
			private set { status = value; }
		}

		public AggregateSummaryProxy(Aggregate aggr):
			base(aggr)
		{
			this.aggr = aggr;
			InitializeObject();
		}

		protected override void Refresh()
		{
			Name = Fetch((Aggregate a) => a.Name);
			Count = Fetch((Aggregate a) => a.IntendedDriveCount);
			var summary = Fetch((Aggregate a) => a.IntendedDriveCapacityInfo);
			// With no intended capacity info, size and speed show as zero rather than reading
			// through a null summary.
			if (summary == null)
			{
				SpinningDriveSize = 0;
				Speed = 0;
			}
			else
			{
				SpinningDriveSize = summary.RawMarketingCapacity.Value;
				Speed = summary.RotationalSpeed_kRPM;
			}
		}

		public void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
		{
			// Size and Speed both map to IntendedDriveCapacityInfo, so validation on either column
			// targets the same model property. An unknown property name leaves the target
			// unchanged.
			var convertPropertyNames = new Dictionary<string, string>
			{
				{ "Name", "Name" },
				{ "SpinningDriveSize", "IntendedDriveCapacityInfo" },
				{ "Speed", "IntendedDriveCapacityInfo" },
				{ "Count", "IntendedDriveCount" },
				{ "Status", string.Empty }
			};
			if (convertPropertyNames.ContainsKey(propertyName))
				targetChanger.SetNewTarget(aggr, convertPropertyNames[propertyName]);
		}
	}
}
