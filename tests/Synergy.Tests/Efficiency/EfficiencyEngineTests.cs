/*
 * Builds efficiency engines with two vendors, one optimized and one un-optimized, and checks what
 * they size for the same workloads. The checks cover drive and system counts, the allocator of
 * sites and pools, when compression may be offered, and turning a sized site into a portable model
 * of systems, shelves and disks. The two helper builders are shared with the other efficiency
 * tests.
 */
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
            // Activator is told to accept a non-public constructor as well as a public one.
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
            // A 4 TiB workload with 20 percent duplication, 10 percent yearly growth and snapshots
            // on, next to the default file-sharing one.
            var database = new GenericUseCase("database") { DataSize_TiB = 4m, InternalDuplication_Percent = 20m, DataGrowthPerYear_Percent = 10m };
            database.WorkloadProvisioningOptions.GaldaLor_SnapshotsEnabled = true;
            engine.AddUseCase(database);
            return engine;
        }

        private static int Drives(ResultsForYearForVendor results)
        {
            // Sums the total drive count over every drive summary line of one vendor's results.
            return results.SummarizeDriveInformation().Sum(d => d.DriveCountSummary.TotalCount);
        }

        [Fact]
        public void OptimizedVendorNeedsFewerDrivesThanUnOptimizedForTheSameWorkloads()
        {
            var engine = EngineWithTwoWorkloads();

            var optimized = engine.GetResultsForYearForGaldaLor(1);
            // The un-optimized vendor is found by its display name among the engine's vendors.
            var unOptimized = engine.GetResultsForVendorForYear(engine.Vendors.Single(v => v.Name == "GaldaLor (un-opt)"), 1);

            Assert.NotNull(optimized);
            Assert.NotNull(unOptimized);
            Assert.True(Drives(optimized) > 0);
            // The message carries both counts, so a failure shows how far apart they were.
            Assert.True(Drives(optimized) < Drives(unOptimized), Drives(optimized) + " vs " + Drives(unOptimized));
            Assert.NotEmpty(optimized.SummarizeStorageSystemInformation());
        }

        [Fact]
        public void AllocatorBuiltFromAnEngineTakesItsWorkloads()
        {
            var engine = EngineWithTwoWorkloads();
            var vendor = engine.Vendors.First();
            // The expected allocator comes straight from a media derivation over the same vendor
            // and use cases for year 1.
            var expected = new MediaDerivationEngine(vendor, engine.UseCases).ProduceSiteAndPoolAllocatorForYear(1);

            var allocator = new SiteAndPoolAllocator(engine, vendor, 1);
            Assert.NotEmpty(allocator.Sites);
            Assert.Equal(expected.MediaRequirements.Count, allocator.MediaRequirements.Count);
        }
    
        [Fact]
        public void CompressionIsOfferedFromOntap801OrAutoOnly()
        {
            var engine = NewEngine();
            engine.Options.DataONTAPVersion = "7.3.1";
            // Compression availability reflects the release set in the options when the use case
            // is added.
            var old = engine.AddUseCase(new FileSharingUseCase("old"));
            Assert.False(old.WorkloadProvisioningOptions.CompressionOptionAvailable);
            Assert.False(old.WorkloadProvisioningOptions.GaldaLor_UseCompression);

            engine.Options.DataONTAPVersion = "Auto";
            var auto = engine.AddUseCase(new FileSharingUseCase("auto"));
            Assert.True(auto.WorkloadProvisioningOptions.CompressionOptionAvailable);
            engine.SetDefaultDedupAndCompressionOptions(auto);
            // Being available does not turn compression on; SetDefaultDedupAndCompressionOptions
            // does.
            Assert.True(auto.WorkloadProvisioningOptions.GaldaLor_UseCompression);
        }

        [Fact]
        public void ModelBuilderTurnsASiteSolutionIntoSystemsShelvesAndDisks()
        {
            var engine = EngineWithTwoWorkloads();
            var site = (GaldaLorSiteSolution)engine.GetResultsForYearForGaldaLor(1).SiteHardwareForAllSites.Single();

            var builder = new GaldaLorModelBuilder();
            builder.AddSolution(site.GaldaLorSolutionDetails);

            Assert.Equal(1, builder.Model.StorageSystem.Rows.Count);
            var system = (GaldaLor.Synergy.Model.Portability.PortableModel.StorageSystemRow)builder.Model.StorageSystem.Rows[0];
            // The imported model name comes from the platform model of the binding kept in the Tag
            // of the site's shared system information.
            Assert.Equal(((GaldaLor.Synergy.Data.DM.BoundPlatformOSRow)site.SiteSharedStorageSystemInformation.Tag).PlatformModelRow.Name, system.ImportedModel);
            int shelves = site.SummarizeShelfInformation().Sum(s => s.TotalShelfCount);
            Assert.Equal(shelves, builder.Model.Shelf.Rows.Count);
            Assert.True(builder.Model.DiskDrive.Rows.Count >= shelves);
            Assert.Throws<ArgumentOutOfRangeException>(() => builder.AddSolution(site.GaldaLorSolutionDetails));
        }
    }
}
