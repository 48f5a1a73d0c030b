using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    //converter to take in Switch object and create a combined collection of the Ports from the cards collection
    //as well as the other cards' collection
     [AutoNotifyPropertyChanged]
    public class CardsCollectionConverter : IValueConverter
    {
        /// <summary>
        /// function to convert Switch to a collection of Cards(card port0 does not have a card) and the port0 card
        /// </summary>
        /// <param name="value">Switch object</param>
        /// <param name="targetType">type of target object</param>
        /// <param name="parameter">passback parameters if any</param>
        /// <param name="culture">target locale</param>
        /// <returns>null or the collection combining the main card and other cards</returns>
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //declare the composite collection
            var collection = new CompositeCollection();

            // Any input other than a Switch, including null, yields no view at all.
            Switch sw = value as Switch;
            if (sw == null)
            {
                return null;
            }
            // A switch with no cards still gets a view, but over an empty composite.
            if (sw.Cards.Count > 0)
            {
                //get the ports of the card in slot 0
                ReadOnlyNotifiableCollection<PhysicalPortBase> port0CardPorts = sw.Cards.Where(c => c.Slot == 0).Single().Ports as ReadOnlyNotifiableCollection<PhysicalPortBase>;
                
                //add the derived coll of the ports owned by a Card
                port0CardPorts.DeriveIndex(v => v.Card != null, this);

                //declare the view of port0's card ports, sorted by port identifier
                ICollectionView collView = CollectionViewSource.GetDefaultView(port0CardPorts);
                // Port identifiers sort descending here; the controller converter sorts by name
                // ascending instead.
                collView.SortDescriptions.Add(new SortDescription("PortIdentifier", ListSortDirection.Descending));

                // The slot 0 ports come first in the composite, so they appear above the remaining
                // cards.
                collection.Add(new CollectionContainer { Collection = collView });

                //declare the listcollviewsource for the rest of the cards
                collView = CollectionViewSource.GetDefaultView(sw.Cards.DeriveIndex(v => v.Slot > 0, this));

                // Cards in slot 0 are left out here because their ports were already added above.
                collection.Add(new CollectionContainer { Collection = collView });

            }

            //return a ListCollectionView for the Card collection
            var collectionViewSource = new CollectionViewSource { Source = collection };
            // The composite is wrapped in a fresh CollectionViewSource on every conversion, so
            // each binding update builds a new view.
            return collectionViewSource.View;
        }
        
        #region ConvertBack Members

        /// <summary>
        /// convert back for the port collection
        /// </summary>
        /// <param name="value">supposed to be the Collection of physical ports</param>
        /// <param name="targetType">type of target object</param>
        /// <param name="parameter">passback parameters if any</param>
        /// <param name="culture">target locale</param>
        /// <returns>never returns; converting back is not supported</returns>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
