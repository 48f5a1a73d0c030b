/*
 * Derives the NAS, SAN and total storage-pool sizes in TiB from a requested capacity, its SAN
 * share and two reserve percentages. BindEvents subscribes to both input objects and calculates at
 * once. After that, any property change on either input triggers a full recalculation. Each result
 * setter raises its own change notification.
 */
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	[AutoNotifyPropertyChanged]
	public partial class DeterminesTheStoragePoolSize : IExposeTheStoragePoolRequirement 
	{
		private IExposeTheBasicCapacityRequirement basic;
		private IExposeTheCapacityRequirementOptions options;

		public TiB NASPoolRequirement { get { return nasPoolRequirement; } set { SetAndNotify(ref nasPoolRequirement, value, "NASPoolRequirement"); } }

		public TiB SANPoolRequirement { get { return sanPoolRequirement; } set { SetAndNotify(ref sanPoolRequirement, value, "SANPoolRequirement"); } }

        public TiB StoragePoolRequirement { get { return storagePoolRequirement; } set { SetAndNotify(ref storagePoolRequirement, value, "StoragePoolRequirement"); } }

        /// <summary>
        /// Only the total is set here; the NAS and SAN figures are first assigned when BindEvents
        /// triggers ReCalculate.
        /// </summary>
        public DeterminesTheStoragePoolSize() : base()
        {
            StoragePoolRequirement = (TiB) new decimal(0);
        }

        #region Binding: how progenitor view model binds to the object that implements binding-dependent behavior

        /// <summary>
        /// Both inputs must be stored before ReCalculate reads them, which is why that call comes
        /// last.
        /// </summary>
        public void BindEvents( IExposeTheBasicCapacityRequirement basic, IExposeTheCapacityRequirementOptions options )
		{
			this.basic = basic;
			basic.PropertyChanged += RequirementObjectPropertyChanged;
			this.options = options;
			options.PropertyChanged += RequirementObjectPropertyChanged;
			ReCalculate();
		}

		private void RequirementObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ReCalculate();
		}
		#endregion

        #region Calculators
        /// <summary>
        /// Worked example: 10 TiB requested, 40 percent SAN, 20 percent snapshot and 50 percent
        /// fractional reserve. That gives NAS 6 / 0.8 = 7.5, SAN 4 + 2 + 1 = 7, and a total of
        /// 14.5. The total is set last, so listeners to the NAS and SAN notifications still see the
        /// previous total.
        /// </summary>
        private void ReCalculate()
		{
			var snapshotReserve = options.SnapshotReservePercent / 100;
			var fractionalReserve = options.FractionalReservePercent / 100;
			var sanPercent = (decimal) basic.SANPercent / 100;
			var requestedCapacity = GetRequestedCapacity((decimal)basic.RequestedCapacity);
			var dataFromNAS = requestedCapacity * (1 - sanPercent);
			NASPoolRequirement = (TiB) GetNASStoragePoolRequirement(dataFromNAS, snapshotReserve);
			var dataFromSAN = requestedCapacity * sanPercent;
			SANPoolRequirement = (TiB) GetSANStoragePoolRequirement(dataFromSAN, snapshotReserve, fractionalReserve);
            StoragePoolRequirement = (TiB)(SANPoolRequirement.Value + NASPoolRequirement.Value);
		}
		/// <summary>
		/// A snapshot reserve of 100 percent makes the divisor zero, and decimal division then
		/// throws DivideByZeroException.
		/// </summary>
		private static decimal GetNASStoragePoolRequirement(decimal dataFromNAS, decimal snapReserve)
		{
		    return dataFromNAS/(1 - snapReserve);
		}

		/// <summary>
		/// The snapshot term equals data × r / (1 − r), the same overhead NAS gets by dividing. SAN
		/// adds the fractional reserve on top, for example 4 × 0.5 = 2.
		/// </summary>
		private static decimal GetSANStoragePoolRequirement( decimal dataFromSAN, decimal snapReserve, decimal fractionalReserve )
		{
			var requiredForFractionalReserve = dataFromSAN*fractionalReserve;
			var requiredForSnapshot = dataFromSAN * ( ( 1 / ( 1 - snapReserve ) ) - 1 );
			return dataFromSAN + requiredForFractionalReserve + requiredForSnapshot;
		}

		/// <summary>
		/// The unit comparison is case-sensitive. "TB" goes through the TB-to-TiB conversion, and
		/// any other unit string returns the number unchanged.
		/// </summary>
		private decimal GetRequestedCapacity( decimal requestedCapacity )
		{
			if ( basic.RequestedCapacityUnits.Equals("TiB") )
			{
				return (decimal)(TiB)requestedCapacity;
			}
			if ( basic.RequestedCapacityUnits.Equals("TB") )
			{
                return (decimal)((TiB)(TB)requestedCapacity);
			}
		    return requestedCapacity;
		}
		#endregion
	}
}
