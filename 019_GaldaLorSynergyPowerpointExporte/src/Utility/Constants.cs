/*
 * Shared fixed values for the exporter: slide numbers, limits on rows, shelves, stacks and service
 * definitions, Y positions on the drawing concept slide, and two RGB colors.
 */
using System.Drawing;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    public class Constants
    {
        public const int BOMSlideNum = 2;
        public const int DrawingConceptSlideNum = 3;
        public const int PowerConsumptionSlideNum = 4;
        public const int MaxRowBeforeSlideWrap = 8;
        public const int MaxShelfBeforeStackWrap = 4;
        public const int MaxStacksOnDrawingConcept = 6;
        public const int DrawingConceptControllerY = 600;
        public const int DrawingConceptShelfStartingY = 1700;
        public const int MaxServiceDefinitions = 6;
        public static readonly System.Drawing.Color GaldalorGray = Color.FromArgb(127, 127, 127);
        public static readonly System.Drawing.Color GaldalorSkyBlue = Color.FromArgb(133, 164, 225);
    }
}
