/*
 * Lets a binding show the result of a parameterless public method on the bound object, with the
 * method named by the converter parameter. A leading "!" is stripped and the result negated, so
 * "!IsEmpty" yields true when IsEmpty returns false; such a method must return bool. A null value
 * or parameter yields null.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using System.Windows;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Reflection;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class AdditionalFunctionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String methodName = parameter as String;
            if (parameter != null && value != null)
            {
                Type targetType1 = value.GetType();
                bool revert = false;
                if (methodName.StartsWith("!"))
                {
                    revert = true;
                    methodName = methodName.Substring(1);
                }

                // The lookup uses the value's runtime type, and the method must take no arguments
                // because it is invoked with an empty argument array.
                MethodInfo mInfo = targetType1.GetMethod(methodName);
                object result = mInfo.Invoke(value, new object[] { });

                return revert ? !((bool)result) : result;
            }
            return null;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
