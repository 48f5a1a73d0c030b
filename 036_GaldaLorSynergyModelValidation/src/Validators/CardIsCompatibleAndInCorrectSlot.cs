/*
 * Checks that a card sits in a slot allowed for it on its controller's platform and OS release.
 * Only cards whose controller is a Controller, and whose slot is not 0 or 99, are checked. The
 * card is looked up in the compatibility index by its part number mask, and its bindings to the
 * bound platform are fetched. The slot lists of every binding are merged, and the card's slot must
 * be in that set. A missing bound platform gives a warning, while an unknown card, no bindings or
 * a slot outside the set each give one error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CardIsCompatibleAndInCorrectSlot : ValidatesSpecificProperty<Card, int>
    {
        public override string PropertyName
        {
            get { return "Slot"; }
        }

        protected override void ValidateProperty(int value)
        {
            if (CurrentPart.Controller is Controller && IsNotMotherboardOrBucketCard(value))
            {
                ValidateSlotGivenController(value, (Controller) CurrentPart.Controller);
            }
        }

        private static bool IsNotMotherboardOrBucketCard(int slot)
        {
            return slot != 0 && slot != 99;
        }

        private void ValidateSlotGivenController(int slot, Controller controller)
        {
            var boundPlatformInfo = GetValueAndAddTargets(controller, c => c.StorageSystem.BoundPlatformIfKnown);
            if (boundPlatformInfo == null)
            {
                Add.Warning("cannot check card compatibility because storage system lacks model or ONTAP version");
                return;
            }
            ValidateSlotGivenBoundPlatformInfo(slot, boundPlatformInfo);
            
        }

        private void ValidateSlotGivenBoundPlatformInfo(int slot, BoundPlatformOSRow boundPlatformInfo)
        {
            var card = CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(CurrentPart.PartNumberMask);
            if (card == null)
            {
                Add.Error("card part number {0} unknown", "PartNumberMask");
                return;
            }

            var bindings = CardCompatibilityIndex.DefaultInstance.GetBindings(boundPlatformInfo, card);

            if (!bindings.Any())
            {
                var message =
                    $"card {card.PartNumber} in {slot} is not compatible with {boundPlatformInfo.PlatformModel} running {boundPlatformInfo.OperatingSystemReleaseRow.FullVersionName}";

                Add.Error(message);
                return;
            }

            // Each binding holds a comma-separated slot list; lists "1,2" and "2,3" merge to 1, 2,
            // 3, so slot 4 fails with "must be in slots 1, 2, 3".
            var slots = bindings.SelectMany(b => CardSlotAssignmentParsingHelper.ParseSlotAssignments(b.SlotAssignments)).Distinct();

            if (!slots.Contains(slot))
            {
                var message =
                    $"card {card.PartNumber} must be in {GetSlotListDescription(slots)} of {boundPlatformInfo.PlatformModel} running {boundPlatformInfo.OperatingSystemReleaseRow.FullVersionName}";
                Add.Error(message);
            }
        }

        protected override void DeclareSuccess()
        {
            Add.Information($"{ToString()} {CurrentPart.PartNumberMask}");
        }

        private static string GetSlotListDescription(IEnumerable<int> slots)
        {
            // A single allowed slot reads "slot 3"; several are sorted ascending and joined with
            // commas.
            if (slots.Count() == 1)
            {
                return $"slot {slots.Single()}";
            }
            return $"slots {String.Join(", ", slots.OrderBy(slot => slot))}";
        }
    }
}
