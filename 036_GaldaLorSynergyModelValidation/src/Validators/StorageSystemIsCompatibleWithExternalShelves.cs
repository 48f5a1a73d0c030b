/*
 * Works like the embedded-shelf check, but for external shelves. Shelves whose IsEmbedded flag is
 * false are the sub-parts handed to the StorageSystemIsCompatibleWith base, and each one's known
 * shelf model is the value compared. The allowed models come from the shelf rows of the
 * platform/OS row.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that external shelves are compatible with the platform/OS bundle of a storage system.
    /// </summary>
    public class StorageSystemIsCompatibleWithExternalShelves : StorageSystemIsCompatibleWith<Shelf, ShelfRow>
    {
        protected override IEnumerable<Shelf> GetSubPartsAndAddTargets(StorageSystem system)
        {
            return GetValueAndAddTargets(system, s => s.Shelves).Where(ShelfIsExternal);
        }

        private bool ShelfIsExternal(Shelf shelf)
        {
            return !GetValueAndAddTargets(shelf, s => s.IsEmbedded);
        }

        protected override ShelfRow GetSubPropertyAndAddTargets(Shelf shelf)
        {
            return GetValueAndAddTargets(shelf, s => s.ShelfModelIfKnown);
        }

        protected override IEnumerable<ShelfRow> GetCompatiblePartInformation(BoundPlatformOSRow platformInfo)
        {
            // Several platform/OS shelf rows can point at the same shelf model, so Distinct keeps
            // each allowed model only once.
            return platformInfo.GetBoundPlatformOSShelfRows().Select(b=>b.ShelfRow).Distinct();
        }

        protected override string GetSubPartDescription()
        {
            return "external shelf";
        }
    }
}
