/*
 * Maps a plugin id and version to a certification level and a 16x16 badge image. One instance is
 * created lazily. Its constructor fills two tables: one from level to image, and one per plugin id
 * holding version thresholds sorted newest first. A lookup walks that plugin's thresholds for the
 * first one the given version reaches and returns its level. The image methods run that lookup and
 * then map the level to its image. A null plugin, null id, unknown id or unmatched version falls
 * back to NONE and the no-certification image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using com.galdalor.pelnevan.synergy.pluginAPI.My.Resources;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	public class PluginCertificationManager
	{
		/// <summary>
		/// Keyed by plugin id using the default string comparer, so matching is exact and
		/// case-sensitive. Each value holds that plugin's thresholds, highest version first.
		/// </summary>
		private Dictionary<string, VersionLevels> dictPluginLevels;
		/// <summary>
		/// Filled once in initialize, with one image for each of the four levels.
		/// </summary>
		private Dictionary<PluginCertificationLevel, System.Drawing.Image> dictLevelImages;
        /// <summary>
        /// Returned whenever no plugin, id or level image is found. It is the same resource that
        /// initialize stores for NONE.
        /// </summary>
        private System.Drawing.Image imgNoCertification;

        /// <summary>
        /// Created on the first Instance access and kept afterwards. objLock serializes that first
        /// creation so concurrent callers get the same manager.
        /// </summary>
        private static PluginCertificationManager pcmInstance = null;
        private static object objLock = new object();

        /// <summary>
        /// Typed as object, so callers cast the result to PluginCertificationManager to reach its
        /// lookup methods.
        /// </summary>
        public static object Instance
		{
			get
			{
                lock (objLock)
                {
                    if (PluginCertificationManager.pcmInstance == null)
                        PluginCertificationManager.pcmInstance = new PluginCertificationManager();
                }

                return PluginCertificationManager.pcmInstance;
			}
		}

        /// <summary>
        /// Per-plugin table from minimum version to level. The reversed comparer makes enumeration
        /// run from the highest version to the lowest, and the first-match loop in
        /// getCertificationLevel depends on that order.
        /// </summary>
        private class VersionLevels : SortedDictionary<Version, PluginCertificationLevel>
        {
            public VersionLevels()
                :  base(new MyComparer())
            { }

            private class MyComparer : IComparer<Version>
            {
                public MyComparer() { }

                public int Compare(Version x, Version y)
                {
                    // We want the version order to be reverse compare (current version is first)
                    return y.CompareTo(x);
                }
            }
        }

		/// <summary>
		/// Private, so Instance is the only way to obtain a manager. Both tables are complete
		/// before the constructor returns.
		/// </summary>
		private PluginCertificationManager()
		{
            this.dictPluginLevels = new Dictionary<string, VersionLevels>();
            this.dictLevelImages = new Dictionary<PluginCertificationLevel, System.Drawing.Image>();
            this.imgNoCertification = Resources.CertificationNone16x16;

            this.initialize();
		}

		private void initialize()
		{
            this.dictLevelImages.Add(PluginCertificationLevel.NONE, Resources.CertificationNone16x16);
            this.dictLevelImages.Add(PluginCertificationLevel.BRONZE, Resources.CertificationBronze16x16);
            this.dictLevelImages.Add(PluginCertificationLevel.SILVER, Resources.CertificationSilver16x16);
            this.dictLevelImages.Add(PluginCertificationLevel.GOLD, Resources.CertificationGold16x16);

			this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.AdHocCapacityVisualizerPlugin", null, PluginCertificationLevel.BRONZE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.CapacityWizardPlugin", null, PluginCertificationLevel.BRONZE);
            this.addPluginCertificationLevel("GaldaLor.Synergy.QuickPlatformSelector", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.CIFSPerformanceSizingPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.CustomApplicationsPerformanceSizingPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.DatabasePerformanceSizingPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.DeduplicationVisualizerPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.ExchangePerformanceSizingPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.GreenVisualizerPlugin", null, PluginCertificationLevel.BRONZE);
			this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.OrgChartBuilderPlugin", null, PluginCertificationLevel.BRONZE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.AdvancedCapacityVisualizerPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.IndustryComparativeCapacityVisualizerPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("ID_PELNEVAN_PLUGIN_PREFIX & ReverseAdHocCapacityVisualizerPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.ServicesDatabaseXmlPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.SoftwareDatabaseXmlPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.HardwareDatabaseInternalPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.HardwareDatabaseXmlPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.CapacityComparisonReportPlugin", null, PluginCertificationLevel.NONE);
            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.SolutionComparisonReportPlugin", null, PluginCertificationLevel.NONE);
            
			this.addPluginCertificationLevel("com.galdalor.ngs.StroageDesignStudio", null, PluginCertificationLevel.SILVER);
            this.addPluginCertificationLevel("com.galdalor.ngs.StorageDesignStudio", null, PluginCertificationLevel.SILVER);

            this.addPluginCertificationLevel("GaldaLor.Synergy.EfficiencyPlugin", null, PluginCertificationLevel.SILVER);

            this.addPluginCertificationLevel("com.galdalor.pelnevan.synergy.plugins.importer", null, PluginCertificationLevel.NONE);

            this.addPluginCertificationLevel("com.galdalor.hdpbu.SnapCalcPlugin", null, PluginCertificationLevel.NONE);

            this.addPluginCertificationLevel("com.galdalor.hdpbu.VTLCapacityPlannerPlugin", null, PluginCertificationLevel.BRONZE);
		}

		/// <summary>
		/// Adds one threshold. A null id is ignored and a null version becomes 0.0.0.0. The id's
		/// table is created on first use and stored in dictPluginLevels only then; later calls
		/// reuse the stored table.
		/// </summary>
		private void addPluginCertificationLevel(string strPluginId, Version vPlugin, PluginCertificationLevel level)
		{
			if (strPluginId != null)
			{
				if (vPlugin == null)
					vPlugin = new Version(0, 0, 0, 0);

				bool bPluginHasLevels = false;
                VersionLevels verLevels = null;
				if (this.dictPluginLevels.ContainsKey(strPluginId))
				{
                    verLevels = this.dictPluginLevels[strPluginId];
					bPluginHasLevels = true;
				}

                if (verLevels == null)
                    verLevels = new VersionLevels();

                // Uses Add rather than the indexer, so a second level for an existing id and
                // version throws ArgumentException instead of replacing the first.
                verLevels.Add(vPlugin, level);
                
				if (bPluginHasLevels == false)
					this.dictPluginLevels.Add(strPluginId, verLevels);
			}
		}

		/// <summary>
		/// A null plugin yields NONE without a lookup. Otherwise the plugin's own id and version
		/// are passed to the overload below.
		/// </summary>
		public PluginCertificationLevel getCertificationLevel(SynergyPlugin plugin)
		{
			PluginCertificationLevel level = PluginCertificationLevel.NONE;

			if (plugin != null)
				level = this.getCertificationLevel(plugin.getPluginId(), plugin.getPluginVersion());

			return level;
		}

		internal PluginCertificationLevel getCertificationLevel(string strPluginId, Version vPlugin)
		{
			PluginCertificationLevel level = PluginCertificationLevel.NONE;

			if (strPluginId != null)
			{
				if (this.dictPluginLevels.ContainsKey(strPluginId))
				{
                    VersionLevels verLevels = this.dictPluginLevels[strPluginId];

                    if (vPlugin == null)
                        vPlugin = new Version(0, 0, 0, 0);

                    foreach(Version v in verLevels.Keys)
                    {
                        if (vPlugin.CompareTo(v) >= 0)
                        {
                            level = verLevels[v];
                            // Stopping here keeps the highest threshold that is not above the
                            // version.
                            break;
                        }
                    }
				}
			}

			return level;
		}

		public System.Drawing.Image getCertificationLevelImage(SynergyPlugin plugin)
		{
			System.Drawing.Image imgLevel = this.imgNoCertification;

            if (plugin != null)
            {
                imgLevel = this.getCertificationLevelImage(plugin.getPluginId(), plugin.getPluginVersion());
            }

			return imgLevel;
		}

		/// <summary>
		/// A null id keeps the fallback image. Otherwise the level is resolved first and then
		/// mapped to its image.
		/// </summary>
		internal System.Drawing.Image getCertificationLevelImage(string strPluginId, Version vPlugin)
		{
            System.Drawing.Image imgLevel = this.imgNoCertification;

			if (strPluginId != null)
			{
				imgLevel = this.getCertificationLevelImage(this.getCertificationLevel(strPluginId, vPlugin));
			}

			return imgLevel;
		}

		/// <summary>
		/// A level with no entry in dictLevelImages falls back to imgNoCertification.
		/// </summary>
		internal System.Drawing.Image getCertificationLevelImage(PluginCertificationLevel level)
		{
            System.Drawing.Image imgLevel = this.imgNoCertification;
            
            if (this.dictLevelImages.ContainsKey(level))
                imgLevel = this.dictLevelImages[level];

            return imgLevel;
		}
	}
}
