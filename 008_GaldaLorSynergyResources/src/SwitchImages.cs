/*
 * Maps switch model names to bitmap images. The static constructor loads them eagerly from a
 * dedicated XAML dictionary into a plain name-to-bitmap table. A lookup by name returns null for
 * an unknown name, and the fallback variant substitutes the image stored under CN1610. Names match
 * exactly, because the table uses the default case-sensitive string comparer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GaldaLor.Synergy.Resources
{
    public class SwitchImages : ResourceCollection
    {
        /// <summary>
        /// Filled once in the static constructor and only read afterwards. An entry can hold null
        /// when its key is missing from the XAML or is not a BitmapSource.
        /// </summary>
        private static Dictionary<string, BitmapSource> images;
        private static ResourceDictionary resources;
        private static ResourceDictionary Resources
        {
            get { return resources; }
        }

        static SwitchImages()
        {
            resources = CreateResourceDictionary("/CommonResources;component/SwitchImageResources.xaml");
            images = new Dictionary<string, BitmapSource>();

            // Each name serves as both the XAML key and the table key. A missing resource stores
            // null here instead of failing.
            Add("6500N", GetImage("6500N", Resources));
            Add("200E", GetImage("200E", Resources));
            Add("300", GetImage("300", Resources));
            Add("3250", GetImage("3250", Resources));
            Add("3850", GetImage("3850", Resources));
            Add("48000", GetImage("48000", Resources));
            Add("4920", GetImage("4920", Resources));
            Add("5000", GetImage("5000", Resources));
            Add("5100", GetImage("5100", Resources));
            Add("5300", GetImage("5300", Resources));
            Add("7500", GetImage("7500", Resources));
            Add("5010", GetImage("5010", Resources));
            Add("5020", GetImage("5020", Resources));
            Add("5596", GetImage("5596", Resources));
            Add("9124", GetImage("9124", Resources));
            Add("9134", GetImage("9134", Resources));
            Add("9216A", GetImage("9216A", Resources));
            Add("9216i", GetImage("9216i", Resources));
            Add("9222i", GetImage("9222i", Resources));
            Add("9506", GetImage("9506", Resources));
            Add("9509", GetImage("9509", Resources));
            Add("9513", GetImage("9513", Resources));
            Add("CN1601", GetImage("CN1601", Resources));
            Add("CN1610", GetImage("CN1610", Resources));
            Add("5600", GetImage("5600", Resources));
        }

        private static void Add(string switchName, ImageSource image)
        {
            // Indexer assignment means a repeated name overwrites the earlier entry instead of
            // throwing.
            images[switchName] = image as BitmapSource;
        }

        public static BitmapSource GetDefaultSwitchImage()
        {
            // CN1610 is always added above, so this lookup never throws, but it returns null if
            // that resource was missing.
            return images["CN1610"];
        }

        public static BitmapSource GetSwitchImageByName(string switchName)
        {
            // A null switchName makes ContainsKey throw ArgumentNullException.
            if (images.ContainsKey(switchName))
            {
                return images[switchName];
            }

            return null;
        }

        public static BitmapSource GetSwitchImageByNameWithFallback(string switchName)
        {
            // A name whose stored image is null also falls back, because ?? treats it like an
            // unknown name. For example, "9506" with no XAML entry yields the CN1610 image.
            return GetSwitchImageByName(switchName) ?? GetDefaultSwitchImage();
        }
    }
}
