/*
 * Chooses the brush for a port's address in a multi-binding: light gray while the address still
 * equals the port's default address, and black once it differs. It returns null when the first
 * bound value is not a PortBase.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
   public class PortDefaultAddressColorConverter : IMultiValueConverter
   {
      #region IMultiValueConverter Members

      public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
      {
         if (values[0] is PortBase)
         {
            var pb = values[0]  as PortBase;

            if (pb.Address == pb.DefaultAddress)
            {
               return new SolidColorBrush(GaldaLorColors.LightGray);
            }

            return new SolidColorBrush(Colors.Black);
         }

         return null;
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
         // Only one-way bindings are supported.
         throw new NotSupportedException();
      }

      #endregion
   }
}
