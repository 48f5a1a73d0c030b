/*
 * Describes the hardware of each site as bullets: the site, then its storage systems, shelves and
 * drives.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class SiteHardwareDescriber
    {
        /// <summary>
        /// Everything is built in the constructor: one bullet per site in input order, holding its
        /// system lines, then its shelf lines, then its drive lines, each written as "count x
        /// item".
        /// </summary>
        public SiteHardwareDescriber(IEnumerable<ISiteHardware> siteHardware)
        {
            Bullets = new List<AbstractBullet>();
            foreach (ISiteHardware site in siteHardware)
            {
                var siteBullet = new AbstractBullet(site.Site.Name);
                foreach (StorageSystemInformation system in site.SummarizeStorageSystemInformation())
                {
                    siteBullet.Add(string.Format("{0} x {1}", system.TotalCount, system.ModelName));
                }
                foreach (DriveAndShelfInformation shelves in site.SummarizeShelfInformation())
                {
                    // For example, 3 shelves with 24 slots each read "3 x 24-drive shelf".
                    siteBullet.Add(string.Format("{0} x {1}-drive shelf", shelves.TotalShelfCount, shelves.ShelfInformation.ExternalDiskCount));
                }
                foreach (DriveInformation drives in site.SummarizeDriveInformation())
                {
                    // The item text is whatever the drive capacity summary's ToString returns.
                    siteBullet.Add(string.Format("{0} x {1}", drives.DriveCountSummary.TotalCount, drives.DriveCapacitySummary));
                }
                Bullets.Add(siteBullet);
            }
        }

        public List<AbstractBullet> Bullets { get; private set; }
    }
}
