/*
 * One storage system as the Storage Efficiency Analyzer reports it: the controller's identity from
 * the imported ASUP, its volumes, aggregates and licences, and drive counts per size label. The
 * size labels are the ones ExtendsStorageSystem buckets disks into.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.SEA.Model
{
    public class StorageSystem
    {
        /// <summary>
        /// The drive size labels, smallest first.
        /// </summary>
        public static readonly string[] DiskSizes = { "36GB", "72GB", "144GB", "250GB", "300GB", "320GB", "450GB", "500GB", "600GB", "750GB", "1000GB", "2000GB" };

        public StorageSystem()
        {
            Volumes = new List<Volume>();
            Aggregates = new List<Aggregate>();
            Licenses = new List<License>();
            DiskDetails = new Dictionary<string, DiskDetail>();
            foreach (string size in DiskSizes)
            {
                DiskDetails.Add(size, new DiskDetail { Size = size });
            }
        }

        public string HostName { get; set; }
        public string SystemId { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string Model { get; set; }
        public DateTime GenerationDate { get; set; }

        public List<Volume> Volumes { get; private set; }
        public List<Aggregate> Aggregates { get; private set; }
        public List<License> Licenses { get; private set; }

        /// <summary>
        /// Drive counts by size label, e.g. DiskDetails["450GB"].
        /// </summary>
        public Dictionary<string, DiskDetail> DiskDetails { get; private set; }
    }
}
