/*
 * Sums capacity figures from one FilerDataSet. Each method selects or looks up rows of the
 * Aggregate, FlexVol, LUN, Qtree or application tables by an ID, turns each row into a size
 * through the WAFL helpers or the DBHelper built on the same dataset, and adds the results up.
 * Controller totals cover every aggregate, volume or LUN of one filer, and the per-aggregate and
 * per-volume methods split a container into its volumes or LUNs. Aggregate usable size is the
 * shared building block for the controller and application totals. Sizes are worked in MB or GB
 * and converted to the requested unit.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Web;
using System.Drawing;

using Synergy;
using Synergy.Core;
using Synergy.Core.Diagnostics;
using Synergy.Utilities;
using Synergy.Core.Common;
using Synergy.Database;
using SynergyModelPE;
using Synergy.Systems.Common;
using SWAPI = SynergyPluginAPI;
using StorageModel.Business;


namespace SDS_Utils
{
    public class SpaceCalculator
    {

        /// <summary>
        /// The dataset every query reads; the class never writes to it.
        /// </summary>
        private SDSPlugin.FilerDataSet filerDS;
        /// <summary>
        /// Built on the same dataset as filerDS, so the sub-container sizes it returns match the
        /// rows read here.
        /// </summary>
        private DBHelper helper;
        public SpaceCalculator(SDSPlugin.FilerDataSet ds)
        {
            filerDS = ds;
            helper = new DBHelper(filerDS);
        }

        /// <summary>
        /// Adds the usable size of every aggregate of the filer to whatever size already holds;
        /// size is not reset, so callers pass zero or a running total. Count is overwritten with
        /// the number of aggregates found, so zero rows leave size unchanged and count at 0.
        /// </summary>
        public void getAggrSpaceByController(int filerid, ref int count, ref double size, string unit = "MB")
        {
            SDSPlugin.FilerDataSet.AggregateRow ar;
            SDSPlugin.FilerDataSet.AggregateRow[] rows;
            double aggrsize = 0;
            rows = (SDSPlugin.FilerDataSet.AggregateRow[])filerDS.Aggregate.Select("filerid = " + filerid);
            count = rows.Length;
            foreach (SDSPlugin.FilerDataSet.AggregateRow loopVar_ar in rows)
            {
                ar = loopVar_ar;
                // AggrUsableSize is called with its MB default here, which is why the total is
                // treated as MB below.
                aggrsize = AggrUsableSize(ar);
                size = size + aggrsize;
            }
            // The whole running total, including any value the caller passed in, is converted once
            // at the end rather than per aggregate.
            if (unit != "MB")
                size = WAFL.ConvertSize(size, "MB", unit);
        }

        /// <summary>
        /// Same pattern as the usable-space total, but each aggregate's raw size comes back in GB,
        /// so the accumulated sum is in GB until the final conversion.
        /// </summary>
        public void getAggrRawSpaceByController(int filerid, ref int count, ref double size, string unit = "MB")
        {
            SDSPlugin.FilerDataSet.AggregateRow ar;
            SDSPlugin.FilerDataSet.AggregateRow[] rows;
            double aggrsize = 0;
            rows = (SDSPlugin.FilerDataSet.AggregateRow[])filerDS.Aggregate.Select("filerid = " + filerid);
            count = rows.Length;
            foreach (SDSPlugin.FilerDataSet.AggregateRow loopVar_ar in rows)
            {
                ar = loopVar_ar;
                aggrsize = getAggrRawGBSize(ar);
                size = size + aggrsize;
            }
            // The check is against GB, not the MB default, so calling with the default unit
            // converts the GB sum to MB.
            if (unit != "GB")
                size = WAFL.ConvertSize(size, "GB", unit);
        }
        /// <summary>
        /// Each volume's size is converted from its own row unit straight into the requested unit
        /// before being added, so rows in mixed units can be summed; size again accumulates onto
        /// the caller's value.
        /// </summary>
        public void getVolSpaceByController(int filerid, ref int count, ref double size, string unit = "MB")
        {
            SDSPlugin.FilerDataSet.FlexVolRow fr;
            SDSPlugin.FilerDataSet.FlexVolRow[] rows;
            rows = (SDSPlugin.FilerDataSet.FlexVolRow[])filerDS.FlexVol.Select("filerid = " + filerid);
            count = rows.Length;
            foreach (SDSPlugin.FilerDataSet.FlexVolRow loopVar_fr in rows)
            {
                fr = loopVar_fr;
                size = size + WAFL.ConvertSize(fr.Size, fr.Unit, unit);
            }
        }
        /// <summary>
        /// Same per-row conversion as the volume total, applied to every LUN row of the filer.
        /// </summary>
        public void getLUNSpaceByController(int filerid, ref int count, ref double size, string unit = "MB")
        {
            SDSPlugin.FilerDataSet.LUNRow lr;
            SDSPlugin.FilerDataSet.LUNRow[] rows;
            rows = (SDSPlugin.FilerDataSet.LUNRow[])filerDS.LUN.Select("filerid = " + filerid);
            count = rows.Length;
            foreach (SDSPlugin.FilerDataSet.LUNRow loopVar_lr in rows)
            {
                lr = loopVar_lr;
                size = size + WAFL.ConvertSize(lr.Size, lr.Unit, unit);
            }
        }
        /// <summary>
        /// Unlike the controller totals, both sums are reset to zero first, so the outputs describe
        /// only this aggregate's volumes.
        /// </summary>
        public void GetFlexvolSpaceByAggr(long AggrID, ref double pSize, ref double gsize, ref long volCount, string unit = "MB")
        {
            pSize = 0;
            gsize = 0;
            SDSPlugin.FilerDataSet.FlexVolRow[] rows;
            rows = (SDSPlugin.FilerDataSet.FlexVolRow[])filerDS.FlexVol.Select("AggregateID = " + AggrID);
            volCount = rows.Length;
            foreach (SDSPlugin.FilerDataSet.FlexVolRow fvr in rows)
            {
                pSize += GetFlexvolProvisionedSpace(fvr, unit);
                gsize += GetFlexvolGuaranteedSpace(fvr, unit);
            }
        }
        /// <summary>
        /// A volume with no guarantee value or a volume guarantee counts its full provisioned space
        /// as guaranteed; any other guarantee value counts as 0.
        /// </summary>
        public double GetFlexvolGuaranteedSpace(SDSPlugin.FilerDataSet.FlexVolRow fr, string unit = "MB")
        {
            if (fr.IsGuaranteeNull() || fr.Guarantee == "volume")
                return GetFlexvolProvisionedSpace(fr, unit);
            else
                return 0;
        }
        /// <summary>
        /// A fixed-size volume reports its own size. An autosized volume reports the MB size of
        /// what it contains, from the helper, grown by the snap reserve fraction: 500 MB with
        /// SnapReserve 0.2 gives 600 MB before conversion.
        /// </summary>
        public double GetFlexvolProvisionedSpace(SDSPlugin.FilerDataSet.FlexVolRow fr, string unit = "MB")
        {
            double result = 0;
            if (fr.AutoSize == false)
                result = WAFL.ConvertSize(fr.Size, fr.Unit, unit);
            else
            {
                result = helper.GetVolumeSubContainerSize_MB(fr.FlexVolID, fr.FractionalReserve, false);
                result = result * (1 + fr.SnapReserve);

                result = WAFL.ConvertSize(result, "MB", unit);
            }
            return result;
        }
        /// <summary>
        /// A LUN's provisioned space is simply its configured size in the requested unit.
        /// </summary>
        public double GetLUNProvisionedSpace(SDSPlugin.FilerDataSet.LUNRow lr, string unit = "MB")
        {
            return WAFL.ConvertSize(lr.Size, lr.Unit, unit);
        }
        /// <summary>
        /// All five outputs accumulate onto the caller's values; only lunCount is overwritten.
        /// fractionReserve is a percentage, and each LUN's Size is in its own row unit before
        /// conversion.
        /// </summary>
        public void getLUNSpaceByVol(int volid, double fractionReserve, ref double pSize, ref double asize, ref double reservedSize, ref long lunCount, ref long snapshotSize, string unit = "MB")
        {
            double percentAllocated;
            SDSPlugin.FilerDataSet.LUNRow lr;
            SDSPlugin.FilerDataSet.LUNRow[] rows;
            rows = (SDSPlugin.FilerDataSet.LUNRow[])filerDS.LUN.Select("volumeID=" + volid);
            lunCount = rows.Length;
            foreach (SDSPlugin.FilerDataSet.LUNRow loopVar_lr in rows)
            {
                lr = loopVar_lr;
                // A missing allocation percentage means the LUN counts as fully allocated;
                // otherwise AllocatedPct 50 on a 200 GB LUN adds 100 GB.
                if (lr.IsAllocatedPctNull())
                    percentAllocated = 1;
                else
                    percentAllocated = System.Convert.ToDouble(lr.AllocatedPct) / 100;
                asize = asize + (WAFL.ConvertSize(lr.Size * percentAllocated, lr.Unit, unit));
                pSize = pSize + GetLUNProvisionedSpace(lr, unit);
                if (lr.SnapForChanges > 0)
                    snapshotSize = (long)System.Math.Round(snapshotSize + (WAFL.ConvertSize((lr.Size * lr.SnapForChanges / 100d), lr.Unit, unit)));
                // Reserve space is counted only for reserved LUNs that also have snapshot change
                // space; 100 GB with fractionReserve 50 adds 50 GB.
                if (lr.Reserved && lr.SnapForChanges > 0)
                    reservedSize = reservedSize + (WAFL.ConvertSize((lr.Size * fractionReserve / 100d), lr.Unit, unit));
            }
        }
        /// <summary>
        /// Walks every storage container tied to the application and adds its size in the
        /// application's own unit; container types not matched below add nothing.
        /// </summary>
        public double getApplicationAllocatedSpace(SDSPlugin.FilerDataSet.ApplicationRow arow)
        {
            double result = 0;

            SDSPlugin.FilerDataSet.LUNRow lr;
            SDSPlugin.FilerDataSet.AggregateRow agr;
            double tempSize;
            SDSPlugin.FilerDataSet.FlexVolRow fvr;
            SDSPlugin.FilerDataSet.QtreeRow qtree;
            SDSPlugin.FilerDataSet.ApplicationStorageRow storage;
            foreach (SDSPlugin.FilerDataSet.ApplicationStorageRow loopVar_storage in arow.GetApplicationStorageRows())
            {
                storage = loopVar_storage;
                string containerType = storage.ContainerType;
                if (containerType == "3")
                {
                    //aggregate
                    agr = filerDS.Aggregate.FindByAggregateID(storage.ContainerID);
                    // The whole usable size of the aggregate counts, not only the part used by the
                    // application.
                    result = result + AggrUsableSize(agr, arow.Unit);
                }
                else if (containerType == "4")
                {
                    //volume
                    fvr = filerDS.FlexVol.FindByFlexVolID(storage.ContainerID);
                    double testSize;
                    // An autosized volume counts the MB size of its contents, while a fixed volume
                    // counts its size minus the snap reserve fraction: 100 GB with SnapReserve 0.2
                    // adds 80 GB.
                    if (fvr.AutoSize == true)
                    {
                        tempSize = helper.GetVolumeSubContainerSize_MB(fvr.FlexVolID, fvr.FractionalReserve, false);
                        result = result + WAFL.ConvertSize(tempSize, "MB", arow.Unit);
                    }
                    else
                    {
                        testSize = fvr.Size * (1 - fvr.SnapReserve);
                        result = result + (WAFL.ConvertSize(testSize, fvr.Unit, arow.Unit));
                    }
                }
                else if (containerType == "6")
                {
                    //luns
                    lr = filerDS.LUN.FindByLUNID(storage.ContainerID);
                    result = result + (WAFL.ConvertSize(lr.Size, lr.Unit, arow.Unit));
                }
                else if (containerType == "5")
                {
                    //qtrees
                    fvr = filerDS.Qtree.FindByQtreeID(storage.ContainerID).FlexVolRow;
                    tempSize = helper.GetVolumeSubContainerSize_MB(fvr.FlexVolID, fvr.FractionalReserve, false);
                    result = result + WAFL.ConvertSize(tempSize, "MB", arow.Unit);
                }
            }
            return result;
        }
        /// <summary>
        /// An unknown aggregate ID yields 0 instead of failing; the ID is cast to int for the
        /// lookup.
        /// </summary>
        public ulong AggrUsableSize(long aggrid, string unit = "MB")
        {
            SDSPlugin.FilerDataSet.AggregateRow agr = filerDS.Aggregate.FindByAggregateID((int)aggrid);
            if (agr == null)
            {
                return 0;
            }
            ulong result = AggrUsableSize(agr, unit);
            return result;
        }
        /// <summary>
        /// Returns 0 for a null row or an advanced layout with no raid groups. Otherwise
        /// WAFL.CalculateDisksUsableSize does the sizing, with the snap reserve percentage passed
        /// as a fraction: 5 becomes 0.05.
        /// </summary>
        public ulong AggrUsableSize(SDSPlugin.FilerDataSet.AggregateRow ar, string unit = "MB")
        {
            ulong result = 0;

            if (ar == null)
            {
                return 0;
            }
            if (ar.AdvRGLayout)
            {
                string RGDiskSize = string.Empty;
                if (ar.GetRaidGroupRows().Length == 0)
                {
                    return 0;
                }

                SDSPlugin.FilerDataSet.RaidGroupRow rg;
                int Disks = 0;
                long diskMinSize;
                long diskMaxSize;
                SDSPlugin.FilerDataSet.RaidGroupDisksRow disk;

                // With the advanced layout each raid group is sized on its own, using its total
                // disk count and the disk size string of its smallest disk, and the group results
                // are added.
                foreach (SDSPlugin.FilerDataSet.RaidGroupRow loopVar_rg in ar.GetRaidGroupRows())
                {
                    rg = loopVar_rg;
                    diskMinSize = 0;
                    diskMaxSize = 0;
                    Disks = 0;
                    foreach (SDSPlugin.FilerDataSet.RaidGroupDisksRow loopVar_disk in rg.GetRaidGroupDisksRows())
                    {
                        disk = loopVar_disk;
                        diskMaxSize = WAFL.helperGetDiskRAWSize_GB(disk.DiskSize, filerDS, ar.FilerRow.ClusterID);
                        Disks += disk.Disks;
                        // The first disk seen, or any smaller one, becomes the group's size, so a
                        // group of 1 TB and 2 TB disks is sized as if all were 1 TB.
                        if (diskMinSize == 0 || diskMinSize > diskMaxSize)
                        {
                            diskMinSize = diskMaxSize;
                            RGDiskSize = disk.DiskSize;
                        }
                    }
                    result = result + WAFL.CalculateDisksUsableSize(ar.FilerRow.ClusterID, RGDiskSize, Disks, rg.RGSize, ar.RAIDType, (double)ar.SnapReserve / 100, ar.SyncMirrored, filerDS, unit, true);
                }

            }
            else
            {
                // Without the advanced layout the aggregate-level disk type, disk count and group
                // size describe the whole aggregate in one call.
                result = WAFL.CalculateDisksUsableSize(ar.FilerRow.ClusterID, ar.DiskType, ar.Disks, ar.RGSize, ar.RAIDType, (double)ar.SnapReserve / 100, ar.SyncMirrored, filerDS, unit, true);

            }
            return result;
        }
        /// <summary>
        /// Returns a boxed long in MB, or a boxed 0 for an unknown ID. Each raid group adds to the
        /// total only when it has at least one disk size; how it adds depends on the filer's
        /// release string.
        /// </summary>
        public object getAggrCapacityMBSize(int aggrid)
        {
            SDSPlugin.FilerDataSet.AggregateRow ar = filerDS.Aggregate.FindByAggregateID(aggrid);
            long result;
            string RGDiskSize;
            int Disks;
            int rgParityCount;
            string ont;
            result = 0;
            if (ar is null)
            {
                return 0;
            }
            ont = ar.FilerRow.ONTAPVersion;
            rgParityCount = 0;
            RGDiskSize = string.Empty;
            Disks = 0;

            SDSPlugin.FilerDataSet.RaidGroupRow rg;
            long diskMinSize, diskMaxSize;
            SDSPlugin.FilerDataSet.RaidGroupDisksRow disk;
            long capMax, capMin;

            foreach (SDSPlugin.FilerDataSet.RaidGroupRow loopVar_rg in ar.GetRaidGroupRows())
            {
                rg = loopVar_rg;
                Disks = 0;
                RGDiskSize = string.Empty;
                // Parity disks per group depend only on the aggregate's RAID type, so the same
                // count is subtracted from every group.
                rgParityCount = (int)WAFL.ParityDisksPerRG(ar.RAIDType);
                diskMinSize = 0;
                diskMaxSize = 0;
                foreach (SDSPlugin.FilerDataSet.RaidGroupDisksRow loopVar_disk in rg.GetRaidGroupDisksRows())
                {
                    disk = loopVar_disk;
                    diskMaxSize = WAFL.helperGetHighCapacitySize_MB(disk.DiskSize, filerDS, rg.AggregateRow.FilerRow.ClusterID);
                    Disks += disk.Disks;
                    // As in AggrUsableSize, the smallest disk, here by its MB capacity, sets the
                    // size used for the whole group.
                    if (diskMinSize == 0 || diskMinSize > diskMaxSize)
                    {
                        diskMinSize = diskMaxSize;
                        RGDiskSize = disk.DiskSize;
                    }
                }
                if (RGDiskSize.Length > 0)
                {
                    capMax = WAFL.helperGetDiskRAWSize_GB(RGDiskSize, filerDS, rg.AggregateRow.FilerRow.ClusterID);
                    capMin = WAFL.helperGetDiskRightSize_MB(RGDiskSize, filerDS, rg.AggregateRow.FilerRow.ClusterID);
                    if (System.Convert.ToBoolean(ont.StartsWith("7.2") | ont.StartsWith("7.1") | ont.StartsWith("7.0")))
                    {
                        // For the older release prefixes every disk, parity included, counts at
                        // the smallest disk's MB capacity.
                        result = result + Disks * diskMinSize;
                    }
                    else if (System.Convert.ToBoolean(ont.StartsWith("7.3") | ont.StartsWith("8.")))
                    {
                        // For the later prefixes parity disks are excluded and the right-sized MB
                        // value is used: 10 disks, 2 parity, 1000 MB adds 8000 MB. A release
                        // string matching neither branch adds nothing for the group.
                        result = result + ((Disks - rgParityCount) * capMin);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Boxes the GB result of the row overload; an unknown ID reaches it as a null row and
        /// gives 0.
        /// </summary>
        public object getAggrRawGBSize(int aggrid)
        {
            SDSPlugin.FilerDataSet.AggregateRow ar = filerDS.Aggregate.FindByAggregateID(aggrid);
            return getAggrRawGBSize(ar);
        }
        /// <summary>
        /// Raw size in GB; a null row gives 0.
        /// </summary>
        public long getAggrRawGBSize(SDSPlugin.FilerDataSet.AggregateRow ar)
        {
            long result = 0;
            if (ar is object & ar != null)
            {
                if (ar.AdvRGLayout)
                {
                    int dmcount = 1;
                    if (ar.SyncMirrored)
                        dmcount = 2;
                    SDSPlugin.FilerDataSet.RaidGroupRow rg;
                    SDSPlugin.FilerDataSet.RaidGroupDisksRow disk;
                    foreach (SDSPlugin.FilerDataSet.RaidGroupRow loopVar_rg in ar.GetRaidGroupRows())
                    {
                        rg = loopVar_rg;
                        foreach (SDSPlugin.FilerDataSet.RaidGroupDisksRow loopVar_disk in rg.GetRaidGroupDisksRows())
                        {
                            disk = loopVar_disk;
                            result = result + WAFL.CalculateRAWGBSize(disk.Disks, disk.DiskSize, filerDS, ar.FilerRow.ClusterID) * dmcount;
                        }
                    }
                }
                else
                {
                    // The aggregate-level path ignores SyncMirrored and counts its disks once.
                    result = WAFL.CalculateRAWGBSize(ar.Disks, ar.DiskType, filerDS, ar.FilerRow.ClusterID);
                }
            }

            return result;
        }
    }
}
