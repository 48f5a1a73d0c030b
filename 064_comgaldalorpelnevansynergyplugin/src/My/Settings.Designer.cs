namespace com.galdalor.pelnevan.synergy.pluginAPI.My {
    
    
    // MySettings itself is declared once, in MySettings.Designer.cs.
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
