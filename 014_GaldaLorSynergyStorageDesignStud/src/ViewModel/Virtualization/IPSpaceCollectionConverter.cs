/*
 * Turns a Controller into a binding source that lists its IP spaces plus one extra item built by
 * GetExtraObject; any other value gives null. The base class appends an IPSpaceZeroRepresentative
 * for the controller, while the derived class overrides the hook to supply null instead.
 * Conversion works one way only, because ConvertBack throws.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class IPSpaceCollectionConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var controller = value as Controller;
            if (controller == null) return null;

            return new AppendedCollection<object>(controller.IPSpaces, GetExtraObject(controller));
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// This is the override point for the appended item; it receives the same controller that
        /// was passed to Convert.
        /// </summary>
        protected virtual object GetExtraObject(Controller controller)
        {
            return new IPSpaceZeroRepresentative(controller);
        }
    }

    public class IPSpaceCollectionConverterWithActualNull : IPSpaceCollectionConverter
    {
        protected override object GetExtraObject(Controller controller)
        {
            return null;
        }
    }
}
