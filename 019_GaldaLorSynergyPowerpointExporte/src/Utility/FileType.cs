/*
 * Lists the two export formats, each with a display label from DescriptionAttribute.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.PowerpointExporter.Utility {
    public enum FileType {
        [Description("PowerPoint")]
        PPT,

        [Description("PDF")]
        PDF
    }
}
