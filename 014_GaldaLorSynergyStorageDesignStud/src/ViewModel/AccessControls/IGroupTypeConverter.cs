 using System;
 using System.Globalization;
 using System.Windows.Data;

 namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
 {
     public class IGroupTypeConverter : IValueConverter
     {
         /// <summary>
         ///     Returns whether the value matches the parameter.  value comes in as string.
         /// </summary>
         public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
         {
             // see if it matches the radio button
             var param = value as string;
             // A null value never matches, while a null parameter throws here.
             if (param == parameter.ToString())
             {
                 return true;
             }
             else
             {
                 return false;
             }
         }

         /// <summary>
         ///     Returns the parameter as the value when the button becomes checked; an unchecked one leaves it alone.
         /// </summary>
         public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
         {
             if (value is bool && (bool)value)
             {
                 return parameter;
             }
             return Binding.DoNothing;
         }

     }
 }
