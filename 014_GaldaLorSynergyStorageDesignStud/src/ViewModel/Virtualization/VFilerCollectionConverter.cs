/*
 * Turns a bound Controller into a list of its virtual filers plus one extra item, a
 * VFilerZeroRepresentative by default, so a list control can offer one entry besides the real
 * vFilers. Conversion runs one way only.
 */
using System;
using System.Windows.Data;
using System.Text;

using SynStorage = GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VFilerCollectionConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SynStorage.Controller cont = value as SynStorage.Controller;
            // Any value that is not a Controller, null included, yields null instead of a list.
            if (cont == null)
                return null;
            return new AppendedCollection<object>(cont.VirtualFilers, GetExtraObject(cont));
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Subclasses override this to supply a different extra item.
        /// </summary>
        protected virtual object GetExtraObject(SynStorage.Controller controller)
        {
            return new VFilerZeroRepresentative(controller);
        }

    }
}
