/*
 * Flattens an aggregate's name, cache drive count, cache drive size and rotational speed into
 * plain properties read through the base class's Fetch in Refresh. GetNewTarget maps each of these
 * properties back to the aggregate property it was read from, so that validation can be redirected
 * to the aggregate itself.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class HybridAggregateSummaryProxy : WiringSummaryProxy<Aggregate>, INeedIndirectValidation
    {

        Aggregate aggr;

        public string Name { get; private set; }
        public decimal Speed { get; private set; }
        public decimal CachedDriveSize { get; private set; }
        public int CachedDriveCount { get; private set; }

        public HybridAggregateSummaryProxy(Aggregate aggr) : base(aggr)
        {
            this.aggr = aggr;
            InitializeObject();
        }

        override protected void Refresh()
        {
            Name = Fetch(a => a.Name);
            CachedDriveCount = Fetch(a => a.IntendedCacheDriveCount);

            DriveSummary summary = Fetch(a => a.IntendedCacheDriveCapacityInfo);
            // Without a cache drive summary, size and speed fall back to zero and the method
            // returns early, while Name and CachedDriveCount keep their fetched values.
            if (summary == null)
            {
                CachedDriveSize = 0;
                Speed = 0;
                return;
            }

            CachedDriveSize = summary.RawMarketingCapacity.Value;
            Speed = summary.RotationalSpeed_kRPM;
        }

        public void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            // Speed and CachedDriveSize both come from IntendedCacheDriveCapacityInfo, so both map
            // to it; a property name missing from the map leaves the target unchanged.
            var swapMap = new Dictionary<string,string>
            {
                {"Name", "Name"},
                {"Speed", "IntendedCacheDriveCapacityInfo"},
                {"CachedDriveSize", "IntendedCacheDriveCapacityInfo"},
                {"CachedDriveCount", "IntendedCacheDriveCount"}
            };
            if (swapMap.ContainsKey(propertyName))
            {
                targetChanger.SetNewTarget(aggr, swapMap[propertyName]);
            }
        }
    }
}
