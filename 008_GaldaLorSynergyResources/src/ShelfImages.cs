/*
 * Maps disk shelf model names to bitmap images from a dedicated XAML dictionary. An unknown name
 * falls back to the generic shelf image. Names match exactly, including case.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace GaldaLor.Synergy.Resources
{
    public class ShelfImages : ResourceCollection
    {
        private static ResourceDictionary resources = CreateResourceDictionary("/CommonResources;component/ShelfImageResources.xaml");

        private static ResourceDictionary Resources
        {
            get { return resources; }
        }

        public static BitmapSource GetShelfImageByNameWithFallback(string shelfName)
        {
            // A null shelfName makes the dictionary lookup throw, so callers pass string.Empty.
            return GetImage(shelfName, Resources) as BitmapSource ?? GetImage("Generic", Resources) as BitmapSource;
        }
    }
}
