/*
 * Wraps a binding's validation error collection in a ReflectsValidationErrors object, for use as a
 * one-way value converter.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public class ConvertsValidationErrorsToSeverityColorBrush : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws InvalidCastException for any non-null value that is not a
            // ReadOnlyObservableCollection of ValidationError, while null passes through as a null
            // collection.
            return new ReflectsValidationErrors { ValidationErrors = (ReadOnlyObservableCollection<ValidationError>)value };
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
