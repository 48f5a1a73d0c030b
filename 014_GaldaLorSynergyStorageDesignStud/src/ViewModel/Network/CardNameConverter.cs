/*
 * Three WPF converters for network views. CardNameConverter picks display text from two bound
 * values. CardsCollectionConverter turns a switch into a single view that lists its slot-0 onboard
 * ports followed by its add-in cards. ControllerPortNavigationConverter turns a controller into a
 * name-sorted view of its ports, filtered for navigation. None of them supports converting back.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics;
using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class CardNameConverter : IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if ( values == null || ( values.Length < 2 ) )
            {
                return string.Empty;
            }
            // first value is name and second is number of ports
            if ( values[1] != null && !values[1].ToString().Contains( "UnsetValue" ) )
            {
                return string.Format( "{0}{1}", values[1].ToString(), string.Empty );
            }
            // Formatting with an empty second argument just yields the first value's text, or an
            // empty string when that value is null.
            return string.Format( "{0}{1}", ( values[0] != null ? values[0].ToString() : string.Empty ), string.Empty );
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
    [AutoNotifyPropertyChanged]
    public class CardsCollectionConverter : IValueConverter
    {
        object IValueConverter.Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            CompositeCollection collection = new CompositeCollection();
            GaldaLor.Synergy.Model.Things.Switch switchController = value as GaldaLor.Synergy.Model.Things.Switch;
            if ( switchController == null )
            {
                return null;
            }

            // A switch with no cards gives an empty view. Otherwise Single requires exactly one
            // card in slot 0 and throws if there is none or more than one.
            if ( switchController.Cards.Count > 0 )
            {
                var onboard = switchController.Cards.Where( c => c.Slot == 0 ).Single();
                var onboardPorts = ( onboard.Ports as ReadOnlyNotifiableCollection<PhysicalPortBase> );
                onboardPorts.DeriveIndex( v => ( v.Card != null ), this );
                var onboardView = CollectionViewSource.GetDefaultView( onboardPorts );
                // Onboard ports are ordered by PortIdentifier, highest first. GetDefaultView
                // returns the view shared by that collection, so this sort also applies wherever
                // else that default view is used.
                onboardView.SortDescriptions.Add( new SortDescription( "PortIdentifier", ListSortDirection.Descending ) );

                collection.Add( new CollectionContainer() { Collection = onboardView } );

                // Cards in slots above zero follow the onboard ports as a second container, so the
                // slot-0 card itself is not listed among them.
                var cardsView = CollectionViewSource.GetDefaultView( switchController.Cards.DeriveIndex( v => ( v.Slot > 0 ), this ) );

                collection.Add( new CollectionContainer() { Collection = cardsView } );
            }

            // Wrapping the composite collection in a CollectionViewSource lets this converter
            // return a view, as the other converters here do.
            CollectionViewSource cvs = new CollectionViewSource() { Source = collection };
            return cvs.View;
        }

        object IValueConverter.ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

    }

    public class ControllerPortNavigationConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            Controller controller = value as Controller;
            if ( controller == null )
            {
                return null;
            }
            IndexOf<IPort> index = controller.Ports.DeriveIndex( ShowPort, this );
            var view = CollectionViewSource.GetDefaultView( index );
            view.SortDescriptions.Add( new SortDescription( "Name", ListSortDirection.Ascending ) );

            return view;
        }

        /// <summary>
        /// A port is shown when it has a controller and is either not derivable or has no derived
        /// ports that are themselves derivable. A derivable port whose DerivedPorts hold only other
        /// kinds of port is still shown.
        /// </summary>
        private static bool ShowPort( IPort port )
        {
            return ( ( port.Controller != null ) && ( !( port is IDerivableNetworkPort ) ||
                ( ( ( (IDerivableNetworkPort)port ).DerivedPorts.OfType<IDerivableNetworkPort>().Count() == 0 ) ) ) );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
