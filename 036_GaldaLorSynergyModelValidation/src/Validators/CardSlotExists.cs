using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates the sot number on the card, by looking at the
    /// model of its controller.
    /// </summary>
    public class CardSlotExists : ValidatesSpecificProperty<Card, int>
    {
        public override string PropertyName
        {
            get { return "Slot"; }
        }

        protected override void ValidateProperty(int slot)
        {
            if (CurrentPart.Controller is Controller)
            {
                AddErrorsIfControllerLacksSlot((Controller) CurrentPart.Controller, slot);
            }
        }

        private void AddErrorsIfControllerLacksSlot(Controller controller, int slot)
        {
            // Slot 99 is reported as an error whatever the platform.
            if (slot == 99)
            {
                AddBucketError();
                return;
            }

            CheckSlotVsBoundPlatform(controller, slot);
        }

        private void AddBucketError()
        {
            Add.Error("controller has ports in the bucket card");
        }

        private void CheckSlotVsBoundPlatform(Controller controller, int slot)
        {
            var boundPlatform = controller.StorageSystem.BoundPlatformIfKnown;


            // An unknown platform skips the range check silently, while the compatibility rule
            // warns in the same case.
            if (boundPlatform == null)
            {
                //The bound model can be null in the case of migration
                //  cases where either the model or ONTAP version is unknown.
                return;
            }

            // The upper bound is inclusive: with a PCI slot count of 4, slots 0 to 4 pass and 5
            // fails.
            if (slot < 0 || slot > boundPlatform.PlatformModelRow.PCISlotCount)
            {
                AddNonExistentSlotError(slot, boundPlatform);
            }
        }

        private void AddNonExistentSlotError(int slot, BoundPlatformOSRow boundPlatform)
        {

            var message =
                $"card {CurrentPart.PartNumberMask} in non-existent slot {slot} in {boundPlatform.PlatformModel}";
            Add.Error(message);
        }
    }
}
