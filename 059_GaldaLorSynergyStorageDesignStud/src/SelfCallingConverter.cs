/*
 * A WPF binding converter, used as a markup extension, that calls a parameterless method named by
 * ConverterParameter on the bound value and returns its result. ProvideValue hands out one shared
 * instance. Convert checks the parameter, passes a null value through as null, then finds the
 * method by reflection on the value's runtime type and invokes it.
 */
using System;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    /// <summary>
    /// Create a WPF binding converter that calls a method of the converted object
    /// </summary>

    /// See also http://msdn.microsoft.com/en-us/library/system.windows.markup.markupextension.aspx/
    public class SelfCallingConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Created on the first ProvideValue call and reused for every later XAML use.
        /// </summary>
        private static SelfCallingConverter converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (converter == null)
            {
                converter = new SelfCallingConverter();
            }

            return converter;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string methodName = parameter as String;
            if (String.IsNullOrEmpty(methodName))
            {
                String message = "parameter";
                throw new ArgumentException("ConverterParameter must be supplied", message);
            }

            if (value == null)
            {
                return null;
            }

            MethodInfo method = GetMethodOrThrowException(value, methodName);
            return method.Invoke(value, new Object[] { });
        }

        private static MethodInfo GetMethodOrThrowException(object value, string methodName)
        {
            Type type = value.GetType();
            // Public and non-public instance methods both qualify; a method that expects arguments
            // fails at Invoke because none are passed.
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new MissingMethodException(type.Name, methodName);
            }
            return method;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings work, since converting back always throws.
            throw new NotImplementedException();
        }
    }
}
