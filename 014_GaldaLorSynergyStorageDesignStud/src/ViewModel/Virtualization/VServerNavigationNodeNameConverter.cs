/*
 * Produces the display name of a navigation node from multi-binding values, using the one value
 * that is a BelongsToModel. A Volume is shown as the last segment of its junction path, followed
 * by its name in parentheses. Anything else is treated as a Qtree and shown as its name in
 * parentheses.
 */
using System;
using System.Windows.Data;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Globalization;
using GaldaLor.Synergy.Model.Things;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationNodeNameConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Single throws if no value is a BelongsToModel or if more than one is.
            var thing = values.Single(t => t is BelongsToModel);
            if (thing is Volume)
            {
                var volume = thing as Volume;
                return string.Format("{0} ({1})", GetLocalPath(volume.JunctionPath), volume.Name);
            }

            var qtree = thing as Qtree;
            return string.Format("({0})", qtree.Name);
        }

        public static string GetLocalPath(string junctionPath)
        {
            if (string.IsNullOrEmpty(junctionPath) || "/".Equals(junctionPath))
            {
                return junctionPath;
            }

            // For example, "/vol/data/" trims to "vol/data" and yields "data", and " /a " gives
            // "a". Null, empty and "/" were already returned unchanged above.
            var path = junctionPath.Trim(new char[] { '/', ' ' });
            if (path.Contains('/') && path.Length > 1)
            {
                return path.Substring(path.LastIndexOf('/') + 1);
            }

            return path;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
