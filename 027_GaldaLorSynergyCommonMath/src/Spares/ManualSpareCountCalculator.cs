/*
 * Computes how many qualifying spare drives are needed from a drive count, a minimum spare count
 * and a drives-per-spare limit. The constructor sets defaults, hooks its own PropertyChanged
 * handler and calls Recalculate once. After that, each change notification for an input property
 * reruns Recalculate, which writes QualifyingSparesRequired.
 */
namespace GaldaLor.Synergy.CommonMath.Spares
{
	using System;
    using System.ComponentModel;
    using GaldaLor.Synergy.Core.Aspects;

    [AutoNotifyPropertyChanged]
    public partial class ManualSpareCountCalculator : ICalculateSpareDriveRequirements
	{
        /// <summary>
        /// Defaults are assigned before the handler is attached, so the explicit Recalculate call
        /// below produces the starting result, which is 0 because DriveCount is 0.
        /// </summary>
        public ManualSpareCountCalculator()
        {
            DriveCount = 0;
            CustomLimitOnDrivesPerSpare = 84;
            CustomMinimumSparesPerDriveTypePerController = 2;
            ((INotifyPropertyChanged)this).PropertyChanged += My_PropertyChanged;
            Recalculate();
        }
        
        /// <summary>
        /// Only Recalculate writes this, through the private setter.
        /// </summary>
        public int QualifyingSparesRequired { get { return qualifyingSparesRequired; } private set { SetAndNotify(ref qualifyingSparesRequired, value, "QualifyingSparesRequired"); } }

        public int DriveCount { get { return driveCount; } set { SetAndNotify(ref driveCount, value, "DriveCount"); } }

		[DefaultValue(2)]
        public int CustomMinimumSparesPerDriveTypePerController { get { return customMinimumSparesPerDriveTypePerController; } set { SetAndNotify(ref customMinimumSparesPerDriveTypePerController, value, "CustomMinimumSparesPerDriveTypePerController"); } }        
        
		[DefaultValue(84)]
		public int CustomLimitOnDrivesPerSpare { get { return customLimitOnDrivesPerSpare; } set { SetAndNotify(ref customLimitOnDrivesPerSpare, value, "CustomLimitOnDrivesPerSpare"); } }

        void Recalculate()
        {
            if (DriveCount == 0)
            {
                this.QualifyingSparesRequired = 0;
                return;
            }
            // A minimum of 0 yields 0 spares even when the drive count and limit would otherwise
            // require some.
            if (this.CustomMinimumSparesPerDriveTypePerController == 0)
            {
                this.QualifyingSparesRequired = 0;
                return;
            }
            // The result is the larger of the minimum and one spare per limit's worth of drives.
            // For example, 200 drives with a limit of 84 gives ceil(2.38) = 3, so 3 spares. A
            // limit of 0 leaves just the minimum.
            this.QualifyingSparesRequired = this.CustomLimitOnDrivesPerSpare == 0
                ? this.CustomMinimumSparesPerDriveTypePerController
                : Math.Max(this.CustomMinimumSparesPerDriveTypePerController, (int)Math.Ceiling((decimal)this.DriveCount / (decimal)this.CustomLimitOnDrivesPerSpare));
        }


        private void My_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignoring the result's own notification keeps Recalculate from running again each
            // time it sets QualifyingSparesRequired.
            if (e.PropertyName != "QualifyingSparesRequired")
            {
                Recalculate();
            }
        }
    }
}
