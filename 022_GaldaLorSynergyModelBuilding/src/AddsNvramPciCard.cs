namespace GaldaLor.Synergy.Model.Building
{
    using System.Linq;
    using GaldaLor.Synergy.CommonMath;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;
    /// <summary>
    /// Fits one NVRAM card into the same slot of every controller of a storage system, replacing
    /// any NVRAM card already present.
    /// </summary>
    public class AddsNvramPciCard
    {
        private readonly StorageSystem StorageSystem;

        public AddsNvramPciCard(StorageSystem system)
        {
            StorageSystem = system;
        }

        public void Build()
        {
            // Presence is judged from the first controller only, so the other controllers are
            // assumed to carry the same cards.
            var checkIfCardIsAdded = CheckIfNVRAMCardIsAdded();
            if (checkIfCardIsAdded)
            {
                // An existing card is always removed and rebuilt rather than kept, so a platform
                // change picks up the currently compatible card.
                RemoveNVRAMCardIfExistAndAddNewIfPossible();
                return;
            }

            AddNVRAMCardToPreferredSlotIfAvailable();
        }

        /// <summary>
        /// Convenience entry point for callers that only need a one-off build.
        /// </summary>
        public static void AddNvramCard(StorageSystem system)
        {
            var addsNvram = new AddsNvramPciCard(system);
            addsNvram.Build();
        }

        /// <summary>
        /// This method checks to see if the NVRAM is present on the system.
        /// If present it will remove and add a new NVRAM if available.
        /// </summary>
        public void RemoveNVRAMCardIfExistAndAddNewIfPossible()
        {
            // Re-checked here because the method is public and may be called without Build.
            var checkIfCardIsAdded = CheckIfNVRAMCardIsAdded();
            if (checkIfCardIsAdded == false)
            {
                return;
            }

            foreach (var controller in StorageSystem.Controllers)
            {
                // Any card whose description contains "NVRAM" counts; cards with no description
                // are skipped instead of throwing.
                var cardsWithIOModule = from c in controller.Cards
                                        where
                                            c.Description != null
                                                ? c.Description.Contains("NVRAM")
                                                : false
                                        select c;

                // Materialized first because deleting while enumerating the controller's card
                // collection would change it mid-loop.
                cardsWithIOModule.ToList().ForEach(c => c.Delete());
            }

            // If no compatible card or no preferred slot is found, the system is left with no
            // NVRAM card after the removal above.
            AddNVRAMCardToPreferredSlotIfAvailable();
        }

        /// <summary>
        /// This method adds NVRAM to the preferred slot if available.
        /// </summary>
        private void AddNVRAMCardToPreferredSlotIfAvailable()
        {
            BoundPlatformOSCardRow binding = GetCompatibleNVRAMCard();
            if (binding != null)
            {
                // The slot is chosen from the first controller and then reused for all
                // controllers, so they must share a slot layout.
                var preferredSlot = binding.GetPreferredSlot(StorageSystem.Controllers.First());
                if (preferredSlot != null)
                {
                    CreateNVRAMCard(binding, preferredSlot.SlotNumber);
                }
            }
        }

        /// <summary>
        /// This method creates new NVRAM cards in slot.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="slot">The slot.</param>
        private void CreateNVRAMCard(BoundPlatformOSCardRow binding, int slot)
        {
            var cardSlot = binding?.CardRow;
            CreateNewCardsIfNecessary(cardSlot, slot);
        }

        /// <summary>
        /// This method creates new cards if necessary.
        /// </summary>
        /// <param name="cardInfo">This is CardInfo.</param>
        /// <param name="slot">The slot.</param>
        private void CreateNewCardsIfNecessary(CardRow cardInfo, int slot)
        {
            if (cardInfo != null)
            {
                CreateCardsInSlot(cardInfo, slot);
            }
        }

        /// <summary>
        /// This method creates cards in slot.
        /// </summary>
        /// <param name="cardInfo">This is CardInfo.</param>
        /// <param name="slot">The slot.</param>
        private void CreateCardsInSlot(CardRow cardInfo, int slot)
        {
            // Every controller gets its own card in the same slot number.
            foreach (var controller in StorageSystem.Controllers)
            {
                CardBuilder.CreateNewCardWithPorts(controller, cardInfo, slot);
            }
        }

        /// <summary>
        /// This method fetches the PCI card compatible with the Platform
        /// </summary>
        /// <returns>BoundPlatformOSCard</returns>
        private BoundPlatformOSCardRow GetCompatibleNVRAMCard()
        {
            var boundPlatformCard = new DetermineSupportedPCICards(StorageSystem.BoundPlatformIfKnown);
            // The first supported card whose part description contains "NVRAM" wins; the order of
            // GetAllSupportedPCICards decides which.
            var compatibleCard = from card in boundPlatformCard.GetAllSupportedPCICards()
                                 where card.CardRow.PartDescription.Contains("NVRAM")
                                 select card;

            return compatibleCard.FirstOrDefault();
        }

        /// <summary>
        /// This method checks to see if the NVRAM card is already added to the storage system.
        /// </summary>
        private bool CheckIfNVRAMCardIsAdded()
        {
            // Assumes at least one controller; with none, controller is null and reading Cards
            // throws.
            var controller = StorageSystem.Controllers.FirstOrDefault();
            var cardsWithIOModule = from c in controller.Cards
                                    where
                                        c.Description != null
                                            ? c.Description.Contains("NVRAM")
                                            : false
                                    select c;

            var count = cardsWithIOModule.Count();

            return count > 0;
        }
    }
}
