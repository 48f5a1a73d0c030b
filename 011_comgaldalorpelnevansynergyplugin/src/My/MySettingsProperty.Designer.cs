namespace com.galdalor.pelnevan.synergy.plugins.common.My {
    using System.CodeDom.Compiler;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [HideModuleName, StandardModule, DebuggerNonUserCode]
    internal sealed class MySettingsProperty {
        [HelpKeyword("My.Settings")]
        internal static MySettings Settings {
            get {
                return MySettings.Default;
            }
        }
    }
}
