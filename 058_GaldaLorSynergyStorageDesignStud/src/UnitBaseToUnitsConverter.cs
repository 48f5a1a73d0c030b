/*
 * Ignores the bound value and returns storage unit names for the current setting. It returns SI
 * unit names when the unit base is "base10", and binary unit names otherwise.
 */
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.CommonMath.Units;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class UnitBaseToUnitsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var unitbase = SynergySettings.Instance.GetUnitBase();
            // The comparison is exact and case-sensitive. A null or any other setting selects the
            // binary units.
            var isBase10 = "base10".Equals(unitbase);
            if (!isBase10)
            {
                return Enum.GetNames(typeof(BinaryStorageUnit));
            }
            else {
                return Enum.GetNames(typeof(SIStorageUnit));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
