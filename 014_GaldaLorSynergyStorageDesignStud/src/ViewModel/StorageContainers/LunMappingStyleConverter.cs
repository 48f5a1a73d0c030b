/*
 * Exported WPF value converter that checks a radio button when the bound Lun mapping style matches
 * the style named by the converter parameter. When the button becomes checked, it writes that
 * parameter back.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using GaldaLor.Synergy.Model.Things;

    [Export(typeof(System.Windows.Data.IValueConverter))]
    public class LunMappingStyleConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Lun.LunMappingStyle style = (Lun.LunMappingStyle)value;
            // The parameter text is parsed as an enum member name, e.g. "SNAPDRIVE_FOR_WINDOWS". A
            // name that isn't a member makes Enum.Parse throw.
            if (style == (Lun.LunMappingStyle)Enum.Parse(typeof(Lun.LunMappingStyle), parameter.ToString()))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? parameter : System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
