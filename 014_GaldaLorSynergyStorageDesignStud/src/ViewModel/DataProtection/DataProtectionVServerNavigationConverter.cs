using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using Telerik.Windows.Controls.Legacy;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    /// <summary>
    /// Builds the vserver list for the protection setup. The bound values arrive in order, and the
    /// relation string must come after the vserver collection to produce a list.
    /// </summary>
    public class DataProtectionVServerNavigationConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
        /// </returns>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public Object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //Treat the CompositeCollection as the source and construct a list from the items in the list if they match
            var collection = new CompositeCollection();

            ReadOnlyNotifiableCollection<VServer> vServers = null;
            string relation;

            // One pass over the values: a collection is stored, a string selects the relation, and
            // each string after the collection adds a filtered list.
            foreach (object o in values)
            {
                // Reset for each value, so only a string seen on this pass can add a list. The
                // collection alone adds nothing.
                relation = null;

                if (o is ReadOnlyNotifiableCollection<VServer>)
                    vServers = o as ReadOnlyNotifiableCollection<VServer>;
                else if (o is string)
                {
                    relation = (string)o;
                    // A string clears the list first, so only the latest relation's list is shown.
                    collection.Clear();
                }

                if (vServers != null && !string.IsNullOrEmpty(relation))
                {
                    //EnumerableExtensions.WhereWhen condition is not applicable.Since v3.6 DP Relationsship allowed between both Infinte volumes and Flex.
                    var snapVaultSpecificNav = "SnapVault".Equals(relation) ? vServers.Where(vserver => !vserver.Volumes.Any(v => v is InfiniteVolume)) : vServers;
                    collection.Add(new CollectionContainer() { Collection = snapVaultSpecificNav });
                }
            }

            // Wrapping the composite in a view gives the binding target a collection view it can
            // track.
            var view = new CollectionViewSource { Source = collection };
            return view.View;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        /// <param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Shows a missing relationship type as "DP" and maps an empty or null edit back to "DP".
    /// </summary>
    public class RelationshipTypeConverter : IValueConverter
    {
        public Object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws InvalidCastException if the bound value is not a string.
            return Convert((string)value);
        }
        /// <summary>
        /// Only null becomes "DP". An empty string passes through unchanged, unlike ConvertBack.
        /// </summary>
        public string Convert(string val)
        {
            if (val == null)
            {
                return "DP";
            }
            else
            {
                return val;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (String.IsNullOrEmpty((string)value))
            {
                return "DP";
            }
            else
            {
                return value;
            }
        }
    }


}
