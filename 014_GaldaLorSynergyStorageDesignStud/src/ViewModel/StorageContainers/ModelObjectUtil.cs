/*
 * Supplies one-way WPF binding converters for aggregate editing. AggregateCapacityConverter maps
 * an Aggregate to a TiB figure rounded to two decimals: total usable data-drive capacity when the
 * parameter is "total", otherwise free usable capacity. AggregateDriveCollectionConverter takes
 * three bound values (aggregate, mode text, HDD-only flag) and returns distinct drive capacity
 * summaries sorted by raw marketing capacity. In "show all" mode these come from the storage
 * system's own drives; otherwise they come from the bound platform's compatible drive list. Both
 * ConvertBack methods throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Converter with optional "total" parameter which asks for total intended aggregate capacity instead of free usable
    /// </summary>
    public class AggregateCapacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is cast directly, so it must be an Aggregate.
            return Convert((Aggregate)value, parameter as string);
        }
        //This static method is to support easily using this converter on more than just UI bindings
        public static decimal Convert(Aggregate aggr, string param)
        {
            // The comparison is exact and case-sensitive, so "Total", null or any other text
            // yields free capacity instead.
            if (param == "total")
            {
                // Math.Round on decimal defaults to banker's rounding, so 2.345 becomes 2.34 and
                // 2.355 becomes 2.36.
                return Math.Round(((TiB)aggr.DetermineUsableCapacityFromDataDrives()).Value, 2);
            }
            else
            {
                return Math.Round( ((TiB)aggr.DetermineAggregateFreeUsableCapacity(true)).Value, 2);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Converter for collection of drives intended for an aggregate
    /// </summary>
    public class AggregateDriveCollectionConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Aggregate aggr = value[0] as Aggregate;
            string mode = value[1] as string;
            // The third bound value is unboxed directly and must be a bool.
            bool onlyHDDs = (bool)value[2];

            if (aggr == null || aggr.Controller == null || aggr.Controller.StorageSystem == null)
            {
                return null;
            }
            // The mode match ignores case and accepts substrings, so "Show All Drives" also
            // selects this branch.
            if (mode.ToLower().Contains("show all"))
            {
                if (onlyHDDs)
                {
                    IEnumerable<Drive> hddDrives = aggr.Controller.StorageSystem.AllDrives.Where(drive => drive.DriveClass != DriveType.SSD);
                    return GetSortedDriveSummary(hddDrives);
                }
                else
                {
                    return GetSortedDriveSummary(aggr.Controller.StorageSystem.AllDrives);
                }
            }
            else
            {
                var driveRows = aggr.Controller.StorageSystem.BoundPlatformIfKnown.GetCompatibleDrives(true).AsEnumerable();
                if (onlyHDDs)
                {
                    // This branch filters platform rows by the type string "SSD", while the
                    // show-all branch compares DriveClass with DriveType.SSD.
                    driveRows = driveRows.Where(d => d.DriveType != "SSD");
                }
                // Rows that share a capacity summary collapse to one entry, listed smallest first.
                return driveRows.Select(d => d.GetCapacitySummary()).Distinct().OrderBy(d => d.RawMarketingCapacity.Value);
            }
        }

        private IEnumerable<DriveSummary> GetSortedDriveSummary(IEnumerable<Drive> drives)
        {
            return drives.Select(d => d.CapacitySummary).Distinct().OrderBy(s => s.RawMarketingCapacity.Value);
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
