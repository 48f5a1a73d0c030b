/*
 * Checks a storage system's embedded shelves against the shelf models that its platform/OS row
 * lists for embedded use. The overrides feed the StorageSystemIsCompatibleWith base: the sub-parts
 * are shelves filtered by IsEmbedded, the compared value is each shelf's known model, and
 * GetCompatiblEmbeddedShelves supplies the allowed models. "embedded shelf" is the description
 * returned for the sub-part.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that an embedded shelf is supported on the platform/OS bundle of a storage system.
    /// </summary>
    public class StorageSystemIsCompatibleWithEmbeddedShelf : StorageSystemIsCompatibleWith<Shelf, ShelfRow>
    {
        protected override IEnumerable<Shelf> GetSubPartsAndAddTargets(StorageSystem system)
        {
            return GetValueAndAddTargets(system, s => s.Shelves).Where(ShelfIsEmbedded);
        }

        private bool ShelfIsEmbedded(Shelf shelf)
        {
            return GetValueAndAddTargets(shelf, s => s.IsEmbedded);
        }

        protected override ShelfRow GetSubPropertyAndAddTargets(Shelf shelf)
        {
            // A shelf whose model is not yet known gives null here.
            return GetValueAndAddTargets(shelf, s => s.ShelfModelIfKnown);
        }

        protected override IEnumerable<ShelfRow> GetCompatiblePartInformation(BoundPlatformOSRow platformInfo)
        {
            return platformInfo.GetCompatiblEmbeddedShelves();
        }

        protected override string GetSubPartDescription()
        {
            return "embedded shelf";
        }
    }
}
