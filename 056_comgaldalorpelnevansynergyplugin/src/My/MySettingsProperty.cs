/*
 * Exposes the shared settings instance MySettings.Default through a static Settings property, so
 * callers reach one settings object without creating their own.
 */
namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard.My {

    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    [System.Diagnostics.DebuggerNonUserCode]
    [Microsoft.VisualBasic.HideModuleName]
    internal sealed class MySettingsProperty {

        [System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static MySettings Settings {
            get {
                return MySettings.Default;
            }
        }
    }
}
