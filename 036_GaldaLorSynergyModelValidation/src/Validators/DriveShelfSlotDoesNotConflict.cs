/*
 * Validates a physical drive's ShelfSlot in two ways. The first class supplies clash candidates,
 * which are the drives on the same shelf with the same PositionInCarrier. The second class checks
 * that the slot lies within the shelf model's carrier slots.
 */
using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class DriveShelfSlotDoesNotConflict : ValidatesSpecificPropertyForClashing<PhysicalDrive, int?>
    {
        public override string PropertyName { get { return "ShelfSlot"; } }

        protected override IEnumerable<PhysicalDrive> FindPotentiallyClashingParts()
        {
            return CurrentPart.Shelf.Drives.OfType<PhysicalDrive>().Where(p => p.PositionInCarrier == CurrentPart.PositionInCarrier);
        }
    }

    public class DriveShelfSlotIsValid : ValidatesSpecificProperty<PhysicalDrive, int?>
    {
        public override string PropertyName { get { return "ShelfSlot"; } }

        protected override void ValidateProperty(int? slot)
        {
            // A null slot is an error. With a CarrierSlotCount of 24, slot 24 fails and the
            // message shows the range [0,23].
            if (!slot.HasValue || slot < 0 || slot >= CurrentPart.Shelf.ShelfModelIfKnown.CarrierSlotCount)
            {
                Add.Error(string.Format("drive slot number({0}) out of range [0,{1}]", slot, CurrentPart.Shelf.ShelfModelIfKnown.CarrierSlotCount - 1));
            }
        }
    }
}
