/*
 * Builds a DataSet of named DataTables from a ScenarioModel. All the work happens in the
 * constructor: CreateTablesMatchingTemplate calls one private builder per table, each of which
 * queries one kind of model object, fills one row per object, and adds its table to
 * TemplateDataset. The isSorted flag decides, for most builders, whether rows follow name order or
 * plain model order. Table names must be unique, because DataSet.Tables.Add rejects a second table
 * with a name it already holds. Some tables are added only when they have rows, while others are
 * always present, even when empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.Util;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    /// <summary>
    /// Turns the scenario model into one DataSet. The dataset is fully built as soon as the
    /// constructor returns, and callers read it through TemplateDataset.
    /// </summary>
    public class BuildDatasetFromModel
    {
        /// <summary>
        /// Source of every row. Builders query it with OfType&lt;T&gt;() and through its
        /// StorageSystems and Hosts collections.
        /// </summary>
        private ScenarioModel model;
        /// <summary>
        /// When true, most builders order rows by controller, cluster, volume or object name. When
        /// false they keep the order the model yields. A few builders sort no matter what this flag
        /// says.
        /// </summary>
        private bool isSorted;

        /// <summary>
        /// Both fields must be assigned before CreateTablesMatchingTemplate runs, because every
        /// builder reads them while the constructor is still executing.
        /// </summary>
        public BuildDatasetFromModel(ScenarioModel model, bool isSorted)
        {
            this.model = model;
            this.isSorted = isSorted;
            // The dataset has to exist before the builders run, since each of them adds its
            // finished table to it.
            TemplateDataset = new DataSet();
            CreateTablesMatchingTemplate();
        }

        /// <summary>
        /// Receives its tables only during construction. The setter is private, so callers get a
        /// dataset that is already populated.
        /// </summary>
        public DataSet TemplateDataset { get; private set; }

        /// <summary>
        /// Calls every builder once, so each table name is added exactly once. Adding a builder
        /// whose table name is already used makes DataSet.Tables.Add throw DuplicateNameException
        /// and stops construction. The order of these calls decides the order of tables in
        /// TemplateDataset.Tables.
        /// </summary>
        private void CreateTablesMatchingTemplate()
        {
            SevenModeSystemTable();
            ClusterONTAPSystemTable();
            ESeriesSystemTable();
            ClusterTable();
            ClusterSwitchTable();
            ClusterDiskAllocationTable();
            DiskAllocationTable();
            ESeriesShelfDetailTable();
            ClusterEnvironmentTable();
            EnvironmentTable();
            ESeriesEnvironmentTable();
            AggregateTable();
            ClusteredOntapAggergateTable();
            ESeriesVolumeGroupTable();
            VServerTable();
            VolumeTable();
            TraditionalVolumeTable();
            CLusteredOntapVolumeTable();
            InfiniteVolumeTable();
            QtreeTable();
            ClusteredOntapQtreeTable();
            LUNTable();
            ClusteredOntapLUNTable();
            CIFSShareTable();
            ClusteredOntapCIFSShareTable();
            NFSExportTable();
            ClusteredOntapNFSExportTable();
            VFilerTable();
            SnapMirrorTable();
            SnapVaultTable();
            HostTable();
            SwitchTable();
            EthernetPortsTable();
            NetworkPortClusteredOntapTable();
            VIFTable();
            LIFTable();
            PhysicalBlockPortTable();
            IGroupTable();
            // Called twice with different flags so that two distinct tables, "HBAView" and "HBA",
            // are built from the same host cards.
            CardsTable(true);
            CardsTable(false);
            AggregateMirroredTable();
            IGroupMappedLunTable();
            SnapManagerForSharePointQtreeTable();
            SnapManagerForSharePointQtreeClusteredTable();
            SnapDriveForWindowsMappedLunTable();
            FabricMetroClusterTable();
            StretchMetroClusterTable();
            // Comes last and adds empty tables that only declare their columns, so lookups by
            // those names still succeed.
            NonExistentTables();
        }

        /// <summary>
        /// The three environment builders split storage systems into three disjoint sets:
        /// clustered, neither clustered nor E-Series, and E-Series. Each set is handed to its own
        /// EnvironmentalCalculator, and ExportEnvDocumentEngine produces the finished table under
        /// the name passed in.
        /// </summary>
        private void ClusterEnvironmentTable()
        {
            var cmodeSystems = model.OfType<StorageSystem>().Where(s => s.IsCMode);
            var environmentalCalculator = new EnvironmentalCalculator(cmodeSystems);
            DataTable environmentDt = ExportEnvDocumentEngine.BuildEnvOutputTable(environmentalCalculator, "EnvironmentalsClustered");
            TemplateDataset.Tables.Add(environmentDt);
        }

        private void EnvironmentTable()
        {
            // A system lands here only if it is neither clustered nor E-Series, so no system is
            // counted in more than one environment table.
            var systems = model.OfType<StorageSystem>().Where(system => system.IsCMode == false
                && system.IsESeries() == false);
            var environmentalCalculator = new EnvironmentalCalculator(systems);
            DataTable environmentDt = ExportEnvDocumentEngine.BuildEnvOutputTable(environmentalCalculator, "Environmentals");
            TemplateDataset.Tables.Add(environmentDt);
        }

        private void ESeriesEnvironmentTable()
        {
            var systems = model.OfType<StorageSystem>().Where(system => system.IsESeries());
            var environmentalCalculator = new EnvironmentalCalculator(systems);
            DataTable environmentDt = ExportEnvDocumentEngine.BuildEnvOutputTable(environmentalCalculator, "EnvironmentalsESeries");
            TemplateDataset.Tables.Add(environmentDt);
        }

        /// <summary>
        /// Lists the switches of every cluster, one row per switch, grouped under the cluster.
        /// Clusters and switches are both ordered by name whatever isSorted says.
        /// </summary>
        private void ClusterSwitchTable()
        {
            DataTable clusterSwitches = AddTable("ClusterSwitch", new[] { "ClusterName", "Name", "Manufacturer", "IPAddress", "Model", "PortCount" });

            // Clusters are sorted by name before the inner loop runs, so all rows for one cluster
            // are contiguous. For example, clusters B and A come out as every switch of A, then
            // every switch of B.
            model.OfType<Cluster>().OrderBy(c => c.Name).ToList()
                .ForEach(c =>
                    {
                        // The switches are gathered across all storage systems of the cluster and
                        // de-duplicated, so a switch shared by two systems yields one row.
                        IEnumerable<Switch> switches = FindClusterSwitches(c);
                        switches.OrderBy(s => s.Name).ToList()
                            .ForEach(s =>
                                {
                                    DataRow row = clusterSwitches.NewRow();
                                    row["ClusterName"] = c.Name;
                                    row["Name"] = s.Name;
                                    row["Manufacturer"] = s.Manufacturer;
                                    row["IPAddress"] = s.IPAddress;
                                    row["Model"] = s.SDSModelName;
                                    // PortCount counts the switch's own Ports collection. The
                                    // FCSwitch table counts ports through the switch's cards
                                    // instead.
                                    row["PortCount"] = s.Ports.Count;
                                    clusterSwitches.Rows.Add(row);
                                });
                    });
            TemplateDataset.Tables.Add(clusterSwitches);
        }

        /// <summary>
        /// Builds the "Filer" table, with one row per controller of a system that is neither
        /// clustered nor E-Series. Rows are always ordered by controller name, and the table is
        /// added even when it has no rows.
        /// </summary>
        private void SevenModeSystemTable()
        {
            IEnumerable<Controller> sevenModeControllers = model.OfType<Controller>().Where(c => c.StorageSystem.IsCMode == false
                && c.StorageSystem.IsESeries() == false);
            DataTable sevenModeSystems = AddTable("Filer", new[] { "Hostname", "Model", "ONTAPVersion", "SerialNumber", "LicenseKey" });
            sevenModeControllers.OrderBy(s => s.Name).ToList()
                .ForEach(controller =>
                    {
                        DataRow row = sevenModeSystems.NewRow();
                        // FillSystemInfo writes LicenseKey for these controllers because their
                        // systems are not clustered, which matches the LicenseKey column declared
                        // just above.
                        FillSystemInfo(controller, row);
                        sevenModeSystems.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(sevenModeSystems);
        }

        /// <summary>
        /// Builds the "ClusteredSystem" table, ordered by cluster name and then controller name. A
        /// controller whose system has no cluster sorts under the empty-string fallback, ahead of
        /// every named cluster. This is one of the tables that can be missing entirely.
        /// </summary>
        private void ClusterONTAPSystemTable()
        {
            IOrderedEnumerable<Controller> clusteredControllers = model.OfType<Controller>().Where(c => c.StorageSystem.IsCMode)
                .OrderBy(c => c.StorageSystem.Cluster.GetValue(cluster => cluster.Name, string.Empty)).ThenBy(c => c.Name);
            // With no clustered controllers, the table is never created. Anything that reads
            // "ClusteredSystem" must therefore handle its absence, unlike "Filer" or
            // "ESeriesSystem".
            if (clusteredControllers.Count() > 0)
            {
                DataTable clusteredSystems = AddTable("ClusteredSystem", new[] { "Hostname", "Model", "ONTAPVersion", "SerialNumber", "Cluster" });
                clusteredControllers.ToList()
                    .ForEach(controller =>
                        {
                            DataRow row = clusteredSystems.NewRow();
                            FillSystemInfo(controller, row);
                            clusteredSystems.Rows.Add(row);
                        });
                // Every controller produces a row, so the count is positive whenever the outer
                // check passed.
                if (clusteredSystems.Rows.Count > 0)
                {
                    TemplateDataset.Tables.Add(clusteredSystems);
                }
            }
        }

        /// <summary>
        /// Builds the "ESeriesSystem" table, ordered by controller name, through
        /// FillESeriesSystemInfo rather than FillSystemInfo. The columns differ: MaxDriveCount
        /// instead of serial and license.
        /// </summary>
        private void ESeriesSystemTable()
        {
            IEnumerable<Controller> eSeriesControllers = model.OfType<Controller>().Where(c => c.StorageSystem.IsESeries());
            DataTable eseriesSystems = AddTable("ESeriesSystem", new[] { "Controller", "Model", "ONTAPVersion", "MaxDriveCount" });
            eSeriesControllers.OrderBy(s => s.Name).ToList()
                .ForEach(controller =>
                    {
                        DataRow row = eseriesSystems.NewRow();
                        FillESeriesSystemInfo(controller, row);
                        eseriesSystems.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(eseriesSystems);
        }

        /// <summary>
        /// Fills the shared columns of a row from either the Filer table or the ClusteredSystem
        /// table. The branch on IsCMode must match the table the row came from: a clustered
        /// controller writes "Cluster" and any other writes "LicenseKey". A row from a table
        /// lacking that column makes the indexer throw ArgumentException.
        /// </summary>
        private void FillSystemInfo(Controller controller, DataRow row)
        {
            // The table declares "Hostname". DataColumnCollection resolves names
            // case-insensitively when there is no exact match, so "HostName" still finds that
            // column.
            row["HostName"] = controller.Name;
            row["Model"] = controller.StorageSystem.ImportedModel;
            // Reads through BoundPlatformIfKnown without a null check, so every controller passed
            // in needs a bound platform with an operating-system release.
            row["ONTAPVersion"] = controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.FullVersionName;
            row["SerialNumber"] = controller.ImportedSerialNumber;

            if (controller.StorageSystem.IsCMode)
            {
                row["Cluster"] = controller.StorageSystem.Cluster.GetValue(c => c.Name, string.Empty);
            }
            else
            {
                // Licenses become one "key:value" line each. Trim removes the final newline, so
                // two licenses give exactly two lines with no trailing blank.
                var sb = new System.Text.StringBuilder();
                controller.Licenses.ToList().ForEach(license => sb.AppendLine(string.Format("{0}:{1}", license.Key, license.Value)));
                row["LicenseKey"] = sb.ToString().Trim();
            }
        }

        /// <summary>
        /// Fills an ESeriesSystem row. Like FillSystemInfo, it requires a bound platform, here for
        /// both the version and MaxDriveCount.
        /// </summary>
        private void FillESeriesSystemInfo(Controller controller, DataRow row)
        {
            row["Controller"] = controller.Name;
            row["Model"] = controller.StorageSystem.ImportedModel;
            row["ONTAPVersion"] = controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.FullVersionName;
            row["MaxDriveCount"] = controller.StorageSystem.BoundPlatformIfKnown.MaxDriveCount;
        }

        /// <summary>
        /// Builds "ClusterInfo", one row per cluster in model order. It always runs, so the table
        /// exists even with no clusters.
        /// </summary>
        private void ClusterTable()
        {
            DataTable clusters = AddTable("ClusterInfo", new[] { "Cluster", "System", "License", "LicenseKey", "IPAddress", "Netmask", "Gateway" });
            model.OfType<Cluster>().ToList()
                .ForEach(cluster =>
                    {
                        DataRow row = clusters.NewRow();
                        // One StringBuilder collects the member system names, one per line and
                        // trimmed. It is then replaced by a fresh one for the licenses, so the two
                        // lists never mix.
                        var sb = new System.Text.StringBuilder();
                        cluster.StorageSystems.ToList().ForEach(system => sb.AppendLine(system.StorageSystemName));
                        row["Cluster"] = cluster.Name;
                        row["System"] = sb.ToString().Trim();
                        row["License"] = cluster.LicenseCode;
                        sb = new System.Text.StringBuilder();
                        cluster.Licenses.ToList().ForEach(license => sb.AppendLine(string.Format("{0}:{1}", license.Key, license.Value)));
                        row["LicenseKey"] = sb.ToString().Trim();
                        // IP address and netmask come from the management LIF through GetValue
                        // with an empty-string fallback. Gateway is read from the cluster itself.
                        row["IPAddress"] = cluster.ManagementLIF.GetValue(l => l.IPAddress, string.Empty);
                        row["Netmask"] = cluster.ManagementLIF.GetValue(l => l.IPNetmask, string.Empty);
                        row["Gateway"] = cluster.Gateway;
                        clusters.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(clusters);
        }

        /// <summary>
        /// The rows for clustered systems go to "DiskAllocationCluster".
        /// PopulateDiskAllocationTable adds the table to the dataset itself, so this method must
        /// not add it again.
        /// </summary>
        private void ClusterDiskAllocationTable()
        {
            DataTable diskAllocations = AddTable("DiskAllocationCluster", new[] { "expController", "DisksAssigned", "DisksAllocated", "Spares", "DiskType", "RawSize" });
            // Sorting by system name happens only when isSorted is set. Otherwise systems keep
            // model order.
            var systemCollection = isSorted
                                       ? model.OfType<StorageSystem>().Where(system => system.IsCMode).OrderBy(system => system.Name)
                                       : model.OfType<StorageSystem>().Where(system => system.IsCMode);
            PopulateDiskAllocationTable(diskAllocations, systemCollection);
        }

        /// <summary>
        /// Same as the clustered variant, but for systems that are neither clustered nor E-Series,
        /// under the table name "DiskAllocation2". Again the callee adds the table.
        /// </summary>
        private void DiskAllocationTable()
        {
            DataTable diskAllocations = AddTable("DiskAllocation2", new[] { "expController", "DisksAssigned", "DisksAllocated", "Spares", "DiskType", "RawSize" });
            var systemCollection = isSorted
                                       ?
                                           model.OfType<StorageSystem>()
                                           .Where(system => system.IsCMode == false && system.IsESeries() == false)
                                           .OrderBy(system => system.Name)
                                       :
                                           model.OfType<StorageSystem>()
                                           .Where(system => system.IsCMode == false && system.IsESeries() == false);
            PopulateDiskAllocationTable(diskAllocations, systemCollection);
        }

        /// <summary>
        /// Lists, for each E-Series system, each distinct shelf model in use. A model shared by two
        /// systems appears once per system, not once overall.
        /// </summary>
        private void ESeriesShelfDetailTable()
        {
            DataTable shelves = AddTable("ESeriesShelves", new[] { "Shelf", "MaxSlots", "StackLimit" });
            var systemCollection = isSorted
                                       ? model.OfType<StorageSystem>().Where(system => system.IsESeries()).OrderBy(system => system.Name)
                                       : model.OfType<StorageSystem>().Where(system => system.IsESeries());
            systemCollection.ToList()
                .ForEach(system =>
                    {
                        // Distinct runs on the ShelfModelIfKnown objects, so ten shelves of one
                        // model give one row. A shelf with no known model would give a null
                        // element here.
                        system.Shelves.Select(s => s.ShelfModelIfKnown)
                            .Distinct()
                            .ToList()
                            .ForEach(shelf =>
                                {
                                    DataRow row = shelves.NewRow();
                                    row["Shelf"] = shelf.ShelfName;
                                    row["MaxSlots"] = shelf.CarrierSlotCount;
                                    // StackLimit is written as an empty string, not left as
                                    // DBNull.
                                    row["StackLimit"] = string.Empty;
                                    shelves.Rows.Add(row);
                                });
                    });
            TemplateDataset.Tables.Add(shelves);
        }

        /// <summary>
        /// Writes one row per distinct drive capacity summary within each system, then adds the
        /// filled table to the dataset. Callers must therefore not add diskAllocations themselves.
        /// For example, a system with 24 drives of one summary and 12 of another yields two rows.
        /// </summary>
        private void PopulateDiskAllocationTable(DataTable diskAllocations, IEnumerable<StorageSystem> collection)
        {
            // Capacities are collected with Distinct, so each group below is guaranteed to contain
            // at least one drive.
            collection.ToList()
                .ForEach(system => system.AllDrives.Select(d => d.CapacitySummary)
                                        .Distinct()
                                        .ToList()
                                        .ForEach(capacity =>
                                            {
                                                DataRow row = diskAllocations.NewRow();
                                                // This query is deferred, so it is re-evaluated by
                                                // each Count and FirstOrDefault call that follows.
                                                var allocatedDisks = system.AllDrives.Where(d => d.CapacitySummary.Equals(capacity));
                                                // Never null, because the capacity came from one of
                                                // this system's drives. That drive supplies the
                                                // container system for GetAllocatedDisks and the
                                                // per-drive raw size.
                                                Drive drive = allocatedDisks.FirstOrDefault();
                                                row["expController"] = system.StorageSystemName;
                                                row["DisksAssigned"] = allocatedDisks.Count();
                                                row["DisksAllocated"] = GetAllocatedDisks(drive);
                                                // Spares are the drives in the group that belong to
                                                // no RAID group. For example, 24 drives with 22 in
                                                // RAID groups give 2.
                                                row["Spares"] = allocatedDisks.Where(d => d.RaidGroup == null).Count();
                                                row["DiskType"] = capacity.ToString();
                                                // Raw size is the per-drive marketing capacity times
                                                // the group size, printed with no decimals and
                                                // suffixed "GB". For example, 900 per drive times 24
                                                // drives gives "21600GB".
                                                row["RawSize"] = string.Format("{0:F0}GB", (decimal)drive.CapacitySummary.RawMarketingCapacity * allocatedDisks.Count());
                                                diskAllocations.Rows.Add(row);
                                            }));
            TemplateDataset.Tables.Add(diskAllocations);
        }

        /// <summary>
        /// Returns one "controller:count" line for each controller in the drive's storage system
        /// that has at least one aggregate holding drives with the same capacity summary as the
        /// given drive. The count covers that controller's aggregates. For example, if controller
        /// n1 holds 10 matching drives across two aggregates and n2 holds none, the result is the
        /// single line "n1:10".
        /// </summary>
        private string GetAllocatedDisks(Drive drive)
        {
            // A drive outside any storage system yields an empty cell instead of a list.
            if (drive.ContainerStorageSystem == null)
            {
                return string.Empty;
            }
            var sb = new System.Text.StringBuilder();
            // The outer filter keeps controllers with a matching aggregate. SelectMany then counts
            // matching drives across all of that controller's aggregates, not only the first one
            // found.
            drive.ContainerStorageSystem.Controllers.Where(controller => controller.Aggregates
                .Where(aggr => aggr.Drives.Where(d => d.CapacitySummary.Equals(drive.CapacitySummary)).Count() > 0).Count() > 0)
            .ToList()
            .ForEach(controller => sb.AppendLine(string.Format("{0}:{1}",
                controller.Name,
                controller.Aggregates.SelectMany(aggr => aggr.Drives.Where(d => d.CapacitySummary.Equals(drive.CapacitySummary))).Count())));
            // Unlike the cluster and license lists, this text is not trimmed, so it ends with a
            // newline.
            return sb.ToString();
        }

        /// <summary>
        /// Builds "AggregateView" from aggregates on systems that are neither clustered nor
        /// E-Series. Traditional volumes are excluded because TraditionalVolumeTable reports those
        /// separately.
        /// </summary>
        private void AggregateTable()
        {
            DataTable aggregates = AddTable("AggregateView", new[] { "expController", "Name", "BlockFormat", "RGSize", "RAIDType", "Disks", "DiskSizeStr", "SnapReserve", "UsableSize", "TotalSize", "SyncMirror", "FlashPool" });
            var collectionToLoad = model.OfType<Aggregate>()
                                        .Where(aggr => aggr.Controller.StorageSystem.IsCMode == false && aggr.Controller.StorageSystem.IsESeries() == false)
                                        .Where(aggr => aggr.IsTradVolume == false);
            var aggregateCollection = isSorted ?
                                          collectionToLoad.OrderBy(aggr => aggr.Controller.Name).ThenBy(aggr => aggr.Name)
                                          :
                                              collectionToLoad;
            aggregateCollection.ToList()
                .ForEach(aggregate =>
                    {
                        DataRow row = aggregates.NewRow();
                        row["expController"] = aggregate.Controller.Name;
                        row["Name"] = aggregate.Name;
                        // Any aggregate type other than Large64Bit, including a volume group, is
                        // reported as "32 bit".
                        row["BlockFormat"] = aggregate.AggrType == AggregateType.Large64Bit ? "64 bit" : "32 bit";
                        row["RGSize"] = aggregate.RaidSize;

                        row["RAIDType"] = aggregate.RAIDType.ToString();
                        // Flash Pool (hybrid) aggregates show per-drive-class counts from
                        // GetAllocatedDisks(Aggregate). Other aggregates show just the total drive
                        // count as text.
                        row["Disks"] = aggregate.IsHybrid ? GetAllocatedDisks(aggregate) : aggregate.Drives.Count.ToString();
                        // Distinct capacity descriptions are joined into one readable phrase by
                        // ToWellFormedEnglishList. A single size appears once, however many drives
                        // share it.
                        row["DiskSizeStr"] = aggregate.Drives.Select(d => d.CapacitySummary.ToString()).Distinct().ToWellFormedEnglishList();
                        row["SnapReserve"] = aggregate.SnapReserve;
                        // The capacity is shown in TiB only when it exceeds one TiB, and otherwise
                        // in GiB, both with two decimals. Because the test is strictly greater
                        // than, exactly 1 TiB prints as "1024.00GiB", and 1.5 TiB prints as
                        // "1.50TiB". DetermineUsableCapacityFromDataDrives is called up to twice
                        // per branch.
                        row["UsableSize"] = (((TiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value > (decimal)1 ? string.Format("{0:F2}TiB", ((TiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value) : string.Format("{0:F2}GiB", ((GiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value));
                        // Same TiB-or-GiB rule as the usable size, applied to the summed yield of
                        // the data drives.
                        row["TotalSize"] = (((TiB)aggregate.SumYieldFromDataDrives()).Value > (decimal)1 ? string.Format("{0:F2}TiB", ((TiB)aggregate.SumYieldFromDataDrives()).Value) : string.Format("{0:F2}GiB", ((GiB)aggregate.SumYieldFromDataDrives()).Value));
                        row["SyncMirror"] = aggregate.IsSyncMirrored.ToString();
                        row["FlashPool"] = aggregate.IsHybrid.ToString();
                        aggregates.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(aggregates);
        }

        /// <summary>
        /// Same column logic as AggregateTable, but for clustered systems, with an extra Cluster
        /// column. Traditional volumes are excluded here as well.
        /// </summary>
        private void ClusteredOntapAggergateTable()
        {
            DataTable aggregates = AddTable("ClusterAggregateView", new[] { "expController", "Cluster", "Name", "BlockFormat", "RGSize", "RAIDType", "Disks", "DiskSizeStr", "SnapReserve", "UsableSize", "TotalSize", "SyncMirror", "FlashPool" });
            var collectionToLoad = model.OfType<Aggregate>().Where(aggr => aggr.IsTradVolume == false && aggr.Controller.StorageSystem.IsCMode);
            var aggregateCollection = isSorted
                                          ? collectionToLoad.OrderBy(aggr => aggr.Controller.Name).ThenBy(aggr => aggr.Name)
                                          : collectionToLoad;
            aggregateCollection.ToList()
                .ForEach(aggregate =>
                    {
                        DataRow row = aggregates.NewRow();
                        row["expController"] = aggregate.Controller.Name;
                        // A clustered system with no cluster falls back to an empty cluster name
                        // through GetValue.
                        row["Cluster"] = aggregate.Controller.StorageSystem.Cluster.GetValue(c => c.Name, string.Empty);
                        row["Name"] = aggregate.Name;
                        row["BlockFormat"] = aggregate.AggrType == AggregateType.Large64Bit ? "64 bit" : "32 bit";
                        row["RGSize"] = aggregate.RaidSize;

                        row["RAIDType"] = aggregate.RAIDType.ToString();
                        row["Disks"] = aggregate.IsHybrid ? GetAllocatedDisks(aggregate) : aggregate.Drives.Count.ToString();
                        row["DiskSizeStr"] = aggregate.Drives.Select(d => d.CapacitySummary.ToString()).Distinct().ToWellFormedEnglishList();
                        row["SnapReserve"] = aggregate.SnapReserve;
                        row["UsableSize"] = (((TiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value > (decimal)1 ? string.Format("{0:F2}TiB", ((TiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value) : string.Format("{0:F2}GiB", ((GiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value));
                        row["TotalSize"] = (((TiB)aggregate.SumYieldFromDataDrives()).Value > (decimal)1 ? string.Format("{0:F2}TiB", ((TiB)aggregate.SumYieldFromDataDrives()).Value) : string.Format("{0:F2}GiB", ((GiB)aggregate.SumYieldFromDataDrives()).Value));
                        row["SyncMirror"] = aggregate.IsSyncMirrored.ToString();
                        row["FlashPool"] = aggregate.IsHybrid.ToString();
                        aggregates.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(aggregates);
        }

        /// <summary>
        /// Lists every aggregate whose type is VolumeGroup, with no filter on system type. The
        /// controller sort applies only when isSorted is set.
        /// </summary>
        private void ESeriesVolumeGroupTable()
        {
            DataTable volumeGroups = AddTable("VolumeGroupView", new[] { "expController", "Name", "RAIDType", "MaxDrive", "MinDrives", "Protection" });
            var collectionToLoad = model.OfType<Aggregate>().Where(aggr => aggr.AggrType == AggregateType.VolumeGroup);
            var volumeGroupCollection = isSorted
                                            ? collectionToLoad.OrderBy(vg => vg.Controller.Name).ThenBy(vg => vg.Name)
                                            : collectionToLoad;
            volumeGroupCollection.ToList()
                .ForEach(volGroup =>
                    {
                        DataRow row = volumeGroups.NewRow();
                        RaidType raidtype = volGroup.RAIDType;
                        row["expController"] = volGroup.Controller.Name;
                        row["Name"] = volGroup.Name;
                        row["RAIDType"] = raidtype.ToString();
                        // DDP groups get the fixed value 30. Every other RAID type takes
                        // MaxDriveCount from the bound platform, which must therefore be known.
                        row["MaxDrive"] = raidtype == RaidType.DDP ? 30 : volGroup.Controller.StorageSystem.BoundPlatformIfKnown.MaxDriveCount;
                        // MinDrives comes from the RAID type alone, through
                        // GetMinimumRaidSizePerGroup, and not from the drives actually present.
                        row["MinDrives"] = raidtype.GetMinimumRaidSizePerGroup();
                        row["Protection"] = string.Empty;
                        volumeGroups.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(volumeGroups);
        }

        /// <summary>
        /// Builds one "class:count" line per drive class present in the aggregate. The count is the
        /// aggregate's intended figure, not the size of the group: SSD takes
        /// IntendedCacheDriveCount and every other class takes IntendedDriveCount. For example, SSD
        /// and SAS drives with intended counts 4 and 20 give the lines "SSD:4" and "SAS:20".
        /// </summary>
        private string GetAllocatedDisks(Aggregate aggregate)
        {
            var sb = new System.Text.StringBuilder();
            // Grouping by DriveClass limits the output to classes that actually have drives, so an
            // intended count whose class has no drives is never printed.
            aggregate.Drives.GroupBy(aggr => aggr.DriveClass).ToList()
                .ForEach(driveClass => sb.AppendLine(string.Format("{0}:{1}",
                    driveClass.Key,
                    driveClass.Key == DriveType.SSD
                        ? aggregate.IntendedCacheDriveCount
                        : aggregate.IntendedDriveCount)));
            return sb.ToString();
        }

        /// <summary>
        /// Builds "VServerView" for every VServer in the model. When sorting is on, rows are
        /// ordered by cluster name and then VServer name, so every VServer needs a cluster.
        /// </summary>
        private void VServerTable()
        {
            DataTable vservers = AddTable("VServerView", new[] { "Name", "Cluster", "expRootAggregate", "expRootVolume", "AllowedProtocols", "NameServerSwitch", "NameMappingSwitch" });
            var collectionToLoad = model.OfType<VServer>();
            var vserverCollection = isSorted
                                        ? collectionToLoad.OrderBy(vserver => vserver.Cluster.Name).ThenBy(vserver => vserver.Name)
                                        : collectionToLoad;
            vserverCollection.ToList()
                .ForEach(vserver =>
                    {
                        DataRow row = vservers.NewRow();
                        row["Name"] = vserver.Name;
                        row["Cluster"] = vserver.Cluster.Name;
                        // The root aggregate is empty when the VServer has no root volume or the
                        // root volume has no aggregate. Both checks are needed before Name is
                        // read.
                        row["expRootAggregate"] = vserver.RootVolume != null && vserver.RootVolume.Aggregate != null ? vserver.RootVolume.Aggregate.Name : string.Empty;
                        row["expRootVolume"] = vserver.RootVolume.GetValue(r => r.Name, string.Empty);
                        var sb = new System.Text.StringBuilder();
                        // Each allowed service becomes one line through its ToString. The text is
                        // left untrimmed.
                        vserver.Services.ToList().ForEach(service => sb.AppendLine(service.ToString()));
                        row["AllowedProtocols"] = sb.ToString();
                        row["NameServerSwitch"] = vserver.NsSwitch;
                        row["NameMappingSwitch"] = vserver.NmSwitch;
                        vservers.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(vservers);
        }

        /// <summary>
        /// Builds "ClusteredFlexvolView" from volumes that have a VServer and an aggregate and
        /// whose ConstituentRole is NotConstituent. When sorted, rows go by cluster, then aggregate
        /// name, then volume name.
        /// </summary>
        private void CLusteredOntapVolumeTable()
        {
            DataTable volumes = AddTable("ClusteredFlexvolView", new[] { "Cluster", "Name", "VServer", "expController", "expAggregate", "provisioning", "expSnapReserve", "FractionalReserve", "expUsableSize", "ExportPolicy", "Autogrow", "IsRoot" });

            // The VServer and Aggregate checks here are what make the unguarded dereferences in
            // the row-filling lambda below hold.
            var collectionToLoad = model.OfType<Volume>().Where(vol => vol.VServer != null
                && vol.Aggregate != null
                && vol.ConstituentRole == ConstituentRoleType.NotConstituent);
            var volumeCollection = isSorted
                                       ? collectionToLoad.OrderBy(vol => vol.VServer.Cluster.Name).ThenBy(vol => vol.Aggregate.Name).ThenBy(vol => vol.Name)
                                       : collectionToLoad;
            volumeCollection.ToList()
                .ForEach(volume =>
                    {
                        DataRow row = volumes.NewRow();
                        row["Cluster"] = volume.VServer.Cluster.Name;
                        row["Name"] = volume.Name;
                        row["VServer"] = volume.VServer.Name;
                        row["expController"] = volume.Aggregate.Controller.Name;
                        // The aggregate is shown qualified by its controller. For example,
                        // controller n1 and aggregate aggr1 give "n1 : aggr1".
                        row["expAggregate"] = string.Format("{0} : {1}", volume.Aggregate.Controller.Name, volume.Aggregate.Name);
                        row["provisioning"] = volume.IsVolumeGuaranteed() ? "Thick" : "Thin";
                        row["expSnapReserve"] = volume.SnapReserve_Pct;
                        row["FractionalReserve"] = volume.FractionalReserve_Pct;
                        row["expUsableSize"] = GetSizeString(volume.VolUsableSize_Byte);
                        // A volume with no export policy is reported as "default".
                        row["ExportPolicy"] = volume.ExportPolicy == null ? "default" : volume.ExportPolicy.Name;
                        // Autogrow shows the value stored under the "state" key when present, and
                        // otherwise "off". An empty settings map also gives "off".
                        row["Autogrow"] = volume.AutoGrowSettings.Count > 0 && volume.AutoGrowSettings.ContainsKey("state") ? volume.AutoGrowSettings["state"] : "off";
                        // A reference comparison with the VServer's root volume marks exactly that
                        // one volume as "yes".
                        row["IsRoot"] = volume.VServer.RootVolume == volume ? "yes" : "no";
                        volumes.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(volumes);
        }

        /// <summary>
        /// Builds "FlexvolView" for volumes on systems that are neither clustered nor E-Series.
        /// Volumes in traditional-volume aggregates and volumes whose ConstituentRole is not
        /// NotConstituent are excluded.
        /// </summary>
        private void VolumeTable()
        {
            DataTable volumes = AddTable("FlexvolView", new[] { "expController", "Name", "expAggregate", "provisioning", "Size", "Unit", "expSnapReserve", "FractionalReserve", "expUsableSize", "Autogrow" });

            var collectionToLoad = model.OfType<Volume>().Where(vol => vol.Aggregate != null
                && vol.Aggregate.Controller.StorageSystem.IsCMode == false
                && vol.Aggregate.Controller.StorageSystem.IsESeries() == false
                && vol.Aggregate.IsTradVolume == false
                && vol.ConstituentRole == ConstituentRoleType.NotConstituent);
            var volumeCollection = isSorted
                                       ? collectionToLoad.OrderBy(vol => vol.Aggregate.Controller.Name).ThenBy(vol => vol.Aggregate.Name).ThenBy(vol => vol.Name)
                                       : collectionToLoad;
            volumeCollection.ToList()
                .ForEach(volume =>
                    {
                        DataRow row = volumes.NewRow();
                        row["expController"] = volume.Aggregate.Controller.Name;
                        row["Name"] = volume.Name;
                        row["expAggregate"] = volume.Aggregate.Name;
                        row["provisioning"] = volume.IsVolumeGuaranteed() ? "Thick" : "Thin";
                        // Provisioned size is rendered by GetSizeString, which already includes
                        // the unit. That is why the separate Unit column stays empty.
                        row["Size"] = GetSizeString(volume.ProvisionedSize_Bytes);
                        row["Unit"] = string.Empty;
                        row["expSnapReserve"] = volume.SnapReserve_Pct;
                        row["FractionalReserve"] = volume.FractionalReserve_Pct;
                        row["expUsableSize"] = GetSizeString(volume.VolUsableSize_Byte);
                        row["Autogrow"] = volume.AutoGrowSettings.Count > 0 && volume.AutoGrowSettings.ContainsKey("state") ? volume.AutoGrowSettings["state"] : "off";
                        volumes.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(volumes);
        }

        /// <summary>
        /// Builds "TraditionalVolume" from aggregates flagged IsTradVolume, across every system
        /// type, using the same Disks and DiskSizeStr rules as the aggregate tables.
        /// </summary>
        private void TraditionalVolumeTable()
        {
            DataTable volumes = AddTable("TraditionalVolume", new[] { "expController", "Name", "RGSize", "RAIDType", "Disks", "DiskSizeStr", "SnapReserve", "UsableSize" });
            var collectionToLoad = model.OfType<Aggregate>().Where(aggr => aggr.IsTradVolume);
            var aggregateCollection = isSorted
                                          ? collectionToLoad.OrderBy(aggr => aggr.Controller.Name).ThenBy(aggr => aggr.Name)
                                          : collectionToLoad;
            aggregateCollection.ToList()
                .ForEach(aggregate =>
                    {
                        DataRow row = volumes.NewRow();
                        row["expController"] = aggregate.Controller.Name;
                        row["Name"] = aggregate.Name;
                        row["RGSize"] = aggregate.RaidSize;
                        row["RAIDType"] = aggregate.RAIDType.ToString();
                        row["Disks"] = aggregate.IsHybrid ? GetAllocatedDisks(aggregate) : aggregate.Drives.Count.ToString();
                        row["DiskSizeStr"] = aggregate.Drives.Select(d => d.CapacitySummary.ToString()).Distinct().ToWellFormedEnglishList();
                        row["SnapReserve"] = aggregate.SnapReserve;
                        // Unlike the aggregate tables, this always reports GiB with two decimals,
                        // even for sizes above one TiB.
                        row["UsableSize"] = string.Format("{0:F2}GiB", ((GiB)aggregate.DetermineUsableCapacityFromDataDrives()).Value);
                        volumes.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(volumes);
        }

        /// <summary>
        /// Builds "InfiniteVolume" rows. When sorted they go by VServer name and then volume name.
        /// </summary>
        private void InfiniteVolumeTable()
        {
            DataTable volumes = AddTable("InfiniteVolume", new[] { "Name", "VServer", "Aggregate", "Cluster", "TotalCapacity", "Unit", "SnapReserve", "UsableSize", "ExportPolicy", "SecurityStyle", "JunctionPath" });
            // Casting to object makes this a plain reference null test, bypassing any == operator
            // the VServer type may define.
            var collectionToLoad = model.OfType<InfiniteVolume>().Where(vol => (object)vol.VServer != null);
            var volumeCollection = isSorted
                                       ? collectionToLoad.OrderBy(vol => vol.VServer.Name).ThenBy(vol => vol.Name)
                                       : collectionToLoad;
            volumeCollection.ToList()
                .ForEach(volume =>
                    {
                        DataRow row = volumes.NewRow();
                        row["Name"] = volume.Name;
                        row["VServer"] = volume.VServer.Name;
                        var sb = new System.Text.StringBuilder();
                        // An infinite volume is reported against every aggregate its VServer uses,
                        // one name per line, trimmed.
                        volume.VServer.GetVServerAggregateList().ToList().ForEach(aggr => sb.AppendLine(aggr.Name));
                        row["Aggregate"] = sb.ToString().Trim();
                        row["Cluster"] = volume.VServer.Cluster.Name;
                        row["TotalCapacity"] = GetSizeString(volume.ProvisionedSize_Bytes);
                        row["Unit"] = string.Empty;
                        row["SnapReserve"] = volume.SnapReserve_Pct;
                        row["UsableSize"] = GetSizeString(volume.VolUsableSize_Byte);
                        row["ExportPolicy"] = volume.ExportPolicy == null ? "default" : volume.ExportPolicy.Name;
                        row["SecurityStyle"] = volume.SecurityStyle;
                        row["JunctionPath"] = volume.JunctionPath;
                        volumes.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(volumes);
        }

        /// <summary>
        /// Builds "QtreeView" from qtrees on systems that are not clustered. Each qtree needs a
        /// volume with an aggregate and controller, because the filter itself walks that chain.
        /// </summary>
        private void QtreeTable()
        {
            DataTable qtrees = AddTable("QtreeView", new[] { "expController", "expVolume", "Name", "SecurityStyle", "expPath" });
            // Both branches apply the same filter. Only the sorted branch adds ordering by
            // controller, then volume, then qtree name.
            var qtreeCollection = isSorted
                                      ?
                                          model.OfType<Qtree>()
                                          .Where(qtree => qtree.Volume.Aggregate.Controller.StorageSystem.IsCMode == false)
                                          .OrderBy(qtree => qtree.Volume.Aggregate.Controller.Name)
                                          .ThenBy(qtree => qtree.Volume.Name)
                                          .ThenBy(qtree => qtree.Name)
                                      :
                                          model.OfType<Qtree>().Where(qtree => qtree.Volume.Aggregate.Controller.StorageSystem.IsCMode == false);
            qtreeCollection.ToList()
                .ForEach(qtree =>
                    {
                        DataRow row = qtrees.NewRow();
                        row["expController"] = qtree.Volume.Aggregate.Controller.Name;
                        row["expVolume"] = qtree.Volume.Name;
                        row["Name"] = qtree.Name;
                        row["SecurityStyle"] = qtree.SecurityStyle;
                        row["expPath"] = qtree.FullPath;
                        qtrees.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(qtrees);
        }

        /// <summary>
        /// Builds "ClusterQtreeView" from qtrees whose volume has a VServer. The cluster is taken
        /// from the controller's storage system rather than from the VServer.
        /// </summary>
        private void ClusteredOntapQtreeTable()
        {
            DataTable qtrees = AddTable("ClusterQtreeView", new[] { "expController", "Cluster", "VServer", "expVolume", "Name", "SecurityStyle", "expPath" });
            // The sort keys follow the controller and volume chain, so each clustered qtree's
            // volume must also have an aggregate.
            var qtreeCollection = isSorted
                                      ?
                                          model.OfType<Qtree>()
                                          .Where(qtree => qtree.Volume.VServer != null)
                                          .OrderBy(qtree => qtree.Volume.Aggregate.Controller.Name)
                                          .ThenBy(qtree => qtree.Volume.Name)
                                          .ThenBy(qtree => qtree.Name)
                                      :
                                          model.OfType<Qtree>().Where(qtree => qtree.Volume.VServer != null);
            qtreeCollection.ToList()
                .ForEach(qtree =>
                    {
                        DataRow row = qtrees.NewRow();
                        row["expController"] = qtree.Volume.Aggregate.Controller.Name;
                        row["Cluster"] = qtree.Volume.Aggregate.Controller.StorageSystem.Cluster.Name;
                        row["VServer"] = qtree.Volume.VServer.Name;
                        row["expVolume"] = qtree.Volume.Name;
                        row["Name"] = qtree.Name;
                        row["SecurityStyle"] = qtree.SecurityStyle;
                        row["expPath"] = qtree.FullPath;
                        qtrees.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(qtrees);
        }

        /// <summary>
        /// Builds "LunView" from LUNs on systems that are not clustered. A LUN is reached either
        /// through its Volume or, when that is null, through its Qtree's volume.
        /// </summary>
        private void LUNTable()
        {
            DataTable luns = AddTable("LunView", new[] { "Name", "expController", "expVolume", "expQtree", "expSize", "LunID", "Reserved", "ThinProvisioned" });
            // Keeps only LUNs whose whole path to a controller is present. Every later expression
            // that takes the Qtree branch when Volume is null depends on this.
            var lunCollection = model.OfType<Lun>()
                                     .Where(lun => lun.Volume != null ? lun.Volume.Aggregate != null && lun.Volume.Aggregate.Controller != null : lun.Qtree != null && lun.Qtree.Volume != null && lun.Qtree.Volume.Aggregate != null && lun.Qtree.Volume.Aggregate.Controller != null);
            // The not-clustered filter appears in both branches, so isSorted changes only the
            // ordering. The second sort key uses the volume name for volume LUNs and the qtree's
            // own name for qtree LUNs.
            lunCollection = isSorted
                                    ? lunCollection
                                          .Where(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.StorageSystem.IsCMode == false : lun.Qtree.Volume.Aggregate.Controller.StorageSystem.IsCMode == false)
                                          .OrderBy(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name)
                                          .ThenBy(lun => lun.Volume != null ? lun.Volume.Name : lun.Qtree.Name)
                                          .ThenBy(lun => lun.RelativePath)
                                    : lunCollection
                                          .Where(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.StorageSystem.IsCMode == false : lun.Qtree.Volume.Aggregate.Controller.StorageSystem.IsCMode == false);
            lunCollection.ToList()
                .ForEach(lun =>
                    {
                        DataRow row = luns.NewRow();
                        row["Name"] = lun.RelativePath;
                        row["expController"] = lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name;
                        row["expVolume"] = lun.Volume != null ? lun.Volume.Name : lun.Qtree.Volume.Name;
                        row["expQtree"] = lun.Qtree != null ? lun.Qtree.Name : string.Empty;
                        row["expSize"] = GetSizeString(lun.Size_Bytes);
                        row["LunID"] = lun.ID;
                        row["Reserved"] = lun.SpaceReservationIsEnabled.ToString();
                        // A LUN is thin-provisioned ("yes") when the volume that holds it,
                        // directly or through its qtree, is not volume-guaranteed.
                        if (lun.Qtree == null)
                        {
                            row["ThinProvisioned"] = lun.Volume.IsVolumeGuaranteed() ? "no" : "yes";
                        }
                        else
                        {
                            row["ThinProvisioned"] = lun.Qtree.Volume.IsVolumeGuaranteed() ? "no" : "yes";
                        }
                        luns.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(luns);
        }

        /// <summary>
        /// Builds "ClusterLunView" from LUNs whose holding volume has a VServer, reached the same
        /// way as in LUNTable.
        /// </summary>
        private void ClusteredOntapLUNTable()
        {
            DataTable luns = AddTable("ClusterLunView", new[] { "Name", "VServer", "expVolume", "expQtree", "expSize", "LunID", "Reserved" });
            // This filter already requires a VServer on the holding volume, so both branches below
            // yield the same set of LUNs.
            var lunCollection = model.OfType<Lun>()
                                     .Where(lun => lun.Volume != null ? lun.Volume.VServer != null && lun.Volume.Aggregate != null && lun.Volume.Aggregate.Controller != null : lun.Qtree != null && lun.Qtree.Volume != null && lun.Qtree.Volume.VServer != null && lun.Qtree.Volume.Aggregate != null && lun.Qtree.Volume.Aggregate.Controller != null);
            lunCollection = isSorted
                                    ? lunCollection
                                          .OrderBy(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name)
                                          .ThenBy(lun => lun.Volume != null ? lun.Volume.Name : lun.Qtree.Name)
                                          .ThenBy(lun => lun.RelativePath)
                                    : lunCollection
                                          .Where(lun => lun.Volume != null ? lun.Volume.VServer != null : lun.Qtree.Volume.VServer != null);
            lunCollection.ToList()
                .ForEach(lun =>
                    {
                        DataRow row = luns.NewRow();
                        row["Name"] = lun.RelativePath;
                        row["VServer"] = lun.Volume != null ? lun.Volume.VServer.Name : lun.Qtree.Volume.VServer.Name;
                        row["expVolume"] = lun.Volume != null ? lun.Volume.Name : lun.Qtree.Volume.Name;
                        row["expQtree"] = lun.Qtree != null ? lun.Qtree.Name : string.Empty;
                        row["expSize"] = GetSizeString(lun.Size_Bytes);
                        row["LunID"] = lun.ID;
                        row["Reserved"] = lun.SpaceReservationIsEnabled.ToString();
                        luns.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(luns);
        }

        /// <summary>
        /// Builds "CIFSShare2" from shares on volumes with an aggregate and no VServer, on systems
        /// that are not clustered. Rows are always ordered by volume name.
        /// </summary>
        private void CIFSShareTable()
        {
            DataTable cifs = AddTable("CIFSShare2", new[] { "expController", "expVolume", "expQtree", "Name", "expFullPath", "ACLList" });
            // The aggregate test runs before the IsCMode test, so the later filter can dereference
            // Aggregate.Controller without a null check.
            model.OfType<CIFSShare>()
                .Where(cif => cif.Volume.Aggregate != null && cif.Volume.VServer == null)
                .OrderBy(cif => cif.Volume.Name)
                .Where(cif => cif.Volume.Aggregate.Controller.StorageSystem.IsCMode == false).ToList()
                .ForEach(cif =>
                    {
                        DataRow row = cifs.NewRow();
                        row["expController"] = cif.Volume.Aggregate.Controller.Name;
                        row["expVolume"] = cif.Volume.Name;
                        row["expQtree"] = cif.Qtree != null ? cif.Qtree.Name : string.Empty;
                        row["Name"] = cif.Name;
                        row["expFullPath"] = cif.FullPath;
                        var sb = new System.Text.StringBuilder();
                        cif.AccessControlList.AclEntries.ToList().ForEach(acl => sb.AppendLine(acl.Name));
                        row["ACLList"] = sb.ToString();
                        cifs.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(cifs);
        }

        /// <summary>
        /// Builds "ClusterCIFSShare" from shares on VServer volumes. Rows are always ordered by
        /// VServer name, and missing aggregate, cluster or qtree values fall back to empty strings
        /// through GetValue.
        /// </summary>
        private void ClusteredOntapCIFSShareTable()
        {
            DataTable cifs = AddTable("ClusterCIFSShare", new[] { "expController", "Cluster", "VServer", "expVolume", "expQtree", "Name", "expFullPath", "ACLList" });
            model.OfType<CIFSShare>().Where(cif => cif.Volume.VServer != null).OrderBy(cif => cif.Volume.VServer.GetValue(v => v.Name, string.Empty)).ToList()
                .ForEach(cif =>
                    {
                        DataRow row = cifs.NewRow();
                        row["expController"] = cif.Volume.Aggregate.GetValue(a => a.Controller.Name, string.Empty);
                        row["Cluster"] = cif.Volume.VServer.GetValue(v => v.Cluster.Name, string.Empty);
                        row["VServer"] = cif.Volume.VServer.GetValue(v => v.Name, string.Empty);
                        row["expVolume"] = cif.Volume.Name;
                        row["expQtree"] = cif.Qtree.GetValue(q => q.Name, string.Empty);
                        row["Name"] = cif.Name;
                        row["expFullPath"] = cif.FullPath;
                        var sb = new System.Text.StringBuilder();
                        cif.AccessControlList.AclEntries.ToList().ForEach(acl => sb.AppendLine(acl.Name));
                        row["ACLList"] = sb.ToString();
                        cifs.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(cifs);
        }

        /// <summary>
        /// Builds "NFSExport", one row per NFSExport in model order. Each export needs a
        /// controller.
        /// </summary>
        private void NFSExportTable()
        {
            DataTable nfsExports = AddTable("NFSExport", new[] { "Hostname", "expFullPath", "ExportString" });
            model.OfType<NFSExport>().ToList()
                .ForEach(nfsExport =>
                    {
                        DataRow row = nfsExports.NewRow();
                        row["Hostname"] = nfsExport.Controller.Name;
                        row["expFullPath"] = nfsExport.FullPath;
                        row["ExportString"] = nfsExport.ExportString;
                        nfsExports.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(nfsExports);
        }

        /// <summary>
        /// Builds "NFSExportPolicy" with one row per rule of every export policy. Rules are
        /// flattened in model order, and each rule needs a VServer and an owning policy.
        /// </summary>
        private void ClusteredOntapNFSExportTable()
        {
            DataTable nfsExportPolicies = AddTable("NFSExportPolicy", new[] { "VServer", "expPolicyName", "expRuleIndex", "expClient", "expRORule", "expRWRule" });
            // SelectMany flattens the rules, so a policy with three rules gives three rows and a
            // policy with none gives no row.
            model.OfType<ExportPolicy>().SelectMany(exp => exp.NfsExportPolicyRules)
                .ToList()
                .ForEach(nfsExportPolicyRule =>
                    {
                        DataRow row = nfsExportPolicies.NewRow();
                        row["VServer"] = nfsExportPolicyRule.VServer.Name;
                        row["expPolicyName"] = nfsExportPolicyRule.ExportPolicy.Name;
                        row["expRuleIndex"] = nfsExportPolicyRule.RuleIndex;
                        row["expClient"] = nfsExportPolicyRule.Clients;
                        row["expRORule"] = nfsExportPolicyRule.Rorule;
                        row["expRWRule"] = nfsExportPolicyRule.Rwrule;
                        nfsExportPolicies.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(nfsExportPolicies);
        }

        /// <summary>
        /// Builds "VFilerView", one row per virtual filer. Filers with no IP space get an empty
        /// IPSpace cell.
        /// </summary>
        private void VFilerTable()
        {
            DataTable vfilers = AddTable("VFilerView", new[] { "expController", "VFiler", "IPSpace", "IPAddress", "Protocol" });
            model.OfType<VirtualFiler>().ToList()
                .ForEach(vfiler =>
                    {
                        DataRow row = vfilers.NewRow();
                        var sb = new System.Text.StringBuilder();
                        row["expController"] = vfiler.Controller.Name;
                        row["VFiler"] = vfiler.Name;
                        row["IPSpace"] = vfiler.IPSpace != null ? vfiler.IPSpace.Name : string.Empty;
                        row["IPAddress"] = vfiler.IPAddress;
                        // Allowed protocols are appended in a fixed order: CIFS, FTP, HTTP, ISCSI,
                        // NFS, RSH. A filer allowing NFS and CIFS therefore always shows "CIFS"
                        // before "NFS".
                        if (vfiler.AllowCifsProtocol)
                        {
                            sb.AppendLine("CIFS");
                        }
                        if (vfiler.AllowFtpProtocol)
                        {
                            sb.AppendLine("FTP");
                        }
                        if (vfiler.AllowHttpProtocol)
                        {
                            sb.AppendLine("HTTP");
                        }
                        if (vfiler.AllowIscsiProtocol)
                        {
                            sb.AppendLine("ISCSI");
                        }
                        if (vfiler.AllowNfsProtocol)
                        {
                            sb.AppendLine("NFS");
                        }
                        if (vfiler.AllowRshProtocol)
                        {
                            sb.AppendLine("RSH");
                        }
                        // A filer with no allowed protocol gets an empty string, not DBNull.
                        row["Protocol"] = sb.ToString();
                        vfilers.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(vfilers);
        }

        /// <summary>
        /// Splits SnapMirror relationships into a 7-Mode table and a clustered table, and adds each
        /// only when it has rows. Clustered relationships of type "XDP" are left to SnapVaultTable.
        /// </summary>
        private void SnapMirrorTable()
        {
            // Relationships whose source volume has no VServer count as 7-Mode. Every relationship
            // needs a source volume.
            IEnumerable<SnapMirror> snapMirror7Mode = model.OfType<SnapMirror>().Where(s => s.Source.Volume.VServer == null);
            // Calling Equals on the literal keeps the test valid when RelationshipType is null:
            // such a relationship counts as not "XDP" and stays in this table.
            IEnumerable<SnapMirror> snapMirrorCmode = model.OfType<SnapMirror>().Where(s => s.Source.Volume.VServer != null
                && "XDP".Equals(s.RelationshipType) == false);

            // Shared row filler for the clustered table. Both ends need a VServer with a cluster,
            // and a missing cron job yields an empty Schedule.
            Action<SnapMirror, DataRow> setCModeRowData = (snapMirror, row) =>
            {
                Volume srcVolume = snapMirror.Source.Volume;
                Volume destVolume = snapMirror.Destination.Volume;
                row["srcCluster"] = srcVolume.VServer.Cluster.Name;
                row["srcVServer"] = srcVolume.VServer.Name;
                row["srcVolume"] = srcVolume.Name;
                row["destCluster"] = destVolume.VServer.Cluster.Name;
                row["destVServer"] = destVolume.VServer.Name;
                row["destVolume"] = destVolume.Name;
                row["Type"] = snapMirror.RelationshipType;
                row["Schedule"] = snapMirror.CronJob.GetValue(c => c.Name, string.Empty);
            };

            // With no 7-Mode relationships the "SnapMirror" table is not created at all.
            if (snapMirror7Mode.Any())
            {
                DataTable snapMirrors = AddTable("SnapMirror", new[] { "srcController", "srcVolume", "srcQtree", "destController", "destVolume", "destQtree", "Type", "expSchedule" });
                snapMirror7Mode.ToList()
                .ForEach(snapMirror =>
                    {
                        DataRow row = snapMirrors.NewRow();
                        row["srcController"] = snapMirror.Source.Controller.Name;
                        row["srcVolume"] = snapMirror.Source.Volume.Name;
                        row["srcQtree"] = snapMirror.Source.Qtree.GetValue(q => q.Name, string.Empty);
                        row["destController"] = snapMirror.Destination.Controller.Name;
                        row["destVolume"] = snapMirror.Destination.Volume.Name;
                        row["destQtree"] = snapMirror.Destination.Qtree.GetValue(q => q.Name, string.Empty);
                        row["Type"] = snapMirror.RelationshipType;
                        // The schedule is rebuilt as four space-separated fields: minutes, hours,
                        // day of week, day of month. For example, 0, 2, *, * give "0 2 * *".
                        row["expSchedule"] = string.Format("{0} {1} {2} {3}", snapMirror.SchedMinutes, snapMirror.SchedHours, snapMirror.SchedDOW, snapMirror.SchedDOM);
                        snapMirrors.Rows.Add(row);
                    });
                TemplateDataset.Tables.Add(snapMirrors);
            }

            if (snapMirrorCmode.Any())
            {
                DataTable snapMirrors = AddTable("SnapMirrorCmode", new[] { "srcCluster", "srcVServer", "srcVolume", "destCluster", "destVServer", "destVolume", "Type", "Schedule" });
                snapMirrorCmode.ToList()
                .ForEach(snapMirror =>
                {
                    DataRow row = snapMirrors.NewRow();
                    setCModeRowData(snapMirror, row);
                    snapMirrors.Rows.Add(row);
                });
                TemplateDataset.Tables.Add(snapMirrors);
            }
        }

        /// <summary>
        /// Reports 7-Mode SnapVault objects and clustered "XDP" SnapMirror relationships as two
        /// vault tables, each added only when it has rows.
        /// </summary>
        private void SnapVaultTable()
        {
            // The 7-Mode set is every SnapVault object in the model, with no system-type filter.
            var snapVaults7Mode = model.OfType<SnapVault>();
            // This is the complement of the clustered SnapMirror filter in SnapMirrorTable, so
            // each clustered relationship lands in exactly one of the two tables.
            IEnumerable<SnapMirror> snapVaultsCmode = model.OfType<SnapMirror>().Where(s => s.Source.Volume.VServer != null
                && "XDP".Equals(s.RelationshipType));

            // Source and destination are written as "vserver:volume". For example, VServer vs1 and
            // volume vol1 give "vs1:vol1".
            Action<SnapMirror, DataRow> setCModeRowData = (snapVault, row) =>
            {
                Volume srcVolume = snapVault.Source.Volume;
                Volume destVolume = snapVault.Destination.Volume;
                row["Source"] = string.Format("{0}:{1}", srcVolume.VServer.Name, srcVolume.Name);
                row["Destination"] = string.Format("{0}:{1}", destVolume.VServer.Name, destVolume.Name);
                row["Type"] = snapVault.RelationshipType;
                row["Schedule"] = snapVault.CronJob.GetValue(c => c.Name, string.Empty);
            };

            // The table is created only when the model holds at least one SnapVault. The loop
            // below re-queries the same objects.
            if (snapVaults7Mode.Any())
            {
                DataTable snapVaults = AddTable("SnapVault", new[] { "expSrcPath", "expDestPath" });
                model.OfType<SnapVault>()
                    .ToList()
                    .ForEach(snapVault =>
                {
                    DataRow row = snapVaults.NewRow();
                    row["expSrcPath"] = snapVault.Source.FullPath;
                    row["expDestPath"] = snapVault.Destination.FullPath;
                    snapVaults.Rows.Add(row);
                });
                TemplateDataset.Tables.Add(snapVaults);
            }

            if (snapVaultsCmode.Any())
            {
                DataTable snapVaults = AddTable("SnapVaultCmode", new[] { "Source", "Destination", "Type", "Schedule" });
                snapVaultsCmode.ToList().ForEach(snapMirror =>
                {
                    DataRow row = snapVaults.NewRow();
                    setCModeRowData(snapMirror, row);
                    snapVaults.Rows.Add(row);
                });
                TemplateDataset.Tables.Add(snapVaults);
            }
        }

        /// <summary>
        /// Builds "Host", one row per host in model order.
        /// </summary>
        private void HostTable()
        {
            DataTable hosts = AddTable("Host", new[] { "Hostname", "IPAddress" });
            model.OfType<Host>().ToList()
                .ForEach(host =>
                    {
                        DataRow row = hosts.NewRow();
                        row["Hostname"] = host.Name;
                        row["IPAddress"] = host.IPAddress;
                        hosts.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(hosts);
        }

        /// <summary>
        /// Builds "FCSwitch" from every switch in the model, not only cluster switches.
        /// </summary>
        private void SwitchTable()
        {
            DataTable switches = AddTable("FCSwitch", new[] { "Name", "Manufacturer", "Model", "expPortCount", "IPAddress" });
            model.OfType<Switch>().ToList()
                .ForEach(swtch =>
                    {
                        DataRow row = switches.NewRow();
                        row["Name"] = swtch.Name;
                        row["Manufacturer"] = swtch.Manufacturer;
                        row["Model"] = swtch.SDSModelName;
                        // Port count is the sum of ports across all of the switch's cards.
                        row["expPortCount"] = swtch.Cards.SelectMany(card => card.Ports).Count();
                        // The IP address is shown only for switches that require one.
                        row["IPAddress"] = swtch.RequiresAddress ? swtch.IPAddress : string.Empty;
                        switches.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(switches);
        }

        /// <summary>
        /// Builds "NetworkPortClusteredOntapView" from the network ports of clustered systems,
        /// excluding interface groups themselves. Rows are always ordered by controller and then
        /// port name.
        /// </summary>
        private void NetworkPortClusteredOntapTable()
        {
            DataTable physicalNetworkPorts = AddTable("NetworkPortClusteredOntapView", new[] { "Cluster", "Controller", "Name", "PortType", "Role", "MTU", "InterfaceGroup" });
            // The exclusion compares exact runtime types, so only objects whose type is exactly
            // InterfaceGroup are removed.
            var physicalNetworkPortCollection = model.StorageSystems.Where(s => s.IsCMode).SelectMany(system => system.Controllers)
                .SelectMany(controller => controller.Ports.OfType<INetworkPort>())
                .Where(p => p.GetType() != typeof(InterfaceGroup)).OrderBy(port => port.Controller.Name).ThenBy(port => port.Name);
            physicalNetworkPortCollection.ToList()
                .ForEach(port =>
                    {
                        DataRow row = physicalNetworkPorts.NewRow();
                        // The cast assumes every network port here belongs to a Controller, which
                        // is true because the ports were collected from controllers.
                        var controller = (Controller)port.Controller;
                        row["Cluster"] = controller.StorageSystem.Cluster != null ? controller.StorageSystem.Cluster.Name : string.Empty;
                        row["Controller"] = controller.Name;
                        row["PortType"] = port.Type;
                        row["Role"] = port.Role;
                        row["Name"] = port.Name;
                        // MTU is written only when a configuration exists with a positive size.
                        // Otherwise the cell is empty.
                        row["MTU"] = port.Configuration != null && port.Configuration.MTUSize > 0 ? port.Configuration.MTUSize.ToString() : string.Empty;
                        // Only derivable ports can belong to an interface group. The cell takes
                        // the first such group's name and stays DBNull when there is none.
                        if (port is IDerivableNetworkPort)
                        {
                            var derivablePort = (IDerivableNetworkPort)port;
                            if (derivablePort.DerivedPorts.Where(p => p is InterfaceGroup).Any())
                            {
                                row["InterfaceGroup"] = derivablePort.DerivedPorts.Where(p => p is InterfaceGroup).First().Name;
                            }
                        }
                        physicalNetworkPorts.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(physicalNetworkPorts);
        }

        /// <summary>
        /// Builds "NetworkInterfaceView" from the physical network ports of every system that is
        /// not clustered, E-Series included.
        /// </summary>
        private void EthernetPortsTable()
        {
            DataTable physicalNetworkPorts = AddTable("NetworkInterfaceView", new[] { "expController", "Name", "IPAddress", "NetMask", "PartnerAddress", "expIPSpace", "expVIFMember" });
            // Only PhysicalNetworkPort instances are kept, so VIFs and other derived ports go to
            // their own tables.
            var physicalNetworkPortCollection = model.StorageSystems.Where(s => s.IsCMode == false).SelectMany(system => system.Controllers)
                .SelectMany(controller => controller.Ports.OfType<PhysicalNetworkPort>());
            physicalNetworkPortCollection = isSorted
                                                ? physicalNetworkPortCollection.OrderBy(port => port.Controller.Name).ThenBy(port => port.Name)
                                                : physicalNetworkPortCollection;
            physicalNetworkPortCollection.ToList()
                .ForEach(port =>
                    {
                        DataRow row = physicalNetworkPorts.NewRow();
                        row["expController"] = port.Controller.Name;
                        row["Name"] = port.Name;
                        row["IPAddress"] = port.Configuration != null ? port.Configuration.IPAddress : string.Empty;
                        row["NetMask"] = port.Configuration != null ? port.Configuration.IPNetmask : string.Empty;
                        // Because only non-clustered systems are queried, a port with no IP space
                        // is reported as "default-ipspace".
                        row["expIPSpace"] = port.IPSpace == null ? ((Controller)port.Controller).StorageSystem.IsCMode == true ? " " : "default-ipspace" : port.IPSpace.Name;
                        // A port that is a member of a VIF shows the name of the first VIF derived
                        // from it, and otherwise an empty string.
                        row["expVIFMember"] = port.DerivedPorts.OfType<VIF>().Count() > 0 ? port.DerivedPorts.OfType<VIF>().First().Name : string.Empty;
                        physicalNetworkPorts.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(physicalNetworkPorts);
        }

        /// <summary>
        /// Builds "VIFView" from every VIF in the model. A missing controller or configuration
        /// falls back to empty strings through GetValue.
        /// </summary>
        private void VIFTable()
        {
            DataTable vifs = AddTable("VIFView", new[] { "expController", "Name", "IPAddress", "NetMask", "PartnerAddress", "expIPSpace", "VIFType" });
            // When sorting is on, every VIF needs a controller, since Controller.Name is read
            // directly in the sort key.
            IEnumerable<VIF> vifCollection = isSorted ?
                                                 model.OfType<VIF>().OrderBy(vif => vif.Controller.Name).ThenBy(vif => vif.Name)
                                                 :
                                                     model.OfType<VIF>();
            vifCollection.ToList()
                .ForEach(vif =>
                    {
                        DataRow row = vifs.NewRow();
                        row["expController"] = vif.Controller.GetValue(controller => controller.Name, string.Empty);
                        row["Name"] = vif.Name;
                        row["IPAddress"] = vif.Configuration.GetValue(conf => conf.IPAddress, string.Empty);
                        row["NetMask"] = vif.Configuration.GetValue(conf => conf.IPNetmask, string.Empty);
                        row["VIFType"] = vif.Mode;
                        vifs.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(vifs);
        }

        /// <summary>
        /// Builds "LIFView" from LIFs that have a VServer. When sorted, rows go by VServer name and
        /// then LIF name.
        /// </summary>
        private void LIFTable()
        {
            DataTable lifs = AddTable("LIFView", new[] { "Cluster", "VServer", "Name", "HomeNode", "HomePort", "LIFAddress", "LIFRole" });
            var liffCollection = model.OfType<LIF>().Where(lif => lif.VServer != null);

            liffCollection = isSorted ?
                                 liffCollection.OrderBy(lif => lif.VServer.Name).ThenBy(lif => lif.Name)
                                 :
                                     liffCollection;
            liffCollection.ToList()
                .ForEach(lif =>
                    {
                        DataRow row = lifs.NewRow();
                        row["VServer"] = lif.VServer.Name;
                        row["Cluster"] = lif.VServer.Cluster.Name;
                        row["Name"] = lif.Name;
                        // Home node and port come from the LIF's port through GetValue, so a LIF
                        // without a port gets empty cells.
                        row["HomeNode"] = lif.Port.GetValue(p => p.Controller.Name, string.Empty);
                        row["HomePort"] = lif.Port.GetValue(p => p.Name, string.Empty);
                        row["LIFAddress"] = GetLifAddress(lif);
                        row["LIFRole"] = lif.LIFRole.ToString();
                        lifs.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(lifs);
        }

        /// <summary>
        /// Picks the address shown for a LIF. A block port with a non-blank address wins. Otherwise
        /// the LIF's own IP address is used, followed by "/ mask" when a netmask exists. Otherwise
        /// the result is empty. For example, address A with mask M gives "A / M".
        /// </summary>
        private static string GetLifAddress(LIF lif)
        {
            // A block port whose address is blank falls through to the IP check instead of
            // returning an empty string.
            if (lif.Port is PhysicalBlockPort && !string.IsNullOrWhiteSpace(((PhysicalBlockPort)lif.Port).Address))
            {
                return ((PhysicalBlockPort)lif.Port).Address;
            }
            if (!string.IsNullOrWhiteSpace(lif.IPAddress))
            {
                // With no netmask the mask part is empty, so the result is just the address
                // followed by a single space.
                string mask = string.IsNullOrWhiteSpace(lif.IPNetmask) ? string.Empty : string.Format("/ {0}", lif.IPNetmask);
                return string.Format("{0} {1}", lif.IPAddress, mask);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds "FCPortTarget" from Fibre Channel block ports on cards in slot 0, across all
        /// storage systems and in model order.
        /// </summary>
        private void PhysicalBlockPortTable()
        {
            DataTable physicalBlockPorts = AddTable("FCPortTarget", new[] { "expController", "PortName", "PortMode", "WWPN" });
            // Each port needs a card, because the slot test reads port.Card without a null check.
            var physicalPortCollection = model.StorageSystems.SelectMany(system => system.Controllers)
                .SelectMany(controller => controller.Ports.OfType<PhysicalBlockPort>())
                .Where(port => port.Type == PortType.FibreChannel && port.Card.Slot == 0);

            physicalPortCollection.ToList()
                .ForEach(port =>
                    {
                        DataRow row = physicalBlockPorts.NewRow();
                        row["expController"] = port.Controller.Name;
                        row["PortName"] = port.Name;
                        row["PortMode"] = port.Type;
                        row["WWPN"] = port.Address;
                        physicalBlockPorts.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(physicalBlockPorts);
        }

        /// <summary>
        /// Builds "iGroup2" with one row per initiator group of every controller. NodeList holds
        /// one member per line.
        /// </summary>
        private void IGroupTable()
        {
            DataTable igroups = AddTable("iGroup2", new[] { "expController", "Name", "NodeList" });
            model.StorageSystems.SelectMany(system => system.Controllers)
                .SelectMany(controller => controller.IGroups).ToList()
                .ForEach(igroup =>
                    {
                        DataRow row = igroups.NewRow();
                        row["expController"] = igroup.Controller.Name;
                        row["Name"] = igroup.Name;
                        var sb = new System.Text.StringBuilder();
                        // Members are appended as they are, one per line, and the text is left
                        // untrimmed.
                        igroup.Members.ToList().ForEach(member => sb.AppendLine(member));
                        row["NodeList"] = sb.ToString();
                        igroups.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(igroups);
        }

        /// <summary>
        /// Builds host-card tables. With address true the table is "HBAView" and also carries Model
        /// and Address columns. With false it is "HBA" with only the three shared columns.
        /// </summary>
        private void CardsTable(bool address)
        {
            // The table is created directly instead of through AddTable because its columns depend
            // on the flag.
            var cards = new DataTable(address ? "HBAView" : "HBA");
            cards.Columns.Add("Hostname");
            cards.Columns.Add("HBADescription");
            cards.Columns.Add("Alias");
            if (address)
            {
                cards.Columns.Add("Model");
                cards.Columns.Add("Address");
            }
            // Cards come only from hosts, and each card's Controller is expected to be the host
            // that reports it.
            model.Hosts.SelectMany(host => host.Cards).ToList()
                .ForEach(card =>
                {
                    DataRow row = cards.NewRow();
                    row["Hostname"] = card.Controller.Name;
                    row["HBADescription"] = card.Description;
                    // The alias joins a fixed "SRV" prefix, the host name and the card description
                    // with underscores. For example, host h1 and description d give "SRV_h1_d".
                    row["Alias"] = string.Format("{0}_{1}_{2}", "SRV", card.Controller.Name, card.Description);
                    // The Address column exists only in the "HBAView" variant. Writing it to the
                    // other table would throw, so this check must match the column setup above.
                    if (address)
                    {
                        var sb = new System.Text.StringBuilder();
                        card.Ports.OfType<PhysicalBlockPort>().ToList().ForEach(port => sb.AppendLine(port.Address));
                        card.Ports.OfType<PhysicalNetworkPort>().Where(port => port.Configuration != null && string.IsNullOrEmpty(port.Configuration.IPAddress) == false).ToList()
                            .ForEach(port => sb.AppendLine(port.Configuration.IPAddress));
                        row["Address"] = sb.ToString();
                    }
                    cards.Rows.Add(row);
                });
            TemplateDataset.Tables.Add(cards);
        }

        /// <summary>
        /// Builds "AggregateMirrored" from every SyncMirror aggregate that is not a traditional
        /// volume, across all system types and in model order.
        /// </summary>
        private void AggregateMirroredTable()
        {
            DataTable aggregates = AddTable("AggregateMirrored", new[] { "expController", "Name" });
            model.OfType<Aggregate>().Where(aggr => aggr.IsSyncMirrored && aggr.IsTradVolume == false).ToList()
                .ForEach(aggregate =>
                {
                    DataRow row = aggregates.NewRow();
                    row["expController"] = aggregate.Controller.Name;
                    row["Name"] = aggregate.Name;
                    aggregates.Rows.Add(row);
                });
            TemplateDataset.Tables.Add(aggregates);
        }

        /// <summary>
        /// Fills the "iGroup_LUN" table with LUNs mapped through initiator groups. The table is
        /// created and added by LUNRelatedCommonTable, so this method only looks it up and must not
        /// add it again.
        /// </summary>
        private void IGroupMappedLunTable()
        {
            LUNRelatedCommonTable("iGroup_LUN");
            DataTable igroupMappedLuns = TemplateDataset.Tables["iGroup_LUN"];
            // The shared LUN columns lack an ID, so this table gets one extra column after
            // creation.
            igroupMappedLuns.Columns.Add("ID");
            var lunCollection = model.OfType<Lun>().Where(lun => lun.MappingStyle == Lun.LunMappingStyle.IGROUP_MAPPED_LUN
                && (lun.Volume != null ? lun.Volume.Aggregate != null && lun.Volume.Aggregate.Controller != null : lun.Qtree != null && lun.Qtree.Volume != null && lun.Qtree.Volume.Aggregate != null && lun.Qtree.Volume.Aggregate.Controller != null));
            lunCollection = isSorted ?
                                lunCollection.OrderBy(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name)
                                    .ThenBy(lun => lun.Volume != null ? lun.Volume.Name : lun.Qtree.Name)
                                      .ThenBy(lun => lun.RelativePath)
                                      :
                                          lunCollection;
            lunCollection.ToList()
                .ForEach(lun =>
                    {
                        DataRow row = igroupMappedLuns.NewRow();
                        row["expController"] = lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name;
                        row["expFullPath"] = lun.FullPath;
                        // Only mappings that name an initiator group contribute. Their names are
                        // joined into one readable list.
                        row["MappedTo"] = lun.LunMappings.Where(mapping => mapping.IGroup != null).Select(mapping => mapping.IGroup.Name).ToWellFormedEnglishList();
                        row["ID"] = lun.ID;
                        row["expSize"] = GetSizeString(lun.Size_Bytes);
                        // Keeps only the part of the mount point after the first ":/". A mount
                        // point without it is shown unchanged.
                        row["MountPoint"] = ConvertDriveLetter(lun.MountPoint);
                        igroupMappedLuns.Rows.Add(row);
                    });
        }

        /// <summary>
        /// Builds "SMSP_Qtree" from qtrees whose volume has no VServer. The ONTAP version comes
        /// from each controller's bound platform.
        /// </summary>
        private void SnapManagerForSharePointQtreeTable()
        {
            DataTable qtrees = AddTable("SMSP_Qtree", new[] { "ONTAPVersion", "expController", "Aggregate", "expVolume", "Name" });
            // Sorting reads the controller through the volume's aggregate, so each listed qtree's
            // volume needs an aggregate.
            var qtreeCollection = isSorted
                                    ? model.OfType<Qtree>()
                                        .Where(qtree => qtree.Volume.VServer == null)
                                        .OrderBy(qtree => qtree.Volume.Aggregate.Controller.Name).ThenBy(qtree => qtree.Volume.Name).ThenBy(qtree => qtree.Name)
                                      :
                                          model.OfType<Qtree>().Where(qtree => qtree.Volume.VServer == null);
            qtreeCollection.ToList()
                .ForEach(qtree =>
                    {
                        DataRow row = qtrees.NewRow();
                        row["ONTAPVersion"] = qtree.Volume.Aggregate.Controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.FullVersionName;
                        row["expController"] = qtree.Volume.Aggregate.Controller.Name;
                        row["Aggregate"] = qtree.Volume.Aggregate.Name;
                        row["expVolume"] = qtree.Volume.Name;
                        row["Name"] = qtree.Name;
                        qtrees.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(qtrees);
        }

        /// <summary>
        /// Builds "SMSP_ClusterQtree" from qtrees on VServer volumes. When sorted, rows go by
        /// cluster, VServer, controller, volume and qtree name.
        /// </summary>
        private void SnapManagerForSharePointQtreeClusteredTable()
        {
            DataTable qtrees = AddTable("SMSP_ClusterQtree", new[] { "ONTAPVersion", "Cluster", "VServer", "expController", "Aggregate", "expVolume", "Name" });
            var qtreeCollection = isSorted
                                    ? model.OfType<Qtree>()
                                        .Where(qtree => qtree.Volume.VServer != null)
                                        .OrderBy(qtree => qtree.Volume.VServer.Cluster.Name).ThenBy(qtree => qtree.Volume.VServer.Name).ThenBy(qtree => qtree.Volume.Aggregate.Controller.Name).ThenBy(qtree => qtree.Volume.Name).ThenBy(qtree => qtree.Name)
                                      :
                                          model.OfType<Qtree>().Where(qtree => qtree.Volume.VServer != null);
            qtreeCollection.ToList()
                .ForEach(qtree =>
                    {
                        DataRow row = qtrees.NewRow();
                        row["ONTAPVersion"] = qtree.Volume.Aggregate.Controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.FullVersionName;
                        row["Cluster"] = qtree.Volume.VServer.Cluster.Name;
                        row["VServer"] = qtree.Volume.VServer.Name;
                        row["expController"] = qtree.Volume.Aggregate.Controller.Name;
                        row["Aggregate"] = qtree.Volume.Aggregate.Name;
                        row["expVolume"] = qtree.Volume.Name;
                        row["Name"] = qtree.Name;
                        qtrees.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(qtrees);
        }

        /// <summary>
        /// Fills the "SDW_LUN" table, created by LUNRelatedCommonTable, with LUNs using the
        /// SnapDrive for Windows mapping style. The mount point is split into host and drive parts.
        /// </summary>
        private void SnapDriveForWindowsMappedLunTable()
        {
            // The helper adds the table to the dataset, so this method ends without adding it.
            LUNRelatedCommonTable("SDW_LUN");
            DataTable sdwMappedLuns = TemplateDataset.Tables["SDW_LUN"];

            var lunCollection = model.OfType<Lun>().Where(lun => lun.MappingStyle == Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS);
            lunCollection = isSorted ?
                                lunCollection.OrderBy(lun => lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name).ThenBy(lun => lun.Volume != null ? lun.Volume.Name : lun.Qtree.Volume.Name).ThenBy(lun => lun.RelativePath)
                                      :
                                          lunCollection;
            lunCollection.ToList()
                .ForEach(lun =>
                {
                    DataRow row = sdwMappedLuns.NewRow();
                    row["expController"] = lun.Volume != null ? lun.Volume.Aggregate.Controller.Name : lun.Qtree.Volume.Aggregate.Controller.Name;
                    row["expFullPath"] = lun.FullPath;
                    // MappedTo is the host part of the mount point, before the first ":/". For
                    // example, "h1:/E" gives "h1".
                    row["MappedTo"] = ConvertHost(lun.MountPoint);
                    // A negative size shows "0", which is also what GetSizeString returns for zero
                    // or less.
                    row["expSize"] = lun.Size_Bytes < 0 ? "0" : GetSizeString(lun.Size_Bytes);
                    row["MountPoint"] = ConvertDriveLetter(lun.MountPoint);
                    sdwMappedLuns.Rows.Add(row);
                });
        }

        /// <summary>
        /// The FMC and SMC builders differ only in the type code, which selects both the table
        /// names and the metro-cluster test.
        /// </summary>
        private void FabricMetroClusterTable()
        {
            BuildMetroClusterTable("FMC");
        }

        private void StretchMetroClusterTable()
        {
            BuildMetroClusterTable("SMC");
        }

        /// <summary>
        /// Adds two tables per type code: "&lt;type&gt;Systems" lists matching controllers, and
        /// "&lt;type&gt;ShelfInfo" lists shelves that belong to a stack. For example, "FMC" yields
        /// "FMCSystems" and "FMCShelfInfo".
        /// </summary>
        private void BuildMetroClusterTable(string type)
        {
            var metroCluster = new DataTable(string.Format("{0}Systems", type));
            metroCluster.Columns.Add("ClusterName");
            var controllerCollection = isSorted
                                     ? model.OfType<Controller>().OrderBy(c => c.Name)
                                     : model.OfType<Controller>();
            // Any code other than "FMC" selects stretch metro clusters, so only the two callers'
            // codes give meaningful results.
            controllerCollection.Where(c => type.Equals("FMC") ? c.StorageSystem.IsFabricMetroCluster() : c.StorageSystem.IsStretchMetroCluster()).ToList()
                .ForEach(controller =>
                    {
                        DataRow row = metroCluster.NewRow();
                        // ClusterName is filled with the controller name.
                        row["ClusterName"] = controller.Name;
                        metroCluster.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(metroCluster);

            // Shelf rows are always ordered by storage-system name, regardless of isSorted.
            DataTable metroClusterShelf = AddTable(string.Format("{0}ShelfInfo", type), new[] { "expController", "ID", "POOL", "LOOP" });
            model.OfType<Shelf>().Where(shelf => shelf.Stack != null && (type.Equals("FMC") ? shelf.StorageSystem.IsFabricMetroCluster() : shelf.StorageSystem.IsStretchMetroCluster()))
                .OrderBy(shelf => shelf.StorageSystem.StorageSystemName)
                .ToList()
                .ForEach(shelf =>
                    {
                        DataRow row = metroClusterShelf.NewRow();
                        row["expController"] = shelf.StorageSystem.StorageSystemName;
                        row["ID"] = shelf.Number;
                        // The pool is read from the shelf's first drive, which assumes each listed
                        // shelf holds at least one drive.
                        row["POOL"] = string.Format("Pool {0}", ((Drive)shelf.Drives.FirstOrDefault()).Pool);
                        row["LOOP"] = shelf.Stack != null ? shelf.Stack.Name : string.Empty;
                        metroClusterShelf.Rows.Add(row);
                    });
            TemplateDataset.Tables.Add(metroClusterShelf);
        }

        /// <summary>
        /// Returns the text before the first ":/", or an empty string when the text is null, empty
        /// or lacks that marker. For example, "h1:/E" gives "h1".
        /// </summary>
        public static string ConvertHost(string m)
        {
            if (string.IsNullOrEmpty(m) == false && m.IndexOf(":/") > -1)
            {
                return m.Substring(0, m.IndexOf(":/"));
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the text after the first ":/". Otherwise it returns the input unchanged, so null
        /// stays null and "E" stays "E". For example, "h1:/E" gives "E".
        /// </summary>
        public static string ConvertDriveLetter(string m)
        {
            if (string.IsNullOrEmpty(m) == false && m.IndexOf(":/") > -1)
            {
                return m.Substring(m.IndexOf(":/") + ":/".Length);
            }
            return m;
        }

        /// <summary>
        /// Adds tables that declare columns but receive no rows, so consumers that look them up by
        /// name still find them.
        /// </summary>
        private void NonExistentTables()
        {
            DataTable qtrees = AddTable("Qtree", new[] { "expController", "expPath", "Quota", "QuotaUnit" });
            TemplateDataset.Tables.Add(qtrees);
            DataTable zones = AddTable("Zoning1", new[] { "expSwitch", "Name", "MemberList" });
            TemplateDataset.Tables.Add(zones);
            DataTable smOsSrc = AddTable("OSSV", new[] { "expSrcPath", "expDestPath" });
            TemplateDataset.Tables.Add(smOsSrc);
            DataTable snapVaultSchedules = AddTable("SnapVaultSnapSchedule", new[] { "expController", "expVolume", "SnapName", "expSchedule" });
            TemplateDataset.Tables.Add(snapVaultSchedules);
            // These four LUN tables share the common LUN column set and stay empty.
            LUNRelatedCommonTable("SDU_LUN");
            LUNRelatedCommonTable("SDW_Cluster_LUN");
            LUNRelatedCommonTable("Exchange_LUNs");
            LUNRelatedCommonTable("Oracle_LUNs");
        }

        /// <summary>
        /// Creates a LUN table with the shared columns and adds it to the dataset at once. Callers
        /// that fill it must fetch it from TemplateDataset afterwards.
        /// </summary>
        private void LUNRelatedCommonTable(string tableName)
        {
            DataTable luns = AddTable(tableName, new[] { "expController", "expFullPath", "MappedTo", "expSize", "MountPoint" });
            TemplateDataset.Tables.Add(luns);
        }

        /// <summary>
        /// Renders a byte count in the largest binary unit in which the value reaches at least one,
        /// rounded to a whole number. For example, half a TiB is below one TiB and prints as "512
        /// GiB", and 1.6 TiB prints as "2 TiB".
        /// </summary>
        private string GetSizeString(long sizeInByte)
        {
            // Zero and negative sizes both print as "0", with no unit.
            if (sizeInByte <= 0)
            {
                return "0";
            }
            // Each smaller unit is computed only after the larger one comes out below one.
            decimal sizeInTib = SizeConverter.ConvertByteToSizeInUnit(sizeInByte, "TiB");
            if (sizeInTib < 1)
            {
                decimal sizeInGib = SizeConverter.ConvertByteToSizeInUnit(sizeInByte, "GiB");

                if (sizeInGib < 1)
                {
                    decimal sizeInMib = SizeConverter.ConvertByteToSizeInUnit(sizeInByte, "MiB");

                    return string.Format("{0:F0} MiB", sizeInMib);
                }
                return string.Format("{0:F0} GiB", sizeInGib);
            }
            return string.Format("{0:F0} TiB", sizeInTib);
        }

        /// <summary>
        /// Creates a named table with the given columns, using the default type from
        /// DataColumnCollection.Add(string). It does not add the table to the dataset, so each
        /// caller does that once.
        /// </summary>
        private DataTable AddTable(string tableName, string[] columns)
        {
            var dt = new DataTable(tableName);
            foreach (string column in columns)
            {
                dt.Columns.Add(column);
            }
            return dt;
        }

        /// <summary>
        /// Collects the switches of every storage system in the cluster and removes duplicates, so
        /// a switch shared by several systems of one cluster appears once.
        /// </summary>
        private IEnumerable<Switch> FindClusterSwitches(Cluster cluster)
        {
            return cluster.StorageSystems.SelectMany(system => system.Switches).OrderBy(sw => sw.Name).Distinct();
        }
    }
}
