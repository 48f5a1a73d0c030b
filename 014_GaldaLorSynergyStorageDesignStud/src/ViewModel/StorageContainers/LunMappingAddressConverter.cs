using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class LunMappingAddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A boxed int unboxes here, and anything else becomes a null nullable. That way a
            // non-int binding value shows as empty text and does not throw.
            int? lunMapping = value as int?;

            if (lunMapping.HasValue)
            {
                // The value -1 means no mapping, so it shows as an empty cell rather than "-1".
                if (lunMapping == -1 || !lunMapping.HasValue)
                {
                    return string.Empty;
                }

                return lunMapping.ToString();
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string lunMapping = value as string;

            // Empty or blank input goes back as -1, the same marker Convert hides. Numeric text
            // is parsed to an int; any other text is returned as the raw string.
            if (string.IsNullOrWhiteSpace(lunMapping))
            {
                return -1;
            }

            int parsedMapping;
            if (int.TryParse(lunMapping, out parsedMapping))
            {
                return parsedMapping;
            }

            return lunMapping;
        }
    }
}
