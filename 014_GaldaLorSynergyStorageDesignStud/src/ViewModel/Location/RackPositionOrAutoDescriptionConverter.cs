/*
 * A WPF converter between a rack position and its text, where 0 means automatic placement. Convert
 * unboxes the value as an int, so the bound value must be an int.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location {
    
    public class RackPositionOrAutoDescriptionConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            var position = (int)value;
            return position == 0 ? "auto" : position.ToString();
        }

        /// <summary>
        /// Only whole numbers from 1 to 42 survive; everything else becomes 0 (auto). For example,
        /// "7" gives 7, while "43", "0" and "abc" all give 0.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            int position;
            if (Int32.TryParse(value as string, out position)) 
            {
                if (position > 0 && position < 43) 
                {
                    return position;
                } 
                return 0;
            }
            return 0;
         }
    }
}
