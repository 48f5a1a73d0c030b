/*
 * One-way converter that exposes the rule list of an ExportPolicyDefault placeholder for binding.
 * Any other value, including null, converts to null instead of throwing, and converting back is
 * not supported.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    // null parameter might occur when combo box is being initialized.
    public class ExportPolicyDefaultConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Because of the as-cast, a real ExportPolicy also converts to null here.
            var policy = value as ExportPolicyDefault;
            if (policy == null)
            {
                return null;
            }

            return policy.ExportPolicyRules;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
