/*
 * Works out how many spare drives a configuration needs from its drive count, raid group count,
 * spares level and entry-level flag. Input setters go through SetAndNotify, and the constructor
 * subscribes My_PropertyChanged to the object's own PropertyChanged event. Each reported change
 * other than to the result itself reruns Recalculate, which stores the new answer in
 * QualifyingSparesRequired. The rule checks drive-count tiers first, then the entry-level flag,
 * then the raid group count.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.CommonMath.Spares
{
    [AutoNotifyPropertyChanged]
    public partial class TR3838SpareCountCalculator : ICalculateSpareDriveRequirements
    {
        public TR3838SpareCountCalculator()
        {
            // Inputs are set before the handler is attached, and Recalculate is then called
            // directly, so the initial result of 0 for zero drives is in place without relying on
            // change events.
            DriveCount = 0;
            RaidGroupCount = 0;
            SparesLevel = SparesLevel.Balanced;
            IsQualifiedEntryLevelSystem = false;

            ((INotifyPropertyChanged)(object)this).PropertyChanged += My_PropertyChanged;

            Recalculate();
        }

        [ExtendedPropertyChanged("SparesLevel", "IsQualifiedEntryLevelSystem", "RaidGroupCount")]
        public int QualifyingSparesRequired { get { return qualifyingSparesRequired; } private set { SetAndNotify(ref qualifyingSparesRequired, value, "QualifyingSparesRequired"); } }

        public int DriveCount { get { return driveCount; } set { SetAndNotify(ref driveCount, value, "DriveCount"); } }

        [DefaultValue(SparesLevel.Balanced)]
        public SparesLevel SparesLevel { get { return sparesLevel; } set { SetAndNotify(ref sparesLevel, value, "SparesLevel"); } }

        [DefaultValue(false)]
        public bool IsQualifiedEntryLevelSystem { get { return isQualifiedEntryLevelSystem; } set { SetAndNotify(ref isQualifiedEntryLevelSystem, value, "IsQualifiedEntryLevelSystem"); } }

        [DefaultValue(0)]
        public int RaidGroupCount { get { return raidGroupCount; } set { SetAndNotify(ref raidGroupCount, value, "RaidGroupCount"); } }

        #region private ("constants")
        /// <summary>
        /// Spare counts per level for each size tier; an undefined SparesLevel value throws
        /// InvalidOperationException when a tier is read.
        /// </summary>
        private int SparesRequiredForBigSystem
        {
            get
            {
                switch (this.SparesLevel)
                {
                    case SparesLevel.Minimum: return 4;
                    case SparesLevel.Balanced: return 6;
                    case SparesLevel.Maximum: return 8;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        private int SparesRequiredForMediumSystem
        {
            get
            {
                switch (this.SparesLevel)
                {
                    case SparesLevel.Minimum: return 2;
                    case SparesLevel.Balanced: return 4;
                    case SparesLevel.Maximum: return 6;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        private int SparesRequiredForSmallSystem
        {
            get
            {
                switch (this.SparesLevel)
                {
                    case SparesLevel.Minimum: return 2;
                    case SparesLevel.Balanced: return 2;
                    case SparesLevel.Maximum: return 4;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Entry-level counts apply only below 300 drives, since DetermineSparesRequirement checks
        /// the drive-count tiers first.
        /// </summary>
        private int SparesRequiredForEntryLevelSystem
        {
            get
            {
                switch (this.SparesLevel)
                {
                    case SparesLevel.Minimum: return 1;
                    case SparesLevel.Balanced: return 2;
                    case SparesLevel.Maximum: return 2;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Fixed at 2 whatever the spares level. For Minimum and Balanced this matches the small
        /// tier, so the raid group count only matters at Maximum (2 versus 4).
        /// </summary>
        private int SparesRequiredForSingleRaidGroup
        {
            get { return 2; }
        }
        #endregion

        #region private ("methods")
        private void Recalculate()
        {
            this.QualifyingSparesRequired = DetermineSparesRequirement();
        }

        /// <summary>
        /// Checked in order: 0 drives gives 0, 1200 or more the big tier, and 300 to 1199 the
        /// medium tier. Below 300 it tries entry-level, then fewer than two raid groups, then the
        /// small tier. For example, 500 drives at Maximum give 6, and 100 drives in one raid group
        /// give 2 at any level.
        /// </summary>
        private int DetermineSparesRequirement()
        {
            if (DriveCount == 0)
                return 0;

            if (DriveCount >= 1200)
                return SparesRequiredForBigSystem;

            if (DriveCount >= 300)
                return SparesRequiredForMediumSystem;

            if (IsQualifiedEntryLevelSystem)
                return SparesRequiredForEntryLevelSystem;

            if (RaidGroupCount < 2)
                return SparesRequiredForSingleRaidGroup;

            return SparesRequiredForSmallSystem;
        }
        #endregion

        private void My_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipping changes to QualifyingSparesRequired keeps the result's own notification
            // from triggering another Recalculate.
            if (e.PropertyName != "QualifyingSparesRequired")
                Recalculate();
        }
    }
}
