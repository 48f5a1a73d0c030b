/*
 * Exercises Storage Workbench pieces in isolation, each test standing alone.
 * StorageWorkbenchSettings goes through an XmlSerializer round trip. Two ReportSummary values are
 * added with operator +. A platform's own shelf groups are checked against one built from a
 * shelf-drive row it doesn't bind. The E-Series shelf maps are compared, and ChartSeriesBuilder's
 * names, order and values are read. Catalogue rows come from LazyDataManagerLoader.DataManager.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageWorkBench
{
    /// <summary>
    /// The Storage Workbench logic that runs without model objects (Mono can't create them) and
    /// without WPF: the plug-in state's settings XML, the report summary sum, the shelf-group
    /// platform check and the chart series.
    /// </summary>
    public class StorageWorkBenchTests
    {
        [Fact]
        public void SettingsSurviveThePluginStateXmlRoundTrip()
        {
            // Written and read the way StorageWorkBenchBehaviorFactory keeps them in the plug-in state.
            var settings = new StorageWorkbenchSettings();
            // Two distinct keys with opposite flag values, so a swapped, merged or dropped entry
            // would fail one of the asserts.
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            settings.UserWantsAutoAggrBuildForSystem.Add(first, new AutoAggregateBuildSetting { AutoAggregateBuild = true, RootAggregate = false });
            settings.UserWantsAutoAggrBuildForSystem.Add(second, new AutoAggregateBuildSetting { AutoAggregateBuild = false, RootAggregate = true });
            // One serializer covers the whole settings type, including the dictionary keyed by
            // Guid.
            var serializer = new XmlSerializer(typeof(StorageWorkbenchSettings));
            var writer = new StringWriter();
            serializer.Serialize(writer, settings);

            // Reading prohibits DTDs and sets no resolver.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            // The object is deserialized straight from the text the serializer wrote above.
            var restored = (StorageWorkbenchSettings)serializer.Deserialize(XmlReader.Create(new StringReader(writer.ToString()), readerSettings));

            Assert.Equal(2, restored.UserWantsAutoAggrBuildForSystem.Count);
            Assert.True(restored.UserWantsAutoAggrBuildForSystem[first].AutoAggregateBuild);
            Assert.False(restored.UserWantsAutoAggrBuildForSystem[first].RootAggregate);
            Assert.False(restored.UserWantsAutoAggrBuildForSystem[second].AutoAggregateBuild);
            Assert.True(restored.UserWantsAutoAggrBuildForSystem[second].RootAggregate);
        }

        [Fact]
        public void ReportSummariesAddUpAndTheTotalTakesTheDefaultStatuses()
        {
            // DetermineReportSummary adds the per-system summaries into the workspace total this way.
            var a = new ReportSummary { MarketingCapacity_TB = 10m, UsableSize_TiB = 6m, ConfiguredSize_TiB = 4m, UnallocatedCapacity_TB = 1m, NumberofContollers = 2, NumberofShelves = 3, DriveCountSummary = new DriveCountSummary(20, 4), DiskAssignmentStatus = DiskStatus.Over_Drive_Limit.ToString(), SpareDiskStatus = DiskSpareStatus.Insufficient.ToString() };
            // This summary leaves both status strings unset.
            var b = new ReportSummary { MarketingCapacity_TB = 5m, UsableSize_TiB = 3m, ConfiguredSize_TiB = 0m, UnallocatedCapacity_TB = 2m, NumberofContollers = 1, NumberofShelves = 1, DriveCountSummary = new DriveCountSummary(8, 2) };

            // Each numeric field adds up: 10+5=15, 6+3=9, 4+0=4, 1+2=3, controllers 2+1=3, shelves
            // 3+1=4, data drives 20+8=28, parity 4+2=6.
            var total = a + b;

            Assert.Equal(15m, total.MarketingCapacity_TB);
            Assert.Equal(9m, total.UsableSize_TiB);
            Assert.Equal(4m, total.ConfiguredSize_TiB);
            Assert.Equal(3m, total.UnallocatedCapacity_TB);
            Assert.Equal(3, total.NumberofContollers);
            Assert.Equal(4, total.NumberofShelves);
            Assert.Equal(28, total.DriveCountSummary.DataCount);
            Assert.Equal(6, total.DriveCountSummary.ParityCount);
            // Summand a held Over_Drive_Limit and Insufficient, yet the total reads Sufficient and
            // Balanced, so addition does not carry the statuses over.
            Assert.Equal("Sufficient", total.DiskAssignmentStatus);
            Assert.Equal("Balanced", total.SpareDiskStatus);
        }

        [Fact]
        public void APlatformSupportsItsOwnShelfGroupsButNotAShelfDriveItDoesNotBind()
        {
            var platform = LazyDataManagerLoader.DataManager.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 7-Mode"];
            // Up to five proxies come from the platform's own shelf mapping, each with exactly one
            // drive row, and each is wrapped as a ShelfGroup.
            var ownGroups = new ObservableCollection<ShelfGroup>(
                platform.CreateShelfConfigProxyMapping().Values.SelectMany(p => p).Where(p => p.DriveRow.Count() == 1).Take(5).Select(p => new ShelfGroup(p, null)));
            var bound = platform.GetBoundPlatformOsShelfDriveRows().Select(r => r.BoundShelfDriveRow).ToList();
            // The first catalogue shelf-drive row missing from this platform's bound rows. First
            // throws if the platform binds every row.
            var unbound = LazyDataManagerLoader.DataManager.BoundShelfDrive.First(r => !bound.Contains(r));
            var foreignGroup = new ShelfGroup(new ShelfConfigProxy(unbound.DriveRow, unbound.ShelfRow), null);

            Assert.NotEmpty(ownGroups);
            Assert.True(StorageSystemShelfGroupFactory.IsBoundPlatformSupportAllShelfGroupsInSystem(platform, ownGroups));
            // An empty collection passes, since there is no group to reject.
            Assert.True(StorageSystemShelfGroupFactory.IsBoundPlatformSupportAllShelfGroupsInSystem(platform, new ObservableCollection<ShelfGroup>()));
            ownGroups.Add(foreignGroup);
            // One unsupported group makes the whole check false.
            Assert.False(StorageSystemShelfGroupFactory.IsBoundPlatformSupportAllShelfGroupsInSystem(platform, ownGroups));
        }

        [Fact]
        public void TheESeriesPlatformOffersAnExpansionShelfInTheWorkbenchShelfMap()
        {
            // The E-Series platform the workbench lists, and the shelves and drives its own fetch
            // offers a system on it: the embedded DE6600 and the DE1600 expansion shelf.
            var eSeries = GaldaLorSupportedPlatform.GetSupportedESeriesSystems().Single().GetBoundPlatformOSRows().Single();

            // Built by the workbench's own fetch for a new system on the single E-Series platform.
            var map = BoundedShelfDriveForNewSystem.CreateShelfSWBDriveMapForStorageSystem(eSeries);

            // Both the embedded shelf and the expansion shelf appear as keys, compared in sorted
            // order.
            Assert.Equal(new[] { "DE1600", "DE6600" }, map.Keys.OrderBy(k => k));
            Assert.Equal("E-X4041A", Assert.Single(map["DE1600"]).DriveRow.PartNumber);
            // The Shelves tab's map (ShelfSummaryViewModel) holds only the expansion shelf.
            Assert.Equal("DE1600", Assert.Single(eSeries.CreateShelfConfigProxyMapping()).Key);
        }

        [Fact]
        public void DiskCountSeriesListsTheRolesInOrderAndMergesTheSpares()
        {
            // 20 data and 4 parity drives, with spares of 1 and 2 from two sources.
            var counts = new DriveCountSummary(20, 4) { ShelfRoundingSpareCount = 1, PolicyBasedSpareCount = 2 };

            // With false, only Data, Parity and Spares come back, and the two spare counts merge
            // into one Spares value of 1+2=3.
            var series = ChartSeriesBuilder.BuildDiskCountChartSeries(counts, false);

            Assert.Equal(new[] { "Data", "Parity", "Spares" }, series.Select(s => s.ItemName));
            Assert.Equal(new[] { 20m, 4m, 3m }, series.Select(s => s.Value));

            counts.VolumeGroupSpareCount = 2;
            counts.MirrorCount = 24;
            // With the default argument and the added volume-group spare and mirror counts, six
            // series come back in this order.
            Assert.Equal(new[] { "Data", "DDP reserved spares", "Parity", "Spares", "Dedicated", "Mirrored" },
                         ChartSeriesBuilder.BuildDiskCountChartSeries(counts).Select(s => s.ItemName));
            // Null counts still give a series list, and its values sum to zero.
            Assert.Equal(0m, ChartSeriesBuilder.BuildDiskCountChartSeries(null).Sum(s => s.Value));
        }

        [Fact]
        public void CapacitySeriesLeavesOutEmptyRowsAndNamesTheUsableRow()
        {
            // The zero second value produces no row. The remaining rows are Configured at 7,
            // labelled with the unit passed, then Marketed at 12.
            var series = ChartSeriesBuilder.BuildCapacityChartSeries(12m, 0m, 7m, "TiB");
            Assert.Equal(new[] { "Configured (TiB)", "Marketed (TB)" }, series.Select(s => s.ItemName));
            Assert.Equal(new[] { 7m, 12m }, series.Select(s => s.Value));

            // The bool alone picks the first row's label: false gives Estimated, true gives
            // Configured.
            Assert.Equal("Estimated (TB)", ChartSeriesBuilder.BuildCapacityChartSeriesForSingleSystem(12m, 8m, false)[0].ItemName);
            Assert.Equal("Configured (TB)", ChartSeriesBuilder.BuildCapacityChartSeriesForSingleSystem(12m, 8m, true)[0].ItemName);
        }
    }
}
