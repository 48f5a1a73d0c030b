/*
 * Turns a Stack into a view of ShelfModuleDetails rows, one per module and port pair, each given
 * the name of a channel property. Convert decides which pairs exist from the storage system's
 * HasTwoControllers flag, CreateShelfModuleDetails builds each row, and GetChannelPropertyName
 * maps the pair to its property name.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ShelfModuleNavigationConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var myStack = value as Stack;
            // Anything that is not a Stack, null included, is passed through unchanged.
            if (myStack == null)
                return value;

            var storageSystem = myStack.StorageSystem;

            var view = new CollectionViewSource();
            var shelfModuleDetails = new Collection<ShelfModuleDetails>();
            // Rows keep this order: with two controllers A-In, A-Out, B-In, B-Out; with one
            // controller only A-In and B-Out, so those two are always present.
            shelfModuleDetails.Add(CreateShelfModuleDetails("A", "In", myStack));

            if (storageSystem.HasTwoControllers)
            {
                shelfModuleDetails.Add(CreateShelfModuleDetails("A", "Out", myStack));
                shelfModuleDetails.Add(CreateShelfModuleDetails("B", "In", myStack));
            }

            shelfModuleDetails.Add(CreateShelfModuleDetails("B", "Out", myStack));

            view.Source = shelfModuleDetails;
            return view.View;
        }

        private ShelfModuleDetails CreateShelfModuleDetails(string module, string portType, Stack stack)
        {
            // Module and PortType are set by the initializer after the constructor has received
            // the stack and the property name.
            return new ShelfModuleDetails(stack, GetChannelPropertyName(module, portType)) { Module = module, PortType = portType };
        }

        private string GetChannelPropertyName(string module, string portType)
        {
            // Comparison is exact and case-sensitive; any pair outside the four returns null,
            // though Convert only passes the four literal pairs.
            if (module.Equals("A") && portType.Equals("In"))
            {
                return "ChannelAIn";
            }
            if (module.Equals("A") && portType.Equals("Out"))
            {
                return "ChannelAOut";
            }
            if (module.Equals("B") && portType.Equals("In"))
            {
                return "ChannelBIn";
            }
            if (module.Equals("B") && portType.Equals("Out"))
            {
                return "ChannelBOut";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion


    }
    
}
