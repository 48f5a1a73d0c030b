/*
 * Stands in for the capacity and disk-selection screens: the test sets plain properties and calls
 * Raise to tell the bound view models which one changed. Setting a property alone notifies
 * nothing.
 */
using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;

namespace GaldaLor.Synergy.Tests.QuickPlatformSelector
{
    /// <summary>The inputs the QPS screens give, set by the test; Raise tells the bound view models.</summary>
    public class FakeInputs : IExposeTheBasicCapacityRequirement, IExposeTheCapacityRequirementOptions, IExposeTheDiskShelfAndOperatingSystemSelections
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int RequestedCapacity { get; set; }
        public string RequestedCapacityUnits { get; set; }
        public int SANPercent { get; set; }
        public decimal SnapshotReservePercent { get; set; }
        public decimal FractionalReservePercent { get; set; }
        public decimal DeduplicationSavingsPercent { get; set; }
        public DiskShelfAndOperatingSystemSelections Selections { get; set; }

        /// <summary>
        /// The null-conditional call keeps Raise from failing when nothing has subscribed yet.
        /// </summary>
        public void Raise(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
