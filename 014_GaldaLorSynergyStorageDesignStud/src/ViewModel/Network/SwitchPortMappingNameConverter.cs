using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    /// Formats a combobox edit box value to contain a description of the mapped cable end
    /// which has a key role currently but will become less important once removed from view.
    /// </summary>
    [Obsolete("Great idea, but not quite where we're heading.")]
    public class SwitchPortMappingNameConverter : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Fewer than two bound values yields empty text instead of an index failure.
            if (values == null || values.Length < 2)
                return String.Empty;

            // Unresolved bindings pass DependencyProperty.UnsetValue, whose string form contains
            // "UnsetValue"; this skips them instead of treating them as a cable.
            if (values[0] != null && values[0].ToString().Contains("UnsetValue") == false)
            {
                // A non-null value that is not a Cable makes this null and the next line throws.
                var cable = values[0] as Cable;
                String controller = String.Empty;

                // This element could either belong to a host or storage system.
                if (cable.Head.Card.Controller is Controller)
                    controller = (cable.Head.Card.Controller as Controller).Name;

                else
                    controller = (cable.Head.Card.Controller as Host).Name;
                
                // Example: "e0a (<-- node1:0c)" for item text e0a and cable head 0c on node1.
                return String.Format("{0} (<-- {1}:{2})", (values[1] != null ? values[1].ToString() : String.Empty), controller, cable.Head.Name);
            }

            return String.Format("{0}{1}",
                (values[1] != null ? values[1].ToString() : String.Empty),
                String.Empty);
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
