/*
 * Defines the corporate colour palette as opaque RGB values grouped by hue. Most hues have light,
 * base and dark shades, and there are extra status colours for success, critical and warning.
 * Color.FromRgb sets alpha to 255.
 */
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    public static class GaldaLorColors
    {
        /// <summary>
        /// These are mutable public static fields of a value type. Reading one copies the Color,
        /// but assigning one changes the palette for every later reader in the process.
        /// </summary>
        public static Color LightGray = Color.FromRgb(200, 201, 199);
        public static Color Gray = Color.FromRgb(158, 162, 162);
        public static Color DarkGray = Color.FromRgb(91, 103, 112);

        public static Color LightGreen = Color.FromRgb(164, 214, 94);
        /// <summary>
        /// Leading zeros such as 000 and 027 are ordinary decimal literals in C#, not octal, so 027
        /// means 27.
        /// </summary>
        public static Color Green = Color.FromRgb(132, 189, 000);
        public static Color DarkGreen = Color.FromRgb(101, 141, 027);
        public static Color SuccessGreen = Color.FromRgb(114, 181, 119);

        public static Color LightBlue = Color.FromRgb(108, 172, 228);
        public static Color Blue = Color.FromRgb(000, 103, 197);
        public static Color DarkBlue = Color.FromRgb(000, 059, 92);

        public static Color LightPurple = Color.FromRgb(160, 94, 181);
        public static Color Purple = Color.FromRgb(95, 37, 159);
        public static Color DarkPurple = Color.FromRgb(81, 45, 109);

        public static Color LightRed = Color.FromRgb(252, 175, 192);
        public static Color Red = Color.FromRgb(200, 16, 46);
        public static Color DarkRed = Color.FromRgb(175, 39, 47);
        public static Color CriticalRed = Color.FromRgb(220, 86, 69);

        public static Color LightOrange = Color.FromRgb(255, 178, 91);
        public static Color Orange = Color.FromRgb(232, 119, 34);
        public static Color DarkOrange = Color.FromRgb(190, 83, 28);

        public static Color LightYellow = Color.FromRgb(251, 216, 114);
        public static Color Yellow = Color.FromRgb(242, 169, 000);
        public static Color DarkYellow = Color.FromRgb(201, 151, 000);
        public static Color WarningYellow = Color.FromRgb(226, 175, 035);
    }
}
