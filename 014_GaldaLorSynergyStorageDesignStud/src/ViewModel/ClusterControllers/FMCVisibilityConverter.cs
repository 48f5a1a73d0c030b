/*
 * Maps a bound platform row to Visible when its platform model is fabric MetroCluster, and to
 * Hidden otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class FMCVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var boundPlatformRow = value as BoundPlatformOSRow;
            if (boundPlatformRow != null)
            {
                // The match is an exact, case-sensitive "yes". Hidden still reserves layout space.
                return boundPlatformRow.PlatformModelRow.IsFabricMetroCluster.Equals("yes") ? Visibility.Visible : Visibility.Hidden;
            }
            // A null value, or a value of any other type, also gives Hidden.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only.
            throw new NotSupportedException();
        }
    }
}
