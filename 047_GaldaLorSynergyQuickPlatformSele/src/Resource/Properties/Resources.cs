/*
 * The QPS view models' message strings (their Resources.resx is not in the tree): the two
 * warnings the platform list shows.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Resource.Properties
{
    public static class Resources
    {
        public static string PleaseSpecifyYourDiskShelfAndOperatingSystem
        {
            get { return "Please specify your disk, shelf and operating system."; }
        }

        public static string ThereAreNoPlatformsThatMatch
        {
            get { return "There are no platforms that match your requirements."; }
        }
    }
}
