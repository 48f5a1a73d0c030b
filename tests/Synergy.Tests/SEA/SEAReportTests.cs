/*
 * Checks the SEA report generator and the conversion of an imported portable model into storage
 * systems. GenerateReport takes a list of StorageSystem objects and a template path and returns an
 * Aspose.Cells workbook, which the first test saves and reopens to read cells by zero-based row
 * and column. The other tests build PortableModel rows by hand (controller, aggregate, volumes,
 * disks) and turn them into StorageSystem objects through GenerateStorageSystem or CreateVolumes.
 * They then check the derived capacities, flags, licences and disk counts. Each row is created
 * with NewRow, linked to its controller or aggregate and only then added to its table, the pattern
 * the two helpers at the end share.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Aspose.Cells;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.SEA.Model;
using GaldaLor.Synergy.SEA.ReportGenerator;
using Xunit;

namespace GaldaLor.Synergy.Tests.SEA
{
    // AddStorageSystemCommand, SEABehaviorFactory and GenerateFileName hold WPF types (SEAView,
    // Microsoft.Win32.SaveFileDialog) and cannot be loaded under Mono; these tests go through the
    // report generator and the ASUP-model conversion under them.
    public class SEAReportTests
    {
        [Fact]
        public void ReportWorkbookHoldsTheCustomerAndEachSystemsFigures()
        {
            // One system with one volume, one aggregate, one licence and five drives of one size,
            // so each detail sheet gets a row.
            var system = new StorageSystem { HostName = "filer1", SystemId = "1001", SerialNumber = "S1", Model = "FAS3240", Version = "8.1" };
            system.Volumes.Add(new Volume { Name = "vol1", Aggregate = "aggr0", Type = "NAS", SizeInKB = 2048, UsedInKB = 1024, IsThin = true, ThinType = "none", Application = "VMware" });
            system.Aggregates.Add(new Aggregate { Name = "aggr0", IsRaidDP = true, SizeInKB = 4096 });
            system.Licenses.Add(new License { Name = "a_sis", IsLicensed = true });
            system.DiskDetails["450GB"].Data = 5;

            // A fresh folder per run, named by a hyphen-free GUID, holds the template copy and the
            // saved report.
            string dir = Path.Combine(Path.GetTempPath(), "sea-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // GenerateReport takes the folder as the text before the last backslash.
            string templatePath = dir + @"\modeler_Template.xlsx";
            // The template is copied from the DocumentTemplates folder beside the test binaries,
            // so the run works on its own copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DocumentTemplates", "modeler_Template.xlsx"), templatePath);
            var report = new GenerateReport
            {
                TemplatePath = templatePath,
                StorageSystems = new ObservableCollection<StorageSystem> { system },
                CustomerName = "Acme",
                CostPerKW = 0.12
            };

            string saved = Path.Combine(dir, "report.xlsx");
            // The returned workbook is saved and reopened, so the checks read what Aspose.Cells
            // wrote to disk rather than the in-memory object.
            report.GetReport().Save(saved, FileFormatType.Xlsx);
            Workbook workbook = new Workbook(saved);

            Cells summary = workbook.Worksheets["Summary"].Cells;
            // Cells are indexed [row, column] from zero: column 1 of the summary holds the
            // customer name in row 0 and the cost per kW in row 1.
            Assert.Equal("Acme", summary[0, 1].Value);
            Assert.Equal(0.12, summary[1, 1].Value);
            Assert.Null(summary[2, 1].Value); // the therm cost was never set (NaN)
            // Row 5 is expected to hold 2048, the size given to the only volume.
            Assert.Equal(2048d, summary[5, 1].Value);
            Assert.Equal("filer1", workbook.Worksheets["Storage Systems"].Cells[1, 0].Value);
            Assert.Equal("FAS3240", workbook.Worksheets["Storage Systems"].Cells[1, 3].Value);
            Cells volumes = workbook.Worksheets["Volumes"].Cells;
            // Row 0 of the Volumes sheet is its header, so vol1 lands in row 1.
            Assert.Equal("Volume", volumes[0, 1].Value);
            Assert.Equal("vol1", volumes[1, 1].Value);
            Assert.Equal(true, volumes[1, 10].Value);
            Assert.Equal("VMware", volumes[1, 32].Value);
            Assert.Equal(true, workbook.Worksheets["Aggregates"].Cells[1, 3].Value);
            Assert.Equal("450GB", workbook.Worksheets["Disks"].Cells[1, 1].Value);
            Assert.Equal(5d, workbook.Worksheets["Disks"].Cells[1, 2].Value);
            // MaxDataRow 1 means the header and the single 450GB row are all the sheet holds.
            Assert.Equal(1, workbook.Worksheets["Disks"].Cells.MaxDataRow); // sizes without drives are left out
            Assert.Equal("a_sis", workbook.Worksheets["Licenses"].Cells[1, 1].Value);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WithNoSystemsTheBlankWorkbookIsReturnedWithoutReadingTheTemplate()
        {
            // The template path points at no file; the test passing shows GetReport does not open
            // it when the list is empty.
            var report = new GenerateReport { TemplatePath = @"missing\modeler_Template.xlsx", StorageSystems = new ObservableCollection<StorageSystem>() };

            Workbook workbook = report.GetReport();

            Assert.Equal(1, workbook.Worksheets.Count);
            // A MaxDataRow of −1 means the only sheet has no data cells at all.
            Assert.Equal(-1, workbook.Worksheets[0].Cells.MaxDataRow);
        }

        [Fact]
        public void ParsedAsupModelBecomesStorageSystems()
        {
            var model = new PortableModel();
            // AssertNewSystemFromImport adds a controller row for the given model and system id;
            // the row's StorageSystemRow carries the imported OS version.
            PortableModel.ControllerRow controller = model.AssertNewSystemFromImport("FAS3240", "1001");
            controller.Name = "filer1";
            controller.ImportedSerialNumber = "S1";
            controller.StorageSystemRow.ImportedOperatingSystemVersion = "8.1";
            // a_sis carries a plain key, snapmirror an expiry and cifs "expired". The licence
            // check below expects these to come out licensed, licensed but temporary, and
            // unlicensed but temporary.
            controller.CommaDelimitedLicenses = "a_sis=ABC, snapmirror=expires 2 Dec, cifs=expired";

            var aggregate = (PortableModel.AggregateRow)model.Tables["Aggregate"].NewRow();
            aggregate.Name = "aggr0";
            aggregate.ControllerRow = controller;
            aggregate.CommaDelimitedOptions = "raidtype=RAID_DP";
            // Aggregate figures are 500 available, 100 snapshot reserve and 400 used; the
            // converted aggregate is expected to report 600 available.
            aggregate.EncodedConsumptionInformation = new ConsumptionInformation { AvailableForAdditionalData = 500, SizeOfSnapshotReserve = 100, UsedByData = 400 };
            model.Tables["Aggregate"].Rows.Add(aggregate);

            var volume = (PortableModel.VolumeRow)model.Tables["Volume"].NewRow();
            volume.Name = "vol1";
            volume.ControllerRow = controller;
            volume.AggregateRow = aggregate;
            // The only option given is a disabled volume guarantee; the volume is expected to come
            // out thin, with ThinType "none".
            volume.CommaDelimitedOptions = "guarantee=volume(disabled)";
            // Data uses 1000, the reserve is 200 and snapshots use 300. Total used is expected to
            // be 1000 + min(300, 200) = 1200, and data used 900.
            volume.EncodedConsumptionInformation = new ConsumptionInformation { UsedByData = 1000, SizeOfSnapshotReserve = 200, UsedBySnapshots = 300, SizeAfterSnapshotReserve = 2000 };
            model.Tables["Volume"].Rows.Add(volume);
            // Snapshot dates are built relative to today, so the ages the test expects do not
            // depend on the day it runs.
            DateTime tenDaysAgo = DateTime.Today.AddDays(-10);
            // Both names start with "smvi_" and the second is a SnapVault copy; the IsSMVI and
            // IsSnapVault checks rely on this. Months use the invariant three-letter abbreviation
            // regardless of the machine's culture.
            volume.ImportedSnapShots = new[]
            {
                new SnapShotInfo { Name = "smvi_daily", Month = tenDaysAgo.ToString("MMM", CultureInfo.InvariantCulture), Day = tenDaysAgo.Day },
                new SnapShotInfo { Name = "smvi_hourly", Month = DateTime.Today.ToString("MMM", CultureInfo.InvariantCulture), Day = DateTime.Today.Day, SnapVault = true }
            };

            // Three disks are added, but only two are expected in DiskDetails: a data drive
            // counted under 450GB and a dual-parity drive of size zero counted under 36GB.
            AddDisk(model, controller, 428032000m, "data");
            AddDisk(model, controller, 0m, "dparity");
            AddDisk(model, controller, 428032001m, "spare"); // matches no size and has no drive model: not counted

            // A fixed generation date is passed in and expected back unchanged on the system.
            DateTime generated = new DateTime(2012, 5, 1);
            // Single fails unless exactly one system is generated from the one controller.
            StorageSystem system = model.GenerateStorageSystem(generated).Single();

            Assert.Equal("filer1", system.HostName);
            Assert.Equal("FAS3240", system.Model);
            Assert.Equal(generated, system.GenerationDate);
            Aggregate aggr = system.Aggregates.Single();
            Assert.Equal(600, aggr.AvailableInKB);
            Assert.True(aggr.IsRaidDP);
            Volume vol = system.Volumes.Single();
            Assert.Equal(1200, vol.UsedInKB); // snapshot usage capped at the reserve
            Assert.Equal(900, vol.DataUsedInKB);
            Assert.True(vol.IsThin);
            Assert.Equal("none", vol.ThinType);
            Assert.Equal("NAS", vol.Type);
            Assert.Equal(2, vol.NumberOfSnaps);
            // With a snapshot taken today, SnapDays equals the number of days in the year before
            // today, 365 or 366.
            Assert.Equal((DateTime.Today - DateTime.Today.AddYears(-1)).Days, vol.SnapDays); // today's snapshot counts as a year old
            Assert.Equal("VMware", vol.Application);
            Assert.True(vol.IsSMVI);
            Assert.True(vol.IsSnapVault);
            Assert.Equal(new[] { "a_sis:True:False", "snapmirror:True:True", "cifs:False:True" },
                system.Licenses.Select(l => l.Name + ":" + l.IsLicensed + ":" + l.IsTemporary));
            Assert.Equal(1, system.DiskDetails["450GB"].Data);
            Assert.Equal(1, system.DiskDetails["36GB"].Parity);
            // The sum over every size and role is 2, showing that the spare disk is not counted
            // anywhere.
            Assert.Equal(2, system.DiskDetails.Values.Sum(d => d.Data + d.Parity + d.Spare));
        }

        [Fact]
        public void EveryCloneInAListGetsItsCloneFiguresAndALeapDaySnapshotIsAged()
        {
            var model = new PortableModel();
            PortableModel.ControllerRow controller = model.AssertNewSystemFromImport("FAS3240", "1001");
            var aggregate = (PortableModel.AggregateRow)model.Tables["Aggregate"].NewRow();
            aggregate.Name = "aggr0";
            aggregate.ControllerRow = controller;
            model.Tables["Aggregate"].Rows.Add(aggregate);

            // The parent lists its clones as "clone1, clone2", separated by a comma and a space.
            // The checks show that each name in the list is matched, not just the first.
            PortableModel.VolumeRow parent = AddVolume(model, controller, aggregate, "vol1", new ConsumptionInformation { UsedByData = 1000, ClonesName = "clone1, clone2" });
            parent.HasClone = true;
            PortableModel.VolumeRow clone1 = AddVolume(model, controller, aggregate, "clone1", new ConsumptionInformation { UsedByData = 100, UsedIncludingMetadataToMaintainFlexibleVolume = 30, Allocated = 40 });
            // February 29 has no date in most years; the test only asks that such a snapshot still
            // gets a positive age.
            clone1.ImportedSnapShots = new[] { new SnapShotInfo { Name = "nightly", Month = "Feb", Day = 29 } };
            AddVolume(model, controller, aggregate, "clone2", new ConsumptionInformation { UsedByData = 200, UsedIncludingMetadataToMaintainFlexibleVolume = 50, Allocated = 60 });

            var system = new StorageSystem();
            // CreateVolumes is called directly on an empty StorageSystem with every volume row,
            // without going through GenerateStorageSystem.
            system.CreateVolumes(model.Tables["Volume"].Rows.Cast<PortableModel.VolumeRow>());

            Volume first = system.Volumes.Single(v => v.Name == "clone1");
            Volume second = system.Volumes.Single(v => v.Name == "clone2");
            Assert.True(first.IsClone);
            // Clone figures come from each clone's own row:
            // UsedIncludingMetadataToMaintainFlexibleVolume becomes CloneUsedInKB and Allocated
            // becomes CloneAllocatedInKB, giving 30/40 and 50/60.
            Assert.Equal(30, first.CloneUsedInKB);
            Assert.Equal(40, first.CloneAllocatedInKB);
            Assert.Equal(50, second.CloneUsedInKB);
            Assert.Equal(60, second.CloneAllocatedInKB);
            Assert.True(first.SnapDays > 0);
        }

        /// <summary>
        /// Creates a volume row linked to its controller and aggregate, adds it to the Volume table
        /// and returns it, so the caller can set further fields such as HasClone or snapshots.
        /// </summary>
        private static PortableModel.VolumeRow AddVolume(PortableModel model, PortableModel.ControllerRow controller, PortableModel.AggregateRow aggregate, string name, ConsumptionInformation consumption)
        {
            var volume = (PortableModel.VolumeRow)model.Tables["Volume"].NewRow();
            volume.Name = name;
            volume.ControllerRow = controller;
            volume.AggregateRow = aggregate;
            volume.EncodedConsumptionInformation = consumption;
            model.Tables["Volume"].Rows.Add(volume);
            return volume;
        }

        /// <summary>
        /// Adds a drive row with a right-sized capacity in KiB and a role string such as "data",
        /// "dparity" or "spare".
        /// </summary>
        private static void AddDisk(PortableModel model, PortableModel.ControllerRow controller, decimal rightSizedKiB, string role)
        {
            var disk = (PortableModel.DiskDriveRow)model.Tables["DiskDrive"].NewRow();
            disk.ControllerRow = controller;
            disk.ImportedRightSizedCapacity_KiB = rightSizedKiB;
            disk.Role = role;
            model.Tables["DiskDrive"].Rows.Add(disk);
        }
    }
}
