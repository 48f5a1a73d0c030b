namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using GaldaLor.Synergy.Model.Building;
    using static GaldaLor.Synergy.Data.DM;

    /// <summary>
    /// Class that convert shelf row information into to visibility for encrypted drive icon.
    /// </summary>
    public class EncryptedDriveIconVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert method for the converter, 
        /// as long as there is encrypted drive on shelf, the visibility shall be visible.
        /// </summary>
        /// <param name="value">ShelfConfigProxy</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Visibility</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the Visibility name as a string rather than a Visibility value; anything
            // other than a ShelfConfigProxy, null included, gives "Hidden".
            if(value == null || !(value is ShelfConfigProxy))
            {
                return "Hidden";
            }

            System.Collections.Generic.IEnumerable<System.Tuple<DriveRow, int>> driveRows = (value as ShelfConfigProxy).DriveRow;
            string conversionValue = "Hidden";

            foreach (var item in driveRows)
            {
                // Only the exact lowercase text "yes" counts as encrypted.
                if (!item.Item1.IsIsEncryptedNull() && item.Item1.IsEncrypted == "yes")
                {
                    conversionValue = "Visible";
                    // One encrypted drive row is enough, so the scan stops at the first match.
                    break;
                }
            }

            return conversionValue;
        }

        /// <summary>
        /// Not implemented converter.
        /// </summary>
        /// <param name="value">Not used</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Not used</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
