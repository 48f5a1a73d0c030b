namespace com.galdalor.pelnevan.synergy.pluginAPI.My {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator" +
        "", "10.0.0.0")]
    internal sealed partial class MySettings : global::System.Configuration.ApplicationSettingsBase {
    }
}

namespace com.galdalor.pelnevan.synergy.pluginAPI.My {
    
    
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class MySettingsProperty {
        [global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static global::com.galdalor.pelnevan.synergy.pluginAPI.My.MySettings Settings {
            get {
                return global::com.galdalor.pelnevan.synergy.pluginAPI.My.MySettings.Default;
            }
        }
    }
}
