using System.Collections.Generic;
using System.Linq;
using System;

namespace GaldaLor.Synergy.Data{

    /// <summary>
    /// Extendable Partial class of BoundPlatformOSRow
    /// 1. To get the compatible Drives, Shelves, Shelf-Drive combination for a given platform-os combination.
    /// 2. To find out if the platform os impacts the given shelf and drive combination.   
    /// 3. To Validate if the complete FC only or (SAS and FC) path is possible for the given platform-os combination.
    /// 4. COnvenience methods to find out which platform os is clustered ontap
    /// </summary>
    public static class ExtendsBoundPlatformOSRow
    {
        /// <summary>
        /// gets all the Shelf-Drive bindings that are embedded drive binding. 
        /// </summary>        
        /// <returns></returns>
        public static IEnumerable<DM.BoundShelfDriveRow> GetEmbeddedDriveShelfBindings(this DM.BoundPlatformOSRow boundPlatform)
        {
            // Only bindings that allow at least one embedded drive count; Distinct collapses the
            // same shelf-drive binding reached through several rows.
            return boundPlatform.GetBoundPlatformOsShelfDriveRows().Where(bpsd => bpsd.MaxEmbeddedDriveCount > 0).Select(bpsd => bpsd.BoundShelfDriveRow).Distinct();
            
        }

        /// <summary>
        /// Returns the compatible drives for the given Platform OS combination
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static IEnumerable<DM.DriveRow> GetCompatibleDrives(this DM.BoundPlatformOSRow boundPlatform, bool isIncludingEOADrives=false)
        {
            // Without the flag, drives past their known end of availability are dropped; the flag
            // keeps them so existing configurations can still list them.
            if (isIncludingEOADrives)
              return boundPlatform.GetBoundPlatformOsShelfDriveRows().Select(bposd=>bposd.BoundShelfDriveRow.DriveRow).Distinct();
            // Filtering happens before Distinct, so a drive reached through several shelves
            // appears once and only when still available.
            return boundPlatform.GetBoundPlatformOsShelfDriveRows().Select(bposd => bposd.BoundShelfDriveRow.DriveRow).Where(d => !d.IsPastKnownEndOfAvailability()).Distinct();
        }

        /// <summary>
        /// Returns the Compatible SHelves for the given Platform OS combination
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static IEnumerable<DM.ShelfRow> GetCompatibleShelves(this DM.BoundPlatformOSRow boundPlatform)
        {
            // One shelf can pair with many drives here, so Distinct keeps each shelf once; an
            // empty result means the platform and OS pair has no shelf bindings.
            IEnumerable<DM.ShelfRow> shelfRows = 
                boundPlatform.GetBoundPlatformOsShelfDriveRows().Select(bpshelf => bpshelf.BoundShelfDriveRow.ShelfRow).Distinct();
            return shelfRows;
        }

        /// <summary>
        /// Returns the Compatible Embedded SHelves for the given Platform OS combination
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static IEnumerable<DM.ShelfRow> GetCompatiblEmbeddedShelves(this DM.BoundPlatformOSRow boundPlatform)
        {
            // Same as the full shelf list but limited to bindings with an embedded drive count
            // above zero, so a shelf that only takes external drives is left out.
            IEnumerable<DM.ShelfRow> shelfRows =
                boundPlatform.GetBoundPlatformOsShelfDriveRows().Where(bposd => bposd.MaxEmbeddedDriveCount > 0).Select(bpshelf => bpshelf.BoundShelfDriveRow.ShelfRow).Distinct();
            return shelfRows;
        }

        /// <summary>
        /// Checks the incompatibility table to find if the embedded and external expansion drive incompatibilty exists 
        /// That is when a Shelf/Drive is marked a invalid for this combination of Platorm and OS
        /// when it does not support plugging into an external shelf and embedded drive bay
        /// </summary>
        /// <param name="bp"></param>
        /// <param name="shelf"></param>
        /// <param name="drive"></param>
        /// <returns>True, if shelf drive combo is Invalid for the given platform os combination, </returns>
        public static bool IsShelfDrivePlatformOsBindingInValid(this DM.BoundPlatformOSRow bp, DM.ShelfRow shelf, DM.DriveRow drive)
        {
            // Both flags must be "yes" for the same shelf and drive; a row with only one flag set
            // does not make the binding invalid here. The comparison is case-sensitive, so "Yes"
            // does not match.
            if (bp.GetBoundPlatformOSShelfDriveIncompatibilityRows().Where(bpsd => ((bpsd.ShelfRow == shelf) && (bpsd.DriveRow == drive) && bpsd.IsExpansionDriveIncompatible.Equals("yes") && bpsd.IsEmbeddableDriveIncompatible.Equals("yes"))).Any())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks the incompatibility table to find if expansion drive incompatibilty exists 
        /// That is when a Shelf/Drive is marked a invalid for this combination of Platorm and OS
        /// when it does not support plugging into an external shelf
        /// </summary>
        /// <param name="bp"></param>
        /// <param name="shelf"></param>
        /// <param name="drive"></param>
        /// <returns>True, if shelf drive combo is Invalid for the given platform os combination, </returns>
        public static bool IsExternalShelfDrivePlatformOsBindingInvalid(this DM.BoundPlatformOSRow bp, DM.ShelfRow shelf, DM.DriveRow drive)
        {
            // Only the expansion flag is checked, so a row that also marks the embedded bay
            // incompatible still returns true.
            if (bp.GetBoundPlatformOSShelfDriveIncompatibilityRows().Where(bpsd => ((bpsd.ShelfRow == shelf) && (bpsd.DriveRow == drive) && bpsd.IsExpansionDriveIncompatible.Equals("yes"))).Any())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks  the incompatibility table to find if the embedded  incompatibilty exists 
        /// That is when a Shelf/Drive is marked a invalid for this combination of Platorm and OS
        /// when it does not support  a shelf and embedded drive bay
        /// </summary>
        /// <param name="bp"></param>
        /// <param name="shelf"></param>
        /// <param name="drive"></param>
        /// <returns>True, if shelf drive combo is Invalid for the given platform os combination, </returns>
        public static bool IsEmbeddedShelfDrivePlatformOsBindingInvalid(this DM.BoundPlatformOSRow bp, DM.ShelfRow shelf, DM.DriveRow drive)
        {
            // Only the embedded flag is checked; the expansion flag on the same row is ignored.
            if (bp.GetBoundPlatformOSShelfDriveIncompatibilityRows().Where(bpsd => ((bpsd.ShelfRow == shelf) && (bpsd.DriveRow == drive) && bpsd.IsEmbeddableDriveIncompatible.Equals("yes"))).Any())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Finds of the platform Os combination is "Clustered Data ONTAP" "
        /// </summary>
        /// <param name="bp"></param>
        /// <returns></returns>
        public static Boolean IsClusteredOntap(this DM.BoundPlatformOSRow bp)
        {
            // Exact, case-sensitive match on the OS family type name; any other spelling counts as
            // not clustered.
            if (bp.OperatingSystemReleaseRow.OperatingSystemFamilyRow.OSTypeName == "Clustered Data ONTAP")
                return true;
            return false;
        }
    }
}
