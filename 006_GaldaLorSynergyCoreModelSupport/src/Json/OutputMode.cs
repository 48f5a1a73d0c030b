/*
 * Declares OutputMode as a flags enum whose values are distinct bits, so FullJson | TabularJson is
 * a valid combined mode.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// Describes the mode in which JSON is to be serialized. TabularJSON is handled specially.
    /// </summary>
    [Flags]
    public enum OutputMode
    {
        [Description("No mode")] None = 0,
        [Description("Normal JSON")] FullJson = 1,
        [Description("Tabular JSON")] TabularJson = 2,
        [Description("UI table")] UITable = 4,
        [Description("Metrics API")] MetricsApi = 8,
        [Description("Switch details")] SwitchDetails = 16,
        [Description("BOM packaging 3.1")] BomPackaging3_1 = 32,
        [Description("V3 bill of materials")] V3BillOfMaterials = 64,
        [Description("Any mode")] AnyMode = FullJson | TabularJson | UITable | MetricsApi | SwitchDetails | BomPackaging3_1 | V3BillOfMaterials
    }
}
