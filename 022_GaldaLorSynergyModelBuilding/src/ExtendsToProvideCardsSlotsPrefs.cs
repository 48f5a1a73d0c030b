/*
 * Extension methods that choose PCI slots for cards on a controller. The occupied slots come from
 * the slots of the controller's cards. A card's slot preferences are tried in order, and the first
 * free one is chosen. Free slot numbers run from 1 up to the platform's slot count divided among
 * its controllers. Compatible cards for a bound platform come from DetermineSupportedPCICards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Aggregate=GaldaLor.Synergy.Model.Things.Aggregate;
using Card=GaldaLor.Synergy.Model.Things.Card;
using Controller=GaldaLor.Synergy.Model.Things.Controller;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Building
{
    public static class ExtendsToProvideCardsSlotsPrefs
    {
        public static IEnumerable<BoundPlatformOSCardRow> GetCompatibleCards(this BoundPlatformOSRow boundPlatform)
        {
            DetermineSupportedPCICards detSupcards = new DetermineSupportedPCICards(boundPlatform);
            ObservableCollection<BoundPlatformOSCardRow> compatibleCards = detSupcards.GetAllSupportedPCICards();
            return compatibleCards;
        }

        public static IEnumerable<BoundPlatformOSCardSlotPrefsRow> GetSlotPreferences(this BoundPlatformOSCardRow card)
        {
            return card.GetBoundPlatformOSCardSlotPrefsRows().Distinct();
        }

        /// <summary>
        /// Preferences are tried in the order GetSlotPreferences yields them, and the first whose
        /// slot number is not in occupiedSlots is returned. Null comes back when every preferred
        /// slot is taken or the card has none. For example, preferences 3, 1, 4 with slot 3
        /// occupied give the row for slot 1.
        /// </summary>
        public static BoundPlatformOSCardSlotPrefsRow GetPreferredSlot(this BoundPlatformOSCardRow card, int[] occupiedSlots)
        {
            IEnumerable<BoundPlatformOSCardSlotPrefsRow> prefs = GetSlotPreferences(card);

            foreach (var p in prefs)
            {
                if (!occupiedSlots.Contains(p.SlotNumber))
                    return p;
            }
            return null;
        }

        public static BoundPlatformOSCardSlotPrefsRow GetPreferredSlot( this BoundPlatformOSCardRow card, Controller controller)
        {
            return card.GetPreferredSlot( controller.GetOccupiedSlotNumbers());
        }

        /// <summary>
        /// Same result as the card-first overload, reached with the controller as the receiver;
        /// both end in the array overload.
        /// </summary>
        public static BoundPlatformOSCardSlotPrefsRow GetPreferredSlot(this Controller controller, BoundPlatformOSCardRow card)
        {
            return card.GetPreferredSlot(controller);
        }

        /// <summary>
        /// Cards sharing a slot number count once, and a controller with no cards yields an empty
        /// array.
        /// </summary>
        public static int[] GetOccupiedSlotNumbers(this Controller controller)
        {
            return (from c in controller.Cards.ToList<Card>().ConvertAll<int>((Card c) => { return c.Slot; })
                              select c).Distinct().ToArray();
        }

        /// <summary>
        /// The PCI slots of one controller of the platform are checked, numbered from 1 as in the
        /// slot preferences; a controller whose platform is unknown has none to offer.
        /// </summary>
        public static int[] GetAvailableSlotNumbers(this Controller controller)
        {
            int[] occupiedSlotNumbers = controller.GetOccupiedSlotNumbers();
            List<int> availableSlots = new List<int>();
            PlatformModelRow platformModel = controller.StorageSystem.BoundPlatformIfKnown?.PlatformModelRow;
            // Integer division drops any remainder: 8 slots on 2 controllers gives 4 per
            // controller, and 7 slots gives 3.
            int slotCount = platformModel == null ? 0 : platformModel.PCISlotCount / platformModel.GetControllerCount();

            // With 4 slots and slot 2 occupied the result is 1, 3, 4 in ascending order; occupied
            // numbers above slotCount are ignored.
            for(int slotIndex=1; slotIndex<=slotCount; slotIndex++)
            {
                if (!occupiedSlotNumbers.Contains(slotIndex))
                    availableSlots.Add(slotIndex);
            }
            return availableSlots.ToArray();

        }

        /// <summary>
        /// Null means every slot of the controller is taken, or its platform is unknown.
        /// </summary>
        public static int? GetFirstAvailableSlotNumber(this Controller controller)
        {
            int[] availableSlots = controller.GetAvailableSlotNumbers();
            // The array is built in ascending order, so element 0 is the lowest free slot.
            if (availableSlots.Count() <= 0)
                return null;
            else
                return availableSlots[0];
        }
    }
}
