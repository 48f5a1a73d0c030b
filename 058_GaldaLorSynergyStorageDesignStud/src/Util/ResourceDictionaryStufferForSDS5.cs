/*
 * Holds a fixed list of pack paths to resource dictionaries and an Application extension that
 * merges them through ResourceDictionaryStuffer.LoadResources. That method skips any dictionary
 * whose keys match one that is already merged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Static class containing helpers for loading resource dictionaries into an app
    /// </summary>
    public static class ResourceDictionaryStufferForSDS5
    {
        public static readonly string[] SDS5ResourceDictionaryPaths;

        static ResourceDictionaryStufferForSDS5()
        {
            // Dictionaries are merged in this array order. When a key is defined in more than one
            // of them, WPF resource lookup resolves it to the dictionary merged last.
            SDS5ResourceDictionaryPaths = new[] {
                "/CommonResources;component/CommonIconResources.xaml",
                "/CommonResources;component/FrameworkIconResources.xaml",
                "/CommonResources;component/MainWindowResources.xaml",
                "/CommonResources;component/GaldaLorColors.xaml",
                "/StorageDesignStudio.UILibrary;component/SDSWindowResources.xaml"
            };
        }

        public static void LoadSDS5Resources(this Application app)
        {
            app.LoadResources(SDS5ResourceDictionaryPaths);
        }
    }
}
