/*
 * Checks a shelf row: a null serial number or missing storage system is a failure, and a shelf
 * with no disk drives is a warning unless one of two storage-model exceptions applies. Both
 * exceptions need the columns they read to be non-null and more than one shelf in the storage
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DriveRow = GaldaLor.Synergy.Data.DM.DriveRow;
using DiskDriveRow = GaldaLor.Synergy.Model.Portability.PortableModel.DiskDriveRow;
using ShelfRow = GaldaLor.Synergy.Model.Portability.PortableModel.ShelfRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksShelves : SanityChecksOneAspect<ShelfRow>
    {
        private string ShelfInfo
        {
            get
            {
                List<string> list = new List<string>();
                list.Add(RowPuller.PullRow("serial", SUT, "ImportedSerialNumber"));
                list.Add(RowPuller.PullRow("model", SUT, "ImportedModelIdentifier"));
                list.Add(RowPuller.PullRow("modules", SUT, "ImportedModuleIdentifier"));
                return string.Join(", ", list.ToArray());
            }
        }

        public override void Check()
        {
            if (SUT.IsImportedSerialNumberNull())
                Fail("shelf serial number is null {0}", ShelfInfo);
            if (SUT.IsStorageSystemIdNull())
                Fail("shelf ownership not set for shelf ID {0}", ShelfInfo);
            if(SUT.GetDiskDriveRows().Length<1 && !CanIgnoreLackOfDiskDrivesInShelf(SUT))
                Parent.AddWaring("no disks in shelf ID {0}", ShelfInfo);
        }

        /// <summary>
        /// Selects each drive's DriveModel row, so Distinct below compares drive model rows by
        /// reference rather than by text.
        /// </summary>
        private static Func<DiskDriveRow, DriveRow> dt = drive => drive.DriveModel;
        private void CheckShelfShouldNotContainsMixedDrives(ShelfRow shelfRow)
        {
            // More than one distinct model among the shelf's drives is a failure; a shelf with no
            // drives yields zero and passes.
            var diskModels = shelfRow.GetDiskDriveRows().Select(dt).Distinct();
            if (diskModels.Count() > 1)
                Fail("Synergy does not support mixed drives in Shelf {0}", ShelfInfo);
        } 

        private static bool CanIgnoreLackOfDiskDrivesInShelf(ShelfRow shelf)
        {
            return NoDangerousNulls(shelf)
                && (CanIgnoreLackOfDiskDrivesBecauseFAS270(shelf) || CanIgnoreLackOfDiskDrivesBecauseFAS2000(shelf));
        }

        /// <summary>
        /// Guards the property reads in the exception tests, which take serial, model identifier
        /// and the storage system's model from these columns.
        /// </summary>
        private static bool NoDangerousNulls(ShelfRow shelf)
        {
            return !shelf.IsImportedSerialNumberNull()
                && !shelf.IsImportedModelIdentifierNull()
                && !shelf.IsStorageSystemIdNull()
                && !shelf.StorageSystemRow.IsImportedModelNull();
        }

        /// <summary>
        /// Applies when the serial is present but empty, the storage model is exactly one of two
        /// names, and the system has other shelves.
        /// </summary>
        private static bool CanIgnoreLackOfDiskDrivesBecauseFAS270(ShelfRow shelf)
        {
            return shelf.ImportedSerialNumber.Length == 0
                && ModelLooksLikeFAS270(shelf.StorageSystemRow.ImportedModel)
                && shelf.StorageSystemRow.GetShelfRows().Length > 1;
        }

        private static bool CanIgnoreLackOfDiskDrivesBecauseFAS2000(ShelfRow shelf)
        {
            // Applies when the shelf model is DS, two digits, then -ESAS, the storage model
            // matches the second model pattern, and the system has other shelves.
            return ShelfModelLooksLikeDS12ESAS(shelf .ImportedModelIdentifier)
                && ModelLooksLikeFAS2000(shelf.StorageSystemRow.ImportedModel)
                && shelf.StorageSystemRow.GetShelfRows().Length > 1;
        }

        private static bool ModelLooksLikeFAS270(string model)
        {
            return Regex.Match(model, @"^(FAS270|N3700)$").Success;
        }

        private static bool ModelLooksLikeFAS2000(string model)
        {
            return Regex.Match(model, @"^FAS2[0-9]{3,3}|N3300|N3600$").Success;
        }

        private static bool ShelfModelLooksLikeDS12ESAS(string model)
        {
            return Regex.Match(model, @"^DS[0-9]{2,2}\-ESAS$").Success;
        }
    }
}
