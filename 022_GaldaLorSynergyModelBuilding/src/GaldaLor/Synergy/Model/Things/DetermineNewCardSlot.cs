/*
 * Picks the slot number for a card newly added to a host. It appends after the highest slot or
 * fills the lowest gap.
 */
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    public static class DetermineNewCardSlot
    {
        public static int DetermineSlot(Host host)
        {
            var cardCount = host.Cards.Count;
            var cardSlot = 0;
            if (cardCount > 0)
            {
                // If the card count reaches the highest slot, the slots are treated as full, so
                // slots 1, 2, 3 give 4. Otherwise the lowest unused slot from 1 upward is chosen,
                // so slots 1, 3, 5 give 2.
                if (cardCount >= host.Cards.Select(card => card.Slot).Max())
                {
                    cardSlot = cardCount + 1;
                }
                else
                {
                    var tempSlot = 1;
                    while (host.Cards.Select(card => card.Slot).Contains(tempSlot))
                    {
                        tempSlot++;
                    }
                    cardSlot = tempSlot;
                }
            }
            else
                cardSlot = 1;
            return cardSlot;
        }
    }
}
