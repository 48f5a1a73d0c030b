/*
 * The product icon shown on dialog windows. It lives in the common icon dictionary under the key
 * GaldaLorIcon.
 */
using System.Windows;
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    public class Icons : ResourceCollection
    {
        private static ResourceDictionary resources = CreateResourceDictionary("/CommonResources;component/CommonIconResources.xaml");

        private static ResourceDictionary Resources
        {
            get { return resources; }
        }

        public static ImageSource GaldaLorIcon
        {
            get { return GetImage("GaldaLorIcon", Resources); }
        }
    }
}
