using System;
using System.Linq;

namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// Traits of a platform model read from its catalogue row: product line, HA pair, MetroCluster,
    /// embedded shelf and end of availability.
    /// </summary>
    public static class ExtendsPlatformModelRow
    {
        /// <summary>
        /// A model with an embedded shelf holds its drives in the controller chassis.
        /// </summary>
        public static bool IsEmbedded(this DM.PlatformModelRow platformModel)
        {
            return !platformModel.IsEmbeddedShelfIdNull() && platformModel.EmbeddedShelfId > 0;
        }

        public static bool IsESeries(this DM.PlatformModelRow platformModel)
        {
            return platformModel.PlatformName.StartsWith("E");
        }

        public static bool IsVSeriesSystem(this DM.PlatformModelRow platformModel)
        {
            return platformModel.PlatformName.StartsWith("V") && !platformModel.PlatformName.StartsWith("VTL");
        }

        public static bool IsMetroCluster(this DM.PlatformModelRow platformModel)
        {
            return platformModel.IsFabricMetroCluster == "yes" || platformModel.IsStretchMetroCluster == "yes";
        }

        /// <summary>
        /// A clustered (HA pair) model runs two controllers.
        /// </summary>
        public static bool IsClustered(this DM.PlatformModelRow platformModel)
        {
            return platformModel.IsHighAvailability == "yes";
        }

        public static int GetControllerCount(this DM.PlatformModelRow platformModel)
        {
            return platformModel.IsClustered() ? 2 : 1;
        }

        public static bool IsPastKnownEndOfAvailability(this DM.PlatformModelRow platformModel)
        {
            return !platformModel.IsEndOfAvailabilityNull() && platformModel.EndOfAvailability < DateTime.Today;
        }

        /// <summary>
        /// The product line of the model: "E-Series", "V-Series" or "FAS".
        /// </summary>
        public static string GetPlatformTypeName(this DM.PlatformModelRow platformModel)
        {
            return platformModel.IsESeries() ? "E-Series" : platformModel.IsVSeriesSystem() ? "V-Series" : "FAS";
        }

        /// <summary>
        /// Names to look the model's image up by, most specific first: model, platform, family.
        /// </summary>
        public static string[] GetIdentifiersForImageLookups(this DM.PlatformModelRow platformModel)
        {
            return new[] { platformModel.Name, platformModel.PlatformName, platformModel.PlatformFamilyRow == null ? null : platformModel.PlatformFamilyRow.Name }
                .Where(name => !string.IsNullOrEmpty(name)).Distinct().ToArray();
        }
    }
}
