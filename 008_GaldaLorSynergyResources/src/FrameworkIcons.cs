/*
 * Exposes the framework's own icons (portfolio, reference, project, scenario, terminal and
 * send-to) as static image properties backed by one resource dictionary. A static field
 * initializer loads the dictionary when the class is first used, and each getter re-reads its key
 * on every call. A key not present in the XAML yields null, not an exception.
 */
using System.Windows;
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    public class FrameworkIcons : ResourceCollection
    {
        /// <summary>
        /// This dictionary comes from a different XAML file than CommonIcons, so the two classes
        /// share no entries. A failed load makes every later access throw
        /// TypeInitializationException.
        /// </summary>
        private static ResourceDictionary resources = CreateResourceDictionary("/CommonResources;component/FrameworkIconResources.xaml");

        private static ResourceDictionary Resources
        {
            get { return resources; }
        }


        /// <summary>
        /// Only the string literal decides the lookup, so renaming a property without changing its
        /// key keeps the same image.
        /// </summary>
        public static ImageSource MyPortfolio16x16
        {
            get { return GetImage("MyPortfolio16x16", Resources); }
        }

        public static ImageSource MyPortfolio32x32
        {
            get { return GetImage("MyPortfolio32x32", Resources); }
        }

        public static ImageSource MyPortfolio48x48
        {
            get { return GetImage("MyPortfolio48x48", Resources); }
        }

        public static ImageSource Reference16x16
        {
            get { return GetImage("Reference16x16", Resources); }
        }

        public static ImageSource Reference32x32
        {
            get { return GetImage("Reference32x32", Resources); }
        }

        public static ImageSource Reference48x48
        {
            get { return GetImage("Reference48x48", Resources); }
        }

        public static ImageSource AddProject32X32
        {
            get { return GetImage("AddProject32x32", Resources); }
        }

        public static ImageSource AddScenario32x32
        {
            get { return GetImage("AddScenario32x32", Resources); }
        }

        public static ImageSource EditProject32x32
        {
            get { return GetImage("EditProject32x32", Resources); }
        }

        public static ImageSource EditScenario32x32
        {
            get { return GetImage("EditScenario32x32", Resources); }
        }

        /// <summary>
        /// The terminal icons cover five sizes, and each size is a separate key lookup. A new size
        /// needs both a XAML entry and a property here.
        /// </summary>
        public static ImageSource TerminalIcon16x16
        {
            get { return GetImage("TerminalIcon16x16", Resources); }
        }

        public static ImageSource TerminalIcon32x32
        {
            get { return GetImage("TerminalIcon32x32", Resources); }
        }

        public static ImageSource TerminalIcon48x48
        {
            get { return GetImage("TerminalIcon48x48", Resources); }
        }

        public static ImageSource TerminalIcon64x64
        {
            get { return GetImage("TerminalIcon64x64", Resources); }
        }

        public static ImageSource TerminalIcon128x128
        {
            get { return GetImage("TerminalIcon128x128", Resources); }
        }

        /// <summary>
        /// The send-to icons come in the same three sizes as the portfolio and reference icons,
        /// each keyed by name and size.
        /// </summary>
        public static ImageSource SendTo16x16
        {
            get { return GetImage("SendTo16x16", Resources); }
        }

        public static ImageSource SendTo32x32
        {
            get { return GetImage("SendTo32x32", Resources); }
        }

        public static ImageSource SendTo48x48
        {
            get { return GetImage("SendTo48x48", Resources); }
        }
    }
}
