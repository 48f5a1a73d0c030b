// Strongly typed access to Properties/Resources.resx (the report texts; the property grid keys are read by Localization.ResourceLoader).
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("GaldaLor.Synergy.EfficiencyPlugin.Logic.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Option_Yes { get { return ResourceManager.GetString("Option_Yes", Culture); } }
        internal static string Option_No { get { return ResourceManager.GetString("Option_No", Culture); } }
        internal static string UseCaseDetailsSlide_NominalSize { get { return ResourceManager.GetString("UseCaseDetailsSlide_NominalSize", Culture); } }
        internal static string UseCaseDetailsSlide_SizeFormat { get { return ResourceManager.GetString("UseCaseDetailsSlide_SizeFormat", Culture); } }
        internal static string UseCaseDetailsSlide_SnapShotsEnabled { get { return ResourceManager.GetString("UseCaseDetailsSlide_SnapShotsEnabled", Culture); } }
        internal static string UseCaseDetailsSlide_SnapVaultEnabled { get { return ResourceManager.GetString("UseCaseDetailsSlide_SnapVaultEnabled", Culture); } }
        internal static string UseCaseDetailsSlide_SnapVaultMirrored { get { return ResourceManager.GetString("UseCaseDetailsSlide_SnapVaultMirrored", Culture); } }
    }
}
