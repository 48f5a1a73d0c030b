// Strongly typed access to Properties/Resources.resx.
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Clone_Name { get { return ResourceManager.GetString("Clone_Name", Culture); } }
        internal static string Compression_Description { get { return ResourceManager.GetString("Compression_Description", Culture); } }
        internal static string Compression_SSET_Information { get { return ResourceManager.GetString("Compression_SSET_Information", Culture); } }
        internal static string DeDup_Description { get { return ResourceManager.GetString("DeDup_Description", Culture); } }
        internal static string DeDup_Label_CompressionEnabled { get { return ResourceManager.GetString("DeDup_Label_CompressionEnabled", Culture); } }
        internal static string DeDup_Label_DeDupEnabled { get { return ResourceManager.GetString("DeDup_Label_DeDupEnabled", Culture); } }
        internal static string DeDup_Name { get { return ResourceManager.GetString("DeDup_Name", Culture); } }
        internal static string DeDup_Tooltip { get { return ResourceManager.GetString("DeDup_Tooltip", Culture); } }
        internal static string FinishPage_StatusText { get { return ResourceManager.GetString("FinishPage_StatusText", Culture); } }
        internal static string FourYearAxisLabels { get { return ResourceManager.GetString("FourYearAxisLabels", Culture); } }
        internal static string GenericUseCase_Label_Compression { get { return ResourceManager.GetString("GenericUseCase_Label_Compression", Culture); } }
        internal static string GenericUseCase_Label_CompressionAndDeduplication { get { return ResourceManager.GetString("GenericUseCase_Label_CompressionAndDeduplication", Culture); } }
        internal static string GenericUseCase_Label_InternalDuplication { get { return ResourceManager.GetString("GenericUseCase_Label_InternalDuplication", Culture); } }
        internal static string SATA_Name { get { return ResourceManager.GetString("SATA_Name", Culture); } }
        internal static string SeriesFactoryChart_EOY1 { get { return ResourceManager.GetString("SeriesFactoryChart_EOY1", Culture); } }
        internal static string SeriesFactoryChart_Now { get { return ResourceManager.GetString("SeriesFactoryChart_Now", Culture); } }
        internal static string SeriesFactoryChart_Them { get { return ResourceManager.GetString("SeriesFactoryChart_Them", Culture); } }
        internal static string SeriesFactoryChart_ThemFC { get { return ResourceManager.GetString("SeriesFactoryChart_ThemFC", Culture); } }
        internal static string SeriesFactoryChart_ThemSATA { get { return ResourceManager.GetString("SeriesFactoryChart_ThemSATA", Culture); } }
        internal static string SeriesFactoryChart_Us { get { return ResourceManager.GetString("SeriesFactoryChart_Us", Culture); } }
        internal static string SeriesFactoryChart_UsFC { get { return ResourceManager.GetString("SeriesFactoryChart_UsFC", Culture); } }
        internal static string SeriesFactoryChart_UsSATA { get { return ResourceManager.GetString("SeriesFactoryChart_UsSATA", Culture); } }
        internal static string SnapMirror_Name { get { return ResourceManager.GetString("SnapMirror_Name", Culture); } }
        internal static string SnapShot_Name { get { return ResourceManager.GetString("SnapShot_Name", Culture); } }
        internal static string SnapVault_Name { get { return ResourceManager.GetString("SnapVault_Name", Culture); } }
        internal static string StartPage_StatusText { get { return ResourceManager.GetString("StartPage_StatusText", Culture); } }
        internal static string TechPage_StatusText { get { return ResourceManager.GetString("TechPage_StatusText", Culture); } }
        internal static string TechSelectionPage_StatusText { get { return ResourceManager.GetString("TechSelectionPage_StatusText", Culture); } }
        internal static string ThinProv_Description { get { return ResourceManager.GetString("ThinProv_Description", Culture); } }
        internal static string ThinProv_Label_ExpectedFreeSpace { get { return ResourceManager.GetString("ThinProv_Label_ExpectedFreeSpace", Culture); } }
        internal static string ThinProv_Label_FreeSpaceProportionToThinProvision { get { return ResourceManager.GetString("ThinProv_Label_FreeSpaceProportionToThinProvision", Culture); } }
        internal static string ThinProv_Label_ThinProvisioningEnabled { get { return ResourceManager.GetString("ThinProv_Label_ThinProvisioningEnabled", Culture); } }
        internal static string ThinProv_Name { get { return ResourceManager.GetString("ThinProv_Name", Culture); } }
        internal static string ThinProv_Tooltip { get { return ResourceManager.GetString("ThinProv_Tooltip", Culture); } }
        internal static string UseCasePage_StatusText { get { return ResourceManager.GetString("UseCasePage_StatusText", Culture); } }
        internal static string UseCasePage_Title { get { return ResourceManager.GetString("UseCasePage_Title", Culture); } }
        internal static string UseCaseSelect_StatusText { get { return ResourceManager.GetString("UseCaseSelect_StatusText", Culture); } }
        internal static string solutionOptionsPage_StatusText { get { return ResourceManager.GetString("solutionOptionsPage_StatusText", Culture); } }
        internal static string StartPage_Text { get { return ResourceManager.GetString("StartPage_Text", Culture); } }
        internal static string FinishPage_Text { get { return ResourceManager.GetString("FinishPage_Text", Culture); } }
        internal static string UseCaseSelect_Text { get { return ResourceManager.GetString("UseCaseSelect_Text", Culture); } }
        internal static string TechSelection_Text { get { return ResourceManager.GetString("TechSelection_Text", Culture); } }
        internal static string SnapShot_Label_Enabled { get { return ResourceManager.GetString("SnapShot_Label_Enabled", Culture); } }
        internal static string SnapShot_Label_Daily { get { return ResourceManager.GetString("SnapShot_Label_Daily", Culture); } }
        internal static string SnapShot_Label_Weekly { get { return ResourceManager.GetString("SnapShot_Label_Weekly", Culture); } }
        internal static string SnapMirror_Label_Kept { get { return ResourceManager.GetString("SnapMirror_Label_Kept", Culture); } }
        internal static string SnapMirror_Label_MatchingPerformance { get { return ResourceManager.GetString("SnapMirror_Label_MatchingPerformance", Culture); } }
        internal static string SnapVault_Label_Enabled { get { return ResourceManager.GetString("SnapVault_Label_Enabled", Culture); } }
        internal static string SnapVault_Label_Weekly { get { return ResourceManager.GetString("SnapVault_Label_Weekly", Culture); } }
        internal static string SnapVault_Label_Monthly { get { return ResourceManager.GetString("SnapVault_Label_Monthly", Culture); } }
        internal static string SnapVault_Label_Mirrored { get { return ResourceManager.GetString("SnapVault_Label_Mirrored", Culture); } }
        internal static string SnapVault_Label_FreeSpace { get { return ResourceManager.GetString("SnapVault_Label_FreeSpace", Culture); } }
        internal static string Clone_Label_Enabled { get { return ResourceManager.GetString("Clone_Label_Enabled", Culture); } }
        internal static string Clone_Label_Count { get { return ResourceManager.GetString("Clone_Label_Count", Culture); } }
        internal static string SATA_Label_GaldaLor { get { return ResourceManager.GetString("SATA_Label_GaldaLor", Culture); } }
        internal static string SATA_Label_StatusQuo { get { return ResourceManager.GetString("SATA_Label_StatusQuo", Culture); } }
        internal static string Wizard_Back { get { return ResourceManager.GetString("Wizard_Back", Culture); } }
        internal static string Wizard_Next { get { return ResourceManager.GetString("Wizard_Next", Culture); } }
        internal static string Wizard_Finish { get { return ResourceManager.GetString("Wizard_Finish", Culture); } }
        internal static string Wizard_Cancel { get { return ResourceManager.GetString("Wizard_Cancel", Culture); } }
        internal static string ValidateDecimal_Error { get { return ResourceManager.GetString("ValidateDecimal_Error", Culture); } }
    }
}
