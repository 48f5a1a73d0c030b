/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives AggregateLimitFinder when
 * PostSharp weaves the assembly: a set to the value a property already has does nothing, any other
 * set raises PropertyChanged for the property and the names its AlsoNotifyForDerivedProperties
 * lists. Written out because this build does not weave; the aggregate editors follow the limiter
 * through it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath
{
    public partial class AggregateLimitFinder : INotifyPropertyChanged
    {
        private int largestDeficiencyFreeDriveCount;
        private RAIDBounds raidBounds;
        private DeterminesAggregateDriveCountLimitByPlatformAndDrive driveCountLimit;
        private int parityCountPerRaidGroup;
        private int raidSizeMinimum;
        private int raidSizeBestPractice;
        private int raidGroupsAtSelectedRaidSize;
        private int dataDrivesAtSelectedRaidSize;
        private int deficienciesAtSelectedRaidSize;
        private int smallestPossibleDriveCount;
        private int largestPossibleDriveCount;
        private int largestPossibleDriveCountAtSelectedRaidSize;

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetAndNotify<T>(ref T field, T value, params string[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Notify(propertyNames);
        }

        private void Notify(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
