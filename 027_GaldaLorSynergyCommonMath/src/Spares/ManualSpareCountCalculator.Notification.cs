/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives ManualSpareCountCalculator when
 * PostSharp weaves the assembly: the PropertyChanged event, raised by each property setter when the
 * value changes. Written out because this build does not weave; the calculator recalculates on it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath.Spares
{
    public partial class ManualSpareCountCalculator : INotifyPropertyChanged
    {
        private int qualifyingSparesRequired;
        private int driveCount;
        private int customMinimumSparesPerDriveTypePerController;
        private int customLimitOnDrivesPerSpare;

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetAndNotify<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
