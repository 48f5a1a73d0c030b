/*
 * Provides the shared helpers every resource collection uses: it loads a XAML resource dictionary
 * from a relative component URI, then fetches images from it by key. A missing key, or an entry
 * that is not an ImageSource, gives null rather than an exception.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    public abstract class ResourceCollection
    {
        protected static ImageSource GetImage(string key, ResourceDictionary resources)
        {
            // The ResourceDictionary indexer returns null for an unknown key, and "as" turns an
            // entry of the wrong type into null.
            return resources[key] as ImageSource;
        }

        protected static ResourceDictionary CreateResourceDictionary(string resourceDictionaryUri)
        {
            return CreateResourceDictionary(new Uri(resourceDictionaryUri, UriKind.Relative));
        }

        protected static ResourceDictionary CreateResourceDictionary(Uri resourceDictionaryUri)
        {
            // Crufty hack for getting around this bug:
            // http://stackoverflow.com/questions/1007217/creating-a-resourcedictionary-from-within-a-library
            EnsureThatWpfIsLoadedAndFullyInitialized();

            return new ResourceDictionary { Source = resourceDictionaryUri };
        }

        private static void EnsureThatWpfIsLoadedAndFullyInitialized()
        {
            // The element is thrown away; only the side effect of constructing it matters.
            // Constructing a FrameworkElement needs an STA thread, so the first dictionary load
            // must happen on one.
            var _ = new FrameworkElement();
        }
    }
}
