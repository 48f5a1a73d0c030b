/*
 * Builds a byte-unit label from a prefix passed as the converter parameter, using the decimal or
 * binary form according to the unit-base setting. ConvertBack throws, so the converter works one
 * way only.
 */
using System;
using System.Windows.Data;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class UnitBaseToLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is ignored. The label changes only when the binding re-evaluates,
            // not when the setting changes.
            return GetLabel(parameter as string);
        }

        public static string GetLabel(string prefix)
        {
            String unitBase = SynergySettings.Instance.GetUnitBase();
            // Only the exact string "base10" selects the decimal form, and any other setting gives
            // the binary form. For example, prefix "G" gives "GB" for base10 and "GiB" otherwise.
            bool base10 = "base10".Equals(unitBase);
            return string.Format(
                "{0}{1}B", prefix, (base10) ? string.Empty : "i"
                );
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
