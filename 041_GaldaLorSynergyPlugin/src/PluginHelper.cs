/*
 * Holds the fixed plugin categories, the menu order constants and the version lookup helpers.
 * GetPluginVersion uses the version a plugin reports, and falls back to its assembly's version
 * through AssemblyUtil when that version is unset.
 */
using System;
using System.Reflection;

using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    public class PluginHelper
    {

        public static readonly PluginCategory CapacityModeling = new PluginCategory("CapacityModeling",
            "Capacity Modeling", "CapacityTools");

        public static readonly PluginCategory Import = new PluginCategory("Import", "Import", "CapacityTools");

        public static readonly PluginCategory ExternalTools = new PluginCategory("ExternalTools", "External Tools",
            "CapacityTools");

        public static readonly PluginCategory Efficiency = new PluginCategory("Efficiency", "Efficiency", "CapacityTools");

        public static readonly PluginCategory LegacyTools = new PluginCategory("LegacyTools", "Legacy", "LegacyTools");


        // Order of plugins in the menu
        public const int ORDER_QPS = int.MinValue;
        /// <summary>
        /// Values step by 10 up from int.MinValue, and lower values sort first under PluginGroup's
        /// OrderBy. The gaps leave room for plugins in between. For example, ORDER_SWB sorts after
        /// ORDER_QPS and before ORDER_SDS.
        /// </summary>
        public const int ORDER_SWB = int.MinValue + 10;
        public const int ORDER_SDS = int.MinValue + 20;
        public const int ORDER_IMPORTER = int.MinValue + 30;
        public const int ORDER_TRT = int.MinValue + 40;
        public const int ORDER_HUW = int.MinValue + 50;
        public const int ORDER_CUSTOM_APPLICATIONS_SIZING = int.MinValue + 60;

        public const int ORDER_REQ_BUILDER = int.MinValue + 160;
        public const int ORDER_GREENVISUALIZER = int.MinValue + 170;
        public const int ORDER_SNAPCALC = int.MinValue + 180;

        /// <summary>
        /// The order of this array sets the order of VisiblePluginGroups in PluginCollection.
        /// </summary>
        public static readonly PluginCategory[] AllCategories = { CapacityModeling, Efficiency, Import, ExternalTools, LegacyTools };

        public static bool IsPluginVersionSet(IPlugin plugin)
        {
            bool isVersionSet = false;
            Version version = plugin.Version;
            if (version != null && version.CompareTo(new Version(0,0,0,0)) != 0)
            {
                isVersionSet = true;
            }

            return isVersionSet;
        }

        public static Version GetPluginVersionFromAssembly(IPlugin plugin)
        {
            var assembly = plugin.GetType().Assembly;
            return AssemblyUtil.Instance.GetAssemblyVersion(assembly);
        }

        public static Version GetPluginVersion(IPlugin plugin)
        {
            if (!IsPluginVersionSet(plugin))
            {
                return GetPluginVersionFromAssembly(plugin);
            }
            return plugin.Version;
        }
    }
}
