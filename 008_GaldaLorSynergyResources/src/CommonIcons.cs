/*
 * Exposes the common interface icons as static image properties. Each property reads one key from
 * a single resource dictionary. That dictionary is loaded once, by a static field initializer,
 * before any property of the class first runs. Every read goes through the base GetImage, so a key
 * absent from the XAML gives null instead of throwing. The first access to the class also triggers
 * the WPF initialization in the base class.
 */
using System.Windows;
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    public class CommonIcons : ResourceCollection
    {
        /// <summary>
        /// This static initializer runs once per AppDomain, before the class is first used. If
        /// loading the XAML throws, the type initializer fails, and every later access to
        /// CommonIcons throws TypeInitializationException.
        /// </summary>
        private static ResourceDictionary resources = CreateResourceDictionary("/CommonResources;component/CommonIconResources.xaml");

        /// <summary>
        /// Getters reach the dictionary only through this property, and nothing in the class
        /// reassigns the field after it is initialized.
        /// </summary>
        private static ResourceDictionary Resources
        {
            get { return resources; }
        }


        /// <summary>
        /// The string passed to GetImage must match an x:Key in the XAML exactly, including case.
        /// The property name plays no part in the lookup, and each call does a fresh lookup with no
        /// caching.
        /// </summary>
        public static ImageSource CollapseIcon16x16
        {
            get { return GetImage("CollapseIcon16x16", Resources); }
        }

        public static ImageSource CollapseIcon32x32
        {
            get { return GetImage("CollapseIcon32x32", Resources); }
        }

        public static ImageSource CollapseAllIcon16x16
        {
            get { return GetImage("CollapseIcon16x16", Resources); }
        }

        public static ImageSource CollapseAllIcon32x32
        {
            get { return GetImage("CollapseIcon32x32", Resources); }
        }

        /// <summary>
        /// Each size is its own keyed entry, and no size is derived from another. Supporting a new
        /// size means adding both a XAML entry and a property.
        /// </summary>
        public static ImageSource DownloadIcon16x16
        {
            get { return GetImage("DownloadIcon16x16", Resources); }
        }

        public static ImageSource DownloadIcon24x24
        {
            get { return GetImage("DownloadIcon24x24", Resources); }
        }

        public static ImageSource DownloadIcon32x32
        {
            get { return GetImage("DownloadIcon32x32", Resources); }
        }

        public static ImageSource DownloadIcon48x48
        {
            get { return GetImage("DownloadIcon48x48", Resources); }
        }

        public static ImageSource DownloadIcon128x128
        {
            get { return GetImage("DownloadIcon128x128", Resources); }
        }

        public static ImageSource ExpandIcon16x16
        {
            get { return GetImage("ExpandIcon16x16", Resources); }
        }

        public static ImageSource ExpandIcon32x32
        {
            get { return GetImage("ExpandIcon32x32", Resources); }
        }

        public static ImageSource ExpandAllIcon16x16
        {
            get { return GetImage("ExpandIcon16x16", Resources); }
        }

        public static ImageSource ExpandAllIcon32x32
        {
            get { return GetImage("ExpandIcon32x32", Resources); }
        }

        /// <summary>
        /// The flag icons exist only in the 16x16 size.
        /// </summary>
        public static ImageSource RedFlagIcon16x16
        {
            get { return GetImage("RedFlagIcon16x16", Resources); }
        }

        public static ImageSource BlueFlagIcon16x16
        {
            get { return GetImage("BlueFlagIcon16x16", Resources); }
        }

        public static ImageSource GreenFlagIcon16x16
        {
            get { return GetImage("GreenFlagIcon16x16", Resources); }
        }

        public static ImageSource InfoIcon16x16
        {
            get { return GetImage("InfoIcon16x16", Resources); }
        }

        public static ImageSource MailIcon16x16
        {
            get { return GetImage("MailIcon16x16", Resources); }
        }

        public static ImageSource UploadIcon16x16
        {
            get { return GetImage("UploadIcon16x16", Resources); }
        }

        public static ImageSource UploadIcon24x24
        {
            get { return GetImage("UploadIcon24x24", Resources); }
        }

        public static ImageSource UploadIcon32x32
        {
            get { return GetImage("UploadIcon32x32", Resources); }
        }

        public static ImageSource UploadIcon48x48
        {
            get { return GetImage("UploadIcon48x48", Resources); }
        }

        public static ImageSource UploadIcon128x128
        {
            get { return GetImage("UploadIcon128x128", Resources); }
        }

        public static ImageSource InfoBlueIcon16x16
        {
            get { return GetImage("InfoBlueIcon16x16", Resources); }
        }

        public static ImageSource InfoGrayIcon16x16
        {
            get { return GetImage("InfoGrayIcon16x16", Resources); }
        }

        /// <summary>
        /// The status icons from here down are single-size entries, looked up the same way as the
        /// rest.
        /// </summary>
        public static ImageSource SuccessIcon16x16
        {
            get { return GetImage("SuccessIcon16x16", Resources); }
        }

        public static ImageSource WarningIcon16x16
        {
            get { return GetImage("WarningIcon16x16", Resources); }
        }

        public static ImageSource ErrorIcon16x16
        {
            get { return GetImage("ErrorIcon16x16", Resources); }
        }

        public static ImageSource ErrorOrangeIcon16x16
        {
            get { return GetImage("ErrorOrangeIcon16x16", Resources); }
        }

        public static ImageSource FatalErrorIcon16x16
        {
            get { return GetImage("FatalErrorIcon16x16", Resources); }
        }

        public static ImageSource StarIcon16x16
        {
            get { return GetImage("StarIcon16x16", Resources); }
        }

        /// <summary>
        /// Like every other getter, this returns null if the key is missing, so an Image bound to
        /// it shows nothing rather than raising an error.
        /// </summary>
        public static ImageSource LockIcon16x16
        {
            get { return GetImage("LockIcon16x16", Resources); }
        }
    }
}
