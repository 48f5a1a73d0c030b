/*
 * Redirects serialized auto-property backing-field entries to named properties on named classes
 * during deserialization. Each static class exposes AdjustDeserialization, which reads the
 * original entry name and, on a match, asks the assistant to retarget the entry. Entries that
 * don't match are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using GaldaLor.Synergy.Core.ModelSupport.Serialization; 


namespace GaldaLor.Synergy.Model.Things
{
    [SuppressMessage( "ReSharper", "UnusedMember.Global" )]
    public static class AdjustsDeserializationOfContainsDrivesObjects
    {
        public static void AdjustDeserialization(
            IAdjustSerializationEntries assistant )
        {
            // Only the StorageSystem backing field is retargeted here, to the StorageSystem
            // property on ContainsDrives.
            if ( assistant.OriginalEntry.Name == "<StorageSystem>k__BackingField" )
            {
                assistant.ChangeTargetToProperty(
                    "StorageSystem",
                    "ContainsDrives" );
            }
        }
    }

    [SuppressMessage( "ReSharper", "UnusedMember.Global" )]
    public static class AdjustsDeserializationOfDriveObjects
    {
        /// <summary>
        /// Every name listed here is retargeted to the property of the same name on Drive.
        /// </summary>
        private static readonly string[] propertiesPulledUpToDriveClass =
        {
            "CapacitySummary",
            "DriveClass",
            "ImportedDevice",
            "ImportedDriveSpeed",
            "ImportedModelIdentifier",
            "ImportedPhysicalCapacity_KiB",
            "ImportedRightSizedCapacity_KiB",
            "ImportedSerialNumber",
            "ImportedVendor",
            "OwningController",
            "Pool",
            "RaidGroup",
            "Role",
            "StorageSystem"
        };

        private static readonly Dictionary<string, string> mapsBackingFieldNamesToPropertyNamesOnDrive =
            new Dictionary<string, string>();

        /// <summary>
        /// Builds the lookup once from the list. For example, "Pool" becomes the key
        /// "&lt;Pool&gt;k__BackingField", mapped to the value "Pool".
        /// </summary>
        static AdjustsDeserializationOfDriveObjects()
        {
            foreach ( var each in propertiesPulledUpToDriveClass )
            {
                var key = String.Format( "<{0}>k__BackingField", each  );

                mapsBackingFieldNamesToPropertyNamesOnDrive[ key ] = each;
            }
        }

        public static void AdjustDeserialization(
            IAdjustSerializationEntries assistant )
        {
            var key = assistant.OriginalEntry.Name;
            var map = mapsBackingFieldNamesToPropertyNamesOnDrive;

            // Names missing from the map, including names that are not backing-field names, are
            // ignored and keep their original target.
            if ( map.ContainsKey( key ) )
            {
                var value = map[ key ];

                assistant.ChangeTargetToProperty( value, "Drive" );
            }
        }
    }
}
