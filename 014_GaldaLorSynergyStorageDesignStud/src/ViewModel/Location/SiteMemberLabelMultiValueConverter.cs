/*
 * Produces a site member label by passing the first multi-binding value that implements
 * IBelongToSite, together with the converter parameter, to SiteMemberLabelConverter.Convert. Null
 * entries never match, so values may contain nulls or unrelated objects; when none match, the
 * label is an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
    public class SiteMemberLabelMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var model = values.Where(v => v is IBelongToSite).FirstOrDefault();
            if (model != null)
            {
                return SiteMemberLabelConverter.Convert(model, parameter);
            }
            else
            {
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
