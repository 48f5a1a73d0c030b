using System;
using GaldaLor.Synergy.BootStrap;


namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// This module contains common variables / procedures for all tools.
    /// </summary>
    public static class ModCommon
    {
        #region Constants

        /// <summary>Defines the LoadOrder for the HardwareDatabase (XML version).</summary>
        public const int OrderHardwareDatabaseXml = int.MinValue;

        /// <summary>Defines the LoadOrder for the HardwareDatabase.</summary>
        public const int OrderHardwareDatabaseInternal = int.MinValue + 10;

        /// <summary>Defines the LoadOrder for the SoftwareDatabase (XML version).</summary>
        public const int OrderSoftwareDatabaseXml = int.MinValue + 20;

        /// <summary>Defines the LoadOrder for the Services Database.</summary>
        public const int OrderServicesDatabaseXml = int.MinValue + 30;

        /// <summary>Defines the LoadOrder for the Quick Platform Selector.</summary>
        public const int OrderQuickPlatformSelector = int.MinValue;

        /// <summary>Defines the LoadOrder for the Capacity Wizard.</summary>
        public const int OrderCapacityWizard = 20000;

        /// <summary>Defines the LoadOrder for the Ad-Hoc Capacity Visualizer.</summary>
        public const int OrderAdHocCapacityVisualizer = int.MinValue + 10;

        /// <summary>Defines the LoadOrder for the Storage Design Studio.</summary>
        public const int OrderStorageDesignStudio = int.MinValue + 20;

        /// <summary>Defines the LoadOrder for the Capacity Upgrade Advisor.</summary>
        public const int OrderCapacityUpgradeAdvisor = int.MinValue + 30;

        /// <summary>Defines the LoadOrder for the Storage Efficiency (SE) Advisor.</summary>
        public const int OrderStorageEfficiency = int.MinValue + 40;

        /// <summary>Defines the LoadOrder for the VTL Capacity Planner.</summary>
        public const int OrderVTLCapacityPlanner = int.MinValue + 50;

        /// <summary>Defines the LoadOrder for the Reverse Ad-Hoc Capacity Visualizer.</summary>
        public const int OrderReverseAdHocCapacityVisualizer = 0;

        /// <summary>Defines the LoadOrder for the Advanced Capacity Visualizer.</summary>
        public const int OrderAdvancedCapacityVisualizer = 0;

        /// <summary>Defines the LoadOrder for the Industry Comparative Capacity Visualizer.</summary>
        public const int OrderIndustryComparativeCapacityVisualizer = 0;

        ///<summary>Defines the LoadOrder for the Deduplication Visiualizer.</summary>
        public const int OrderDeduplicationVisualizer = 0;

        ///<summary>Defines the LoadOrder for the Green Visiualizer.</summary>
        public const int OrderGreenVisualizer = int.MinValue;

        /// <summary>Defines the LoadOrder for the SnapCalc Wizard.</summary>
        public const int OrderSnapCalcWizard = int.MinValue;


        /// <summary>Defines the LoadOrder for the CIFS Sizing wizard.</summary>
        public const int OrderCIFSSizing = int.MinValue + 10;

        /// <summary>Defines the LoadOrder for the Custom Applications Sizing wizard.</summary>
        public const int OrderCustomApplicationsSizing = int.MinValue + 20;

        /// <summary>Defines the LoadOrder for the Database Sizing wizard.</summary>
        public const int OrderDatabaseSizing = int.MinValue + 30;

        /// <summary>Defines the LoadOrder for the Exchange Sizing wizard.</summary>
        public const int OrderExchangeSizing = int.MinValue + 40;

        /// <summary>Defines the LoadOrder for the Org Chart Builder wizard.</summary>
        public const int OrderOrgChartBuilder = int.MinValue;

        /// <summary>Defines the LoadOrder for the Solution Comparison Report wizard.</summary>
        public const int OrderSolutionComparisonReport = int.MinValue;

        /// <summary>Defines the LoadOrder for the Capacity Comparison Report wizard.</summary>
        public const int OrderCapacityComparisonReport = int.MinValue + 10;
        #endregion

        #region Static Fields

        /// <summary>
        /// Plain static state with no locking. Every tool in the process shares these values.
        /// </summary>
        private static string developerVersion = "2.0.0.5";
        private static bool easterEggUnlocked = false;
        private static bool developerFlag = false;
        private static bool useDevProxyPath = false;
        private static bool useDevProxyHost = false;
        private static bool forceExternalContext = false;

        /// <summary>
        /// These counters start at 0 and are only read and written through the properties below.
        /// Nothing here increments them.
        /// </summary>
        private static int counterPartnerCenter;

        private static int counterIndustryComparativeCapacityCalculator;

        private static int counterReverseAdHocCapacityCalculator;

        private static int counterAdvancedCapacityCalculator;

        private static int counterDeduplicationVisualizer;

        private static int counterOrgChart;
        private static int counterProject;

        /// <summary>
        /// Handle used for public projects to avoid handle collision with project opening. 
        /// This value should set to -1 once a public project has been opened.
        /// </summary>
        private static int publicProjectHandle;

        /// <summary>
        /// Drive-per-group defaults are held in mutable statics, so a change made by one tool is
        /// seen by all others in the same process.
        /// </summary>
        private static int publicDefaultDrivesPerRAIDDPRAIDGroup = 16;

        private static int publicDefaultDrivesPerRAID4RAIDGroup = 8;

        /// <summary>
        /// A value of 0 is kept for the RAID 0, RAID 1 and RAID 10 defaults, unlike the parity
        /// levels, which have non-zero defaults.
        /// </summary>
        private static int publicDefaultDrivesPerRAID0RAIDGroup = 0;

        private static int publicDefaultDrivesPerRAID1RAIDGroup = 0;

        private static int publicDefaultDrivesPerRAID10RAIDGroup = 0;

        private static int publicDefaultDrivesPerRAID3RAIDGroup = 8;

        private static int publicDefaultDrivesPerRAID6RAIDGroup = 16;

        /// <summary>
        /// Snapshot reserve is a whole-number percentage; 20 means 20 percent of the volume.
        /// </summary>
        private static int publicDefaultPctSnapShotReserve = 20;

        /// <summary>
        /// This is cached only as a side effect of ApplicationDriveLetter and is not read anywhere
        /// else in this class.
        /// </summary>
        private static string gstrDriveLetter;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the developer version.
        /// </summary>
        public static string DeveloperVersion
        {
            get { return developerVersion; }
            set { developerVersion = value; }
        }   

        /// <summary>
        /// Gets or sets a value indicating whether the Easter Egg has been unlocked.
        /// </summary>
        public static bool EasterEggUnlocked
        {
            get { return easterEggUnlocked; }
            set { easterEggUnlocked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Synergy developer login service and proxy path
        /// has been flagged to be used in place of the production login service.
        /// </summary>
        public static bool DeveloperFlag
        {
            get { return developerFlag; }
            set { developerFlag = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the developer proxy path should be used.
        /// </summary>
        public static bool UseDevProxyPath
        {
            get { return useDevProxyPath; }
            set { useDevProxyPath = value; }
        }        

        /// <summary>
        /// Gets or sets a value indicating whether the developer proxy host should be used.
        /// </summary>
        public static bool UseDevProxyHost
        {
            get { return useDevProxyHost; }
            set { useDevProxyHost = value; }
        }        

        /// <summary>
        /// Gets or sets a value indicating whether the Synergy settings should act as if the application
        /// was launched in an external context.
        /// </summary>
        public static bool ForceExternalContext
        {
            get { return forceExternalContext; }
            set { forceExternalContext = value; }
        }

        /// <summary>
        /// Gets or sets the counter for PartnerCenter.
        /// </summary>
        public static int CounterPartnerCenter
        {
            get { return counterPartnerCenter; }
            set { counterPartnerCenter = value; }
        }

        /// <summary>
        /// Gets or sets the counter for Industry Comparative Capacity Calculator.
        /// </summary>
        public static int CounterIndustryComparativeCapacityCalculator
        {
            get { return counterIndustryComparativeCapacityCalculator; }
            set { counterIndustryComparativeCapacityCalculator = value; }
        }

        /// <summary>
        /// Gets or sets the counter for Reverse Ad-Hoc Capacity Calculator.
        /// </summary>
        public static int CounterReverseAdHocCapacityCalculator
        {
            get { return counterReverseAdHocCapacityCalculator; }
            set { counterReverseAdHocCapacityCalculator = value; }
        }

        /// <summary>
        /// Gets or sets the counter for Advanced Capacity Calculator.
        /// </summary>
        public static int CounterAdvancedCapacityCalculator
        {
            get { return counterAdvancedCapacityCalculator; }
            set { counterAdvancedCapacityCalculator = value; }

        }

        /// <summary>
        /// Gets or sets the counter for Deduplication Visiaulizer.
        /// </summary>
        public static int CounterDeduplicationVisualizer
        {
            get { return counterDeduplicationVisualizer; }
            set { counterDeduplicationVisualizer = value; }
        }

        /// <summary>
        /// Gets or sets the counter for Org Chart Bulder.
        /// </summary>
        public static int CounterOrgChart
        {
            get { return counterOrgChart; }
            set { counterOrgChart = value; }
        }

        /// <summary>
        /// Gets or sets the counter for Project.
        /// </summary>
        public static int CounterProject
        {
            get { return counterProject; }
            set { counterProject = value; }
        }

        /// <summary>
        /// Gets or sets the public project handle.
        /// </summary>
        public static int PublicProjectHandle
        {
            get { return publicProjectHandle; }
            set { publicProjectHandle = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAIDDPRAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAIDDPRAIDGroup
        {
            get { return publicDefaultDrivesPerRAIDDPRAIDGroup; }
            set { publicDefaultDrivesPerRAIDDPRAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID4RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID4RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID4RAIDGroup; }
            set { publicDefaultDrivesPerRAID4RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID0RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID0RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID0RAIDGroup; }
            set { publicDefaultDrivesPerRAID0RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID1RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID1RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID1RAIDGroup; }
            set { publicDefaultDrivesPerRAID1RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID10RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID10RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID10RAIDGroup; }
            set { publicDefaultDrivesPerRAID10RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID3RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID3RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID3RAIDGroup; }
            set { publicDefaultDrivesPerRAID3RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultDrivesPerRAID6RAIDGroup.
        /// </summary>
        public static int PublicDefaultDrivesPerRAID6RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID6RAIDGroup; }
            set { publicDefaultDrivesPerRAID6RAIDGroup = value; }
        }

        /// <summary>
        /// Gets or sets the PublicDefaultPctSnapShotReserve.
        /// </summary>
        public static int PublicDefaultPctSnapShotReserve
        {
            get { return publicDefaultPctSnapShotReserve; }
            set { publicDefaultPctSnapShotReserve = value; }
        }
        #endregion

        #region Public Methods       

        /// <summary>
        /// This method returns the drive letter that we are running from
        /// </summary>
        /// <returns>DriveLetter of running application</returns>
        public static string ApplicationDriveLetter()
        {
            // Takes the first character of the application directory, such as "C" from "C:\Apps\".
            // For a UNC path this gives "\", and an empty directory makes Substring throw.
            gstrDriveLetter = AssemblyUtil.Instance.GetApplicationDirectory().Substring(0, 1);

            return gstrDriveLetter;
        }

        /// <summary>
        /// Implementation of VB.NET method which rounds a double away from zero.
        /// </summary>
        /// <param name="value">A value which needs to be rounded.</param>
        /// <returns>The value rounded away from zero.</returns>
        public static double RoundUp(double value)
        {
            // Negative values go down to the more negative integer, so the result always moves
            // away from zero. For example, -2.1 becomes -3 and 2.1 becomes 3. Whole numbers are
            // returned unchanged.
            if (value < 0)
                return Math.Floor(value);

            return Math.Ceiling(value);
        }

        /// <summary>
        /// Implementation of VB.NET method which rounds a decimal away from zero.
        /// </summary>
        /// <param name="value">A value which needs to be rounded.</param>
        /// <returns>The value rounded away from zero.</returns>
        public static decimal RoundUp(decimal value)
        {
            // Same rule for decimal: -2.1m becomes -3 and 2.1m becomes 3.
            if (value < 0)
                return Math.Floor(value);

            return Math.Ceiling(value);
        }
        #endregion
    }
}
