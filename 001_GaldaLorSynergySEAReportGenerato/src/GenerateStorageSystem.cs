/*
 * Builds one StorageSystem summary per controller row of the imported model. Each summary copies
 * the controller's identity fields, then fills volumes, aggregates, disk counts and licences from
 * the model rows whose controller reports the same imported system ID. Every summary gets the same
 * generation timestamp.
 */
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.SEA.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GaldaLor.Synergy.SEA.ReportGenerator
{
    public class GenerateStorageSystem
    {
        private PortableModel Model { get; set; }

       /// <summary>
        /// Initializes a new instance of the <see cref="GenerateStorageSystem" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public GenerateStorageSystem(GaldaLor.Synergy.Model.Portability.PortableModel source, DateTime asupGenerateDateTime)
        {
            Model = source;
            StorageSystems = new ObservableCollection<StorageSystem>();
            foreach (PortableModel.ControllerRow controller in Model.Controller)
            {
                StorageSystem storageSystem = new StorageSystem();
                storageSystem.HostName = controller.Name;
                storageSystem.SystemId = controller.ImportedSystemID;
                storageSystem.SerialNumber = controller.ImportedSerialNumber;
                storageSystem.Version = controller.StorageSystemRow.ImportedOperatingSystemVersion;
                storageSystem.Model = controller.StorageSystemRow.ImportedModel;
                storageSystem.GenerationDate = asupGenerateDateTime;

                // Matching is by ImportedSystemID rather than by row reference, so a controller
                // picks up every volume, aggregate and disk row that reports its system ID.
                storageSystem.CreateVolumes(Model.Volume.Where(vol => vol.ControllerRow.ImportedSystemID.Equals(controller.ImportedSystemID)));
                storageSystem.CreateAggregates(Model.Aggregate.Where(aggr => aggr.ControllerRow.ImportedSystemID.Equals(controller.ImportedSystemID)));
                // Disk rows with no controller are left out of every system's counts.
                storageSystem.PopulateDiskDetails(Model.DiskDrive.Where(disk => 
                    disk.ControllerRow != null && disk.ControllerRow.ImportedSystemID.Equals(controller.ImportedSystemID)));
                // A controller whose licence text is null gets no licences added.
                if (!controller.IsCommaDelimitedLicensesNull())
                {
                    storageSystem.PopulateLicenses(controller.CommaDelimitedLicenses);
                }

                StorageSystems.Add(storageSystem);
            }
        }

        public ObservableCollection<StorageSystem> StorageSystems { get; set; }
    }
}
