/*
 * Shows or hides a control depending on whether the bound storage system belongs to the family
 * named in the converter parameter. It returns the strings Visible or Hidden and works one way
 * only.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class StorageSystemToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return BooleanToVisibility(TypesMatch(value as StorageSystem, parameter as string));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        private static string BooleanToVisibility(bool b)
        {
            // Hidden keeps the control's layout space, unlike Collapsed.
            return b ? "Visible" : "Hidden";
        }

        /// <summary>
        /// FAS matches any platform that is not IsESeries, and ESeries matches those that are.
        /// Every other parameter, a null system or an empty parameter gives false.
        /// </summary>
        public static bool TypesMatch(StorageSystem system, string systemType)
        {
            if(system != null && !string.IsNullOrEmpty(systemType))
            {
                var platformModelRow = system.BoundPlatformIfKnown.PlatformModelRow;
                switch(systemType)
                {
                    case "FAS":
                        return !platformModelRow.IsESeries();
                    case "ESeries":
                        return platformModelRow.IsESeries();
                    case "FlashRay":
                        return false;
                    default:
                        return false;
                }
            }
            return false;
        }
    }
}
