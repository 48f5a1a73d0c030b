/*
 * Holds process-wide state and constants in one static class: a data version string, developer and
 * test switches, per-tool usage counters, default RAID group sizes and snapshot reserve, the
 * install drive letter, away-from-zero rounding helpers and integer ordering constants. Each
 * property reads and writes a plain static field without validation. A value set anywhere is
 * therefore seen by every later reader, and any int or string, including negative numbers or null,
 * is accepted.
 */
using System;

namespace GaldaLor.Synergy.Common
{
    public static class ModCommon
    {
        // Start Work Item-1728 changes 
        // Below are the i/p variables whose values need to be kept changing/updated whenever there is a change in Data files like: HardwareDatabase.xml, IndustryComparativeCapacity.xml, ReverseAdHocCapacity.xml, AdvancedCapicical.xml, OrganizationChart.xml rather than putting the new value inside the component.

        private static string developerVersion = "2.0.0.5";
        /// <summary>
        /// Gets or sets the developer version.
        /// </summary>
        /// <value>The developer version.</value>
        public static string DeveloperVersion
        {
            // The setter replaces the built-in string for the rest of the process, and nothing
            // here checks its format.
            get { return ModCommon.developerVersion; }
            set { ModCommon.developerVersion = value; }
        }
        // End of Work Item-1728 changes

        private static bool easterEggUnlocked = false;
        /// <summary>
        /// Gets or sets a value indicating whether [easter egg unlocked].
        /// </summary>
        /// <value><c>true</c> if [easter egg unlocked]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This is used to allow for having an "Easter Egg" to show easter_egg1
        /// </remarks>
        public static bool EasterEggUnlocked
        {
            // Starts false when the process starts, and within this class it changes only through
            // this setter.
            get { return ModCommon.easterEggUnlocked; }
            set { ModCommon.easterEggUnlocked = value; }
        }

        // Start Work Item-3167 changes

        private static bool developerFlag = false;
        /// <summary>
        /// Gets or sets a value indicating whether [developer flag].
        /// </summary>
        /// <value><c>true</c> if [developer flag]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This is used to allow different code access by a developer
        /// including access to debugging
        /// </remarks>
        public static bool DeveloperFlag
        {
            // Each developer switch here is an independent field: turning on DeveloperFlag does
            // not turn on UseDevProxyPath, UseDevProxyHost or ForceExternalContext, and each must
            // be set on its own.
            get { return ModCommon.developerFlag; }
            set { ModCommon.developerFlag= value; }
        }

        private static bool useDevProxyPath = false;
        /// <summary>
        /// Gets or sets a value indicating whether [UseDevProxyPath].
        /// </summary>
        /// <value><c>true</c> if [UseDevProxyPath]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This is used to allow a developer to access files via developer's path drive
        /// </remarks>
        public static bool UseDevProxyPath
        {
            // Starts false; setting it has no effect inside this class, and only code that reads
            // the property reacts.
            get { return ModCommon.useDevProxyPath; }
            set { ModCommon.useDevProxyPath = value; }
        }

        private static bool useDevProxyHost = false;
        /// <summary>
        /// Gets or sets a value indicating whether [UseDevProxyHost].
        /// </summary>
        /// <value><c>true</c> if [UseDevProxyHost]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This is used to allow a developer to access via developer's proxy localhost drive
        /// </remarks>
        public static bool UseDevProxyHost
        {
            // Starts false, and like the path switch it is a bare flag with no side effects when
            // set.
            get { return ModCommon.useDevProxyHost; }
            set { ModCommon.useDevProxyHost = value; }
        }

        private static bool forceExternalContext = false;
        /// <summary>
        /// Gets or sets a value indicating whether [forceExternalContext].
        /// </summary>
        /// <value><c>true</c> if [forceExternalContext]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// This is used to allow testing an External context
        /// </remarks>
        public static bool ForceExternalContext
        {
            // Starts false; it is only a stored flag, and any forcing of the context happens in
            // code that reads it.
            get { return ModCommon.forceExternalContext; }
            set { ModCommon.forceExternalContext = value; }
        }

        // End Work Item-3167 changes

        #region private UsageData counters

        private static int counterPartnerCenter = 0;           //2
        private static int counterIndustryComparativeCapacityCalculator = 0;   //3
        private static int counterReverseAdHocCapacityCalculator = 0;          //4
        private static int counterAdvancedCapacityCalculator = 0;              //5
        private static int counterDeduplicationVisualizer = 0; //9
        private static int counterOrgChart = 0;              //18
        private static int counterProject = 0;               //19
        private static int publicProjectHandle = 0;          //80

        /// <summary>
        /// Every counter starts at zero in each process and is not saved here. Updating one means
        /// reading the property and writing the new value back, because there is no increment
        /// method. The setters also accept resets and negative values.
        /// </summary>
        public static int CounterPartnerCenter
        {
            get { return counterPartnerCenter; }
            set { counterPartnerCenter = value; }
        }

        public static int CounterIndustryComparativeCapacityCalculator
        {
            get { return counterIndustryComparativeCapacityCalculator; }
            set { counterIndustryComparativeCapacityCalculator = value; }
        }

        public static int CounterReverseAdHocCapacityCalculator
        {
            get { return counterReverseAdHocCapacityCalculator; }
            set { counterReverseAdHocCapacityCalculator = value; }
        }

        public static int CounterAdvancedCapacityCalculator
        {
            get { return counterAdvancedCapacityCalculator; }
            set { counterAdvancedCapacityCalculator = value; }
        }

        public static int CounterDeduplicationVisualizer
        {
            get { return counterDeduplicationVisualizer; }
            set { counterDeduplicationVisualizer = value; }
        }

        public static int CounterOrgChart
        {
            get { return counterOrgChart; }
            set { counterOrgChart = value; }
        }

        public static int CounterProject
        {
            get { return counterProject; }
            set { counterProject = value; }
        }

        /// <summary>
        /// Starts at zero like the counters but is exposed the same way, as a plain readable and
        /// writable int.
        /// </summary>
        public static int PublicProjectHandle
        {
            get { return publicProjectHandle; }
            set { publicProjectHandle = value; }
        }


        #endregion


        #region Public default values of raid_group settings for Client Side UOM

        /// <summary>
        /// Default drive counts per RAID group for each RAID type: the DP group and RAID6 start at
        /// 16, RAID4 and RAID3 at 8, and RAID0, RAID1 and RAID10 at 0. Changing one through its
        /// setter changes the default for every later reader in the process.
        /// </summary>
        private static int publicDefaultDrivesPerRAIDDPRAIDGroup = 16;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID4RAIDGroup = 8;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID0RAIDGroup = 0;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID1RAIDGroup = 0;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID10RAIDGroup = 0;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID3RAIDGroup = 8;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        private static int publicDefaultDrivesPerRAID6RAIDGroup = 16;  //DRIVES/RAIDGROUP IS THE MAXIMUM VALUE OF SELECTED DRIVES/RAIDGROUP FROM EACH OF THE SHELF CONTROLLER....
        /// <summary>
        /// Held as a whole-number percentage (20), not as a fraction such as 0.2, since the field
        /// is an int.
        /// </summary>
        private static int publicDefaultPctSnapShotReserve = 20;

        public static int PublicDefaultDrivesPerRAIDDPRAIDGroup
        {
            get { return publicDefaultDrivesPerRAIDDPRAIDGroup; }
            set { publicDefaultDrivesPerRAIDDPRAIDGroup = value; }
        }

        public static int PublicDefaultDrivesPerRAID4RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID4RAIDGroup; }
            set { publicDefaultDrivesPerRAID4RAIDGroup = value; }
        }

        public static int PublicDefaultDrivesPerRAID0RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID0RAIDGroup; }
            set { publicDefaultDrivesPerRAID0RAIDGroup = value; }
        }
        
        public static int PublicDefaultDrivesPerRAID1RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID1RAIDGroup; }
            set { publicDefaultDrivesPerRAID1RAIDGroup = value; }
        }
        
        public static int PublicDefaultDrivesPerRAID10RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID10RAIDGroup; }
            set { publicDefaultDrivesPerRAID10RAIDGroup = value; }
        }
        
        public static int PublicDefaultDrivesPerRAID3RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID3RAIDGroup; }
            set { publicDefaultDrivesPerRAID3RAIDGroup = value; }
        }
        
        public static int PublicDefaultDrivesPerRAID6RAIDGroup
        {
            get { return publicDefaultDrivesPerRAID6RAIDGroup; }
            set { publicDefaultDrivesPerRAID6RAIDGroup = value; }
        }

        public static int PublicDefaultPctSnapShotReserve
        {
            get { return publicDefaultPctSnapShotReserve; }
            set { publicDefaultPctSnapShotReserve = value; }
        }

        #endregion

        #region Driver letter of application
        private static string gstrDriveLetter; //Data member for the DriveLetterOfApplication...


        /// <summary>
        /// This function returns the Drive letter in which the application is installed..
        /// </summary>
        /// <returns></returns>
        public static string ApplicationDriveLetter()
        {
            // Takes the first character of the application directory: "C:\Apps\X" gives "C". A UNC
            // path such as "\\server\share" gives "\", and an empty directory string makes
            // Substring throw ArgumentOutOfRangeException. The value is recomputed and stored in
            // gstrDriveLetter on every call.
            gstrDriveLetter = Synergy.BootStrap.AssemblyUtil.Instance.GetApplicationDirectory().Substring(0, 1);
            return gstrDriveLetter;
        }
        #endregion

        #region MidpointRounding.AwayFromZero math round
        //Can use the below functions for rounding off to the upper value 
        public static double RoundUp(double value)
        {
            // Moves any fraction away from zero: 2.1 becomes 3 through Ceiling, and -2.1 becomes
            // -3 through Floor. Whole numbers such as 4.0 or -4.0 come back unchanged. NaN fails
            // the comparison and goes to Ceiling, which returns NaN.
            if (value < 0.0)
                return Math.Floor(value);

            return Math.Ceiling(value);
        }

        public static decimal RoundUp(decimal value)
        {
            // Same rule for decimal, with exact arithmetic: 0.0001m becomes 1, -0.0001m becomes -1
            // and 7m stays 7. Decimal has no NaN, so every input takes one of the two branches.
            if (value < 0.0m)
                return Math.Floor(value);

            return Math.Ceiling(value);
        }
        #endregion

        #region Shelf Controller
        /// <summary>
        /// Lower values come first when these are sorted ascending. Several unrelated names share a
        /// value: int.MinValue appears six times and 0 four times. Any order among equal values
        /// therefore comes from the sort that is used, not from these numbers. Offsets of a few
        /// tens above int.MinValue cannot overflow.
        /// </summary>
        public const int OrderHardwareDatabaseXml = int.MinValue;
        #endregion

        #region Hardware Database
        public const int OrderHardwareDatabaseInternal = int.MinValue + 10;
        #endregion

        #region Software Database
        public const int OrderSoftwareDatabaseXml = int.MinValue + 20;
        #endregion

        #region Services Database
        public const int OrderServicesDatabaseXml = int.MinValue + 30;
        #endregion

        #region Quick platform selector
        /// <summary>
        /// From here, the quick platform selector at int.MinValue is followed by Ad Hoc, Storage
        /// Design Studio, Capacity Upgrade Advisor, Storage Efficiency and VTL in steps of 10,
        /// ending at int.MinValue + 50.
        /// </summary>
        public const int OrderQuickPlatformSelector = int.MinValue;
        #endregion

        #region Capacity Wizard
        /// <summary>
        /// 20000 sorts after every int.MinValue-based and zero-valued constant in this class.
        /// </summary>
        public const int OrderCapacityWizard = 20000;
        #endregion

        #region Ad Hoc Capacity Visualizer
        public const int OrderAdHocCapacityVisualizer = int.MinValue + 10;
        #endregion

        #region Storage Design Studio      
        public const int OrderStorageDesignStudio = int.MinValue + 20;
        #endregion

        #region Capacity UpGrade Advisor
        public const int OrderCapacityUpgradeAdvisor = int.MinValue + 30;
        #endregion

        #region Storage Efficiency
        public const int OrderStorageEfficiency = int.MinValue + 40;
        #endregion

        #region VTL Capacity Planner
        public const int OrderVTLCapacityPlanner = int.MinValue + 50;
        #endregion

        #region Reverse Ad Hoc Capacity Visualizer
        /// <summary>
        /// These four visualizers all use 0: they sort after every negative offset and before
        /// 20000, with no order among themselves.
        /// </summary>
        public const int OrderReverseAdHocCapacityVisualizer = 0;
        #endregion

        #region Advanced Capacity Visualizer
        public const int OrderAdvancedCapacityVisualizer = 0;
        #endregion

        #region Industry Comparative Capacity Visualizer
        public const int OrderIndustryComparativeCapacityVisualizer = 0;
        #endregion

        #region Deduplication Visualizer
        public const int OrderDeduplicationVisualizer = 0;
        #endregion

        #region Green Visualizer
        public const int OrderGreenVisualizer = int.MinValue;
        #endregion

        #region Snap Calculator
        /// <summary>
        /// The snap calculator at int.MinValue is followed by CIFS, custom application, database
        /// and Exchange sizing at +10 to +40.
        /// </summary>
        public const int OrderSnapCalcWizard = int.MinValue;
        #endregion

        #region CIFS Sizing
        public const int OrderCIFSSizing = int.MinValue + 10;
        #endregion

        #region Custom Application Sizing
        public const int OrderCustomApplicationsSizing = int.MinValue + 20;
        #endregion

        #region Database Sizing
        public const int OrderDatabaseSizing = int.MinValue + 30;
        #endregion

        #region Exchange Sizing
        public const int OrderExchangeSizing = int.MinValue + 40;
        #endregion

        #region Org Chart Builder
        /// <summary>
        /// The org chart builder and the solution comparison report both use int.MinValue, and the
        /// capacity comparison report at +10 sorts after them.
        /// </summary>
        public const int OrderOrgChartBuilder = int.MinValue;
        #endregion

        #region Solution Comparison Report
        public const int OrderSolutionComparisonReport = int.MinValue;
        #endregion
        #region Capacity Comparison Report
        public const int OrderCapacityComparisonReport = int.MinValue + 10;
        #endregion
    }
}
