/*
 * Builds the top level of the VServer navigation tree from multi-binding values. The first VServer
 * collection found is wrapped in a CollectionContainer so its items appear in the composite. One
 * VServerUnassigned node is then added for the first Cluster among the values. The composite is
 * wrapped in a CollectionViewSource and its view is returned; ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationMultiValueConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection completeNavigationTree = new CompositeCollection();
            var volumes = values.Where(v => v is ReadOnlyNotifiableCollection<VServer>).FirstOrDefault();
            if (volumes != null)
            {
                completeNavigationTree.Add(new CollectionContainer { Collection = volumes as ReadOnlyNotifiableCollection<VServer> });
            }
            Cluster controller = values.OfType<Cluster>().FirstOrDefault();
            // This node is added last, so the unassigned node follows the VServers in the tree.
            completeNavigationTree.Add((new VServerUnassigned(controller)));


            var rslt = new CollectionViewSource { Source = completeNavigationTree };
            
            return rslt.View;

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }


}
