/*
 * Turns a Switch into a sorted view of the ports on its slot-0 card, for WPF binding. Null,
 * non-Switch input and a switch with no cards all yield null. The ports collection gets a derived
 * index on whether each port has a card. Its default view is then sorted on PortIdentifier,
 * highest first. The empty PropertyChanged members sit beside the AutoNotifyPropertyChanged
 * aspect, and converting back is not supported.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [Obsolete]
    [AutoNotifyPropertyChanged]
    public class SwitchPortCollectionConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter,
                                       System.Globalization.CultureInfo culture)
        {
            var switchValue = value as Switch;

            if (switchValue == null)
            {
                return null;
            }

            if (switchValue.Cards.Count > 0)
            {
                // Exactly one card must have slot 0, since Single throws when none or several do.
                var PortsCollection = switchValue.Cards.Where(c => c.Slot == 0).Single().Ports as ReadOnlyNotifiableCollection<PhysicalPortBase>;
                PortsCollection.DeriveIndex(p => p.Card != null, this);

                var cvs = CollectionViewSource.GetDefaultView(PortsCollection);
                // GetDefaultView hands back the view shared by every default binding to this
                // collection, so the sort applies to all of them.
                cvs.SortDescriptions.Add(new SortDescription("PortIdentifier", ListSortDirection.Descending));

                return cvs;
            }
            else
                return null;

        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
                                           System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) { }
    }
}
