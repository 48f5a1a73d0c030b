/*
 * Turns a bound Controller or VServer into the list of items offered for portset access. A
 * controller yields every controller of its storage system, a VServer yields only itself, and any
 * other value, null included, yields an empty collection.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using GaldaLor.Synergy.Model.Things;
    using System.Globalization;

    public class PortsetAccessControllerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var compositeCollection = new CompositeCollection();

            if(value is Controller)
            {
                foreach(Controller controller in ((Controller)value).StorageSystem.Controllers)
                {
                    compositeCollection.Add(controller);
                }
            }
            else if(value is VServer)
            {
                compositeCollection.Add(value);
            }

            return compositeCollection;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; a two-way binding would reach this throw.
            throw new NotImplementedException();
        }
    }
}
