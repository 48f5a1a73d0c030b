/*
 * Lazily created singleton that wraps one ResourceManager for the plugin's resource set in this
 * assembly. The static GetString overloads look up a key either in the current UI culture or in a
 * given culture.
 */
using System.Globalization;
using System.Resources;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization
{
    public sealed class ResourceLoader
    {
        private static ResourceLoader loader = null;
        private static object internal_lock = new object ();

        private ResourceManager resourceManager;

        private ResourceLoader ()
        {
            // The base name must match the full name of the embedded resources, or lookups throw
            // MissingManifestResourceException.
            resourceManager = new ResourceManager ( "GaldaLor.Synergy.EfficiencyPlugin.Logic.Properties.Resources", GetType ().Assembly );
        }

        private ResourceManager Resources
        {
            get
            {
                return resourceManager;
            }
        }

        public static string GetString ( string name )
        {
            ResourceLoader resourceLoader = GetLoader ();
            string value = null;
            if ( resourceLoader != null )
            {
                // A null culture makes ResourceManager use the current UI culture; a missing key
                // returns null.
                value = resourceLoader.Resources.GetString ( name, null );
            }

            return value;
        }

        public static string GetString ( CultureInfo culture, string name )
        {
            ResourceLoader resourceLoader = GetLoader ();
            string value = null;
            if ( resourceLoader != null )
            {
                value = resourceLoader.Resources.GetString ( name, culture );
            }

            return value;
        }

        private static ResourceLoader GetLoader ()
        {
            // Double-checked locking: the outer test skips the lock once the loader exists, and
            // the inner test stops two threads that both saw null from building two instances.
            // This method always returns an instance, so the null checks in GetString always pass.
            if ( loader == null )
            {
                lock ( internal_lock )
                {
                    if ( loader == null )
                    {
                        loader = new ResourceLoader ();
                    }
                }
            }

            return loader;
        }
    }
}
