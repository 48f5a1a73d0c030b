using System;
using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
    /// <summary>
    /// Add site specific list items to the site navigation model.
    /// </summary>
    public class SiteNavigationConverter : IValueConverter
    {
        /// <summary>
        /// Convert method.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>The return value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty composite is returned for anything that is not a Site, so the tree node
            // shows no children instead of failing.
            CompositeCollection compositeCollection = new CompositeCollection();
            if (value is Site)
            {
                var site = value as Site;
                // A derived index over the model's IBelongToSite things that stays filtered to
                // members at this site. The converter is passed as the second argument.
                var members = site.Model.DeriveIndex<IBelongToSite>(m => m.IsAtSite(site), this);
                compositeCollection.Add(new CollectionContainer { Collection = members });
            }

            return compositeCollection;
        }

        /// <summary>
        /// Convert back method.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>The return value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. Bindings that use this converter must not write back.
            throw new NotImplementedException();
        }
    }
}
