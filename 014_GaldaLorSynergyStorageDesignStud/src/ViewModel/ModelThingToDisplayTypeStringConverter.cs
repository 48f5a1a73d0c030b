using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// A converter that takes in a model thing and returns its model name.
    /// </summary>
    public class ModelThingToDisplayTypeStringConverter : IValueConverter
    {
        /// <summary>
        /// Convert a model thing to its model name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The model name</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return GetTypeDisplayString(value);
        }

        /// <summary>
        /// Get the type display string
        /// </summary>
        /// <param name="o">The model thing</param>
        /// <returns>string representing the ModelThing (or null if o is null)</returns>
        public static string GetTypeDisplayString(object o)
        {
            // A null value gives a null string, so bindings show nothing instead of throwing.
            if (o == null)
            {
                return null;
            }

            // Returns the runtime type's short name, without its namespace, so a Site gives
            // "Site".
            return o.GetType().Name;
        }

        /// <summary>
        /// Convert back is not implemented.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
