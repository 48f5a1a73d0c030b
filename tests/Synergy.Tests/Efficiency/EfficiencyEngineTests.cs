using System;
using System.Linq;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using Xunit;

namespace GaldaLor.Synergy.Tests.Efficiency
{
    public class EfficiencyEngineTests
    {
        internal static EfficiencyEngine NewEngine()
        {
            var engine = (EfficiencyEngine)Activator.CreateInstance(typeof(EfficiencyEngine), true);
            engine.Vendors = new IVendor[] { new GaldaLorVendor(), new UnOptimizedGaldaLorVendor() };
            return engine;
        }

        internal static EfficiencyEngine EngineWithTwoWorkloads()
        {
            var engine = NewEngine();
            // DS4243 shelves: 450 GB SAS for the un-optimized side, 2 TB SATA for the optimized one.
            engine.PlatformModelRequests.Add(new PlatformModelRequest { ShelfClass = ShelfClass.MSAS });
            engine.AddUseCase(new FileSharingUseCase());
            var database = new GenericUseCase("database") { DataSize_TiB = 4m, InternalDuplication_Percent = 20m, DataGrowthPerYear_Percent = 10m };
            database.WorkloadProvisioningOptions.GaldaLor_SnapshotsEnabled = true;
            engine.AddUseCase(database);
            return engine;
        }

        private static int Drives(ResultsForYearForVendor results)
        {
            return results.SummarizeDriveInformation().Sum(d => d.DriveCountSummary.TotalCount);
        }

        [Fact]
        public void OptimizedVendorNeedsFewerDrivesThanUnOptimizedForTheSameWorkloads()
        {
            var engine = EngineWithTwoWorkloads();

            var optimized = engine.GetResultsForYearForGaldaLor(1);
            var unOptimized = engine.GetResultsForVendorForYear(engine.Vendors.Single(v => v.Name == "GaldaLor (un-opt)"), 1);

            Assert.NotNull(optimized);
            Assert.NotNull(unOptimized);
            Assert.True(Drives(optimized) > 0);
            Assert.True(Drives(optimized) < Drives(unOptimized), Drives(optimized) + " vs " + Drives(unOptimized));
            Assert.NotEmpty(optimized.SummarizeStorageSystemInformation());
        }
    }
}
