using System;
using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Convert the capacity field to percentage by dividing with the aggregate total usable size
    /// </summary>
    public class AggregateVolumesCapacityPctConverter : IMultiValueConverter
    {
        /// <summary>
        /// This method checks values for null but never checks its length, so at least two bindings
        /// must be supplied.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //Values[0] - calculated effective size
            //Values[01] - total aggregate usable size
            if (values == null || values[0] == null)
            {
                return 0;
            }

            // A non-TiB value in slot 0 counts as zero, so the result is 0 rather than an error.
            var effectiveSize = (values[0] as TiB ?? (TiB)0m).Value;
            var totalAggregateUsableSize = values[1] as AggregateDriveCountAndCapacitySummary;

            // A missing summary or a zero usable size gives NaN instead of a divide-by-zero
            // exception. This is distinct from the 0 returned when the effective size is missing.
            if (totalAggregateUsableSize == null || totalAggregateUsableSize.UsableSize.Value == 0)
            {
                return Double.NaN;
            }

            // The result is a fraction, not a percentage. For example, 2 TiB over 8 TiB usable
            // gives 0.25.
            return (effectiveSize / totalAggregateUsableSize.UsableSize.Value);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Capacities are shown only, never edited back.
            throw new NotSupportedException();
        }
    }
}
