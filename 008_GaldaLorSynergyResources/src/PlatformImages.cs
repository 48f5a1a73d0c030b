/*
 * Maps storage platforms to bitmap images from a dedicated XAML dictionary. A platform is looked up
 * by each of its identifiers in turn (model, platform, family: most specific first); when none has
 * an image, a generic chassis of the same height in rack units stands in, and last the generic
 * image. An unknown key gives null, as in the other resource collections.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace GaldaLor.Synergy.Resources
{
    public class PlatformImages : ResourceCollection
    {
        private static ResourceDictionary resources = CreateResourceDictionary("/CommonResources;component/PlatformImageResources.xaml");

        private static ResourceDictionary Resources
        {
            get { return resources; }
        }

        private static BitmapSource GetPlatformImageByName(string name)
        {
            return GetImage(name, Resources) as BitmapSource;
        }

        public static BitmapSource GetPlatformImageByNameWithFallback(int rackUnits, string[] identifiers)
        {
            foreach (var identifier in identifiers)
            {
                var image = GetPlatformImageByName(identifier);
                if (image != null)
                {
                    return image;
                }
            }

            // For example, a 3U platform with no image of its own shows "Generic3U".
            return GetPlatformImageByName("Generic" + rackUnits + "U") ?? GetPlatformImageByName("Generic");
        }
    }
}
