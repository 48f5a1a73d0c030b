/*
 * WPF converter that turns a platform model row into the suffix left after its platform name, and
 * returns "Standalone" when the name is no longer than the platform name.
 */
namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System;
    using System.Windows.Data;
    using static GaldaLor.Synergy.Data.DM;

    public class PlatformModelToSuffixConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var model = value as PlatformModelRow;
            if (model.Name.Length <= model.PlatformName.Length)
            {
                return "Standalone";
            }

            // The first PlatformName.Length characters are cut without being compared, then spaces
            // and hyphens are trimmed from both ends, so "X100-A" on "X100" gives "A".
            return model.Name.Substring(model.PlatformName.Length).Trim(new char[] { ' ', '-' });
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
