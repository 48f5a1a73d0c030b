/*
 * A one-way WPF converter that turns a rack member into an image for display. Shelves are looked
 * up by shelf model name, controllers by their platform's rack units and lookup identifiers, and
 * switches by model name. An unknown model name becomes an empty string, and the lookup's fallback
 * handles it. Any other rack member shows its type name, and any other value shows its ToString.
 * The converter parameter is ignored, and ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{  
    public class RackMemberImageConverter : IValueConverter
    {
        public object Convert(object memberValue, Type targetType, object prependPosition, CultureInfo culture)
        {
            var rackMember = memberValue as IHaveRackPosition;

            if (rackMember is Shelf)
            {
                return ShelfImages.GetShelfImageByNameWithFallback(((Shelf)rackMember).ShelfModelIfKnown?.ShelfName ?? string.Empty);
            }

            if (rackMember is Controller)
            {
                // A controller whose platform is not yet bound has no model row and gets an empty
                // string instead of an image.
                var controllerModel = ((Controller)rackMember).StorageSystem.BoundPlatformIfKnown?.PlatformModelRow;
                if(controllerModel != null)
                    return PlatformImages.GetPlatformImageByNameWithFallback(controllerModel.RackUnits, controllerModel.GetIdentifiersForImageLookups());
                return string.Empty;
            }

            if( rackMember is Switch ) 
            {
                return SwitchImages.GetSwitchImageByNameWithFallback(((Switch)rackMember).SwitchModel?.SDS_ModelName ?? string.Empty);
            }

            // This is reached for IHaveRackPosition types other than Shelf, Controller and Switch.
            if (rackMember != null)
                return rackMember.GetType().ToString();

            return memberValue == null ? null : memberValue.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
