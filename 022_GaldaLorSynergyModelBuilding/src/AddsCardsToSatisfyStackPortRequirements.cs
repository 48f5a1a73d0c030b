/*
 * Works out how many PCI cards each controller of a storage system needs for its stacks to have
 * enough ports, then creates them. Stacks are grouped by shelf connection type. Port counts per
 * type are taken once in the constructor, so cards added later are not reflected in them.
 * GetPCICardRequired maps each chosen card row to a card count. BuildCards uses that map to place
 * cards in the row's slot preferences by index. BuildCardsWithPorts asks each controller for its
 * preferred slot and adds ports as well, and CanBuildCardsWithPorts walks the same path without
 * creating anything.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;

    public class AddsCardsToSatisfyStackPortRequirements
    {
        private readonly StorageSystem system;
        private Dictionary<ShelfConnectionType, StorageSystemShelfPortCounter.ShelfPortCounts> shelfPortCounter;
        /// <summary>
        /// When true, each stack needs two ports per controller instead of one.
        /// </summary>
        private bool isMPHAEnabled;

        public AddsCardsToSatisfyStackPortRequirements(StorageSystem system, bool isMPHA)
        {
            this.system = system;
            this.isMPHAEnabled = isMPHA;
            this.GetShelfPortCountsByType();
        }

        public void BuildCards()
        {
            var cardReqs = this.GetPCICardRequired();
            foreach (var requirement in cardReqs)
            {
                this.AddCards(requirement.Key, requirement.Value);
            }
        }

        public bool BuildCardsWithPorts()
        {
            return this.BuildCardsWithPorts(true);
        }

        public bool CanBuildCardsWithPorts()
        {
            return this.BuildCardsWithPorts(false);
        }

        /// <summary>
        /// With doIt false, nothing is created and the result only reports whether every controller
        /// found a preferred slot; every requirement is still visited.
        /// </summary>
        private bool BuildCardsWithPorts(bool doIt)
        {
            bool success = true;
            var cardReqs = this.GetPCICardRequired();
            foreach (var requirement in cardReqs)
            {
                success &= this.AddCardsWithPorts(requirement.Key, requirement.Value, doIt);
            }

            return success;
        }

        public Dictionary<BoundPlatformOSCardRow, int> GetPCICardRequired()
        {
            var stacksByType = this.system.Stacks.GroupBy(s => s.Type);
            int portMultiplier = this.isMPHAEnabled ? 2 : 1;
            var results = new Dictionary<BoundPlatformOSCardRow, int>();

            foreach (var connectionType in stacksByType)
            {
                // Integer division per controller, e.g. 3 FC stacks with MPHA need 6 ports; 8
                // onboard ports across 2 controllers give 4, so 2 are missing. A type missing from
                // the counts throws KeyNotFoundException, and zero controllers throws
                // DivideByZeroException.
                int portsOfTypeMissing = (connectionType.Count() * portMultiplier)
                    - (this.shelfPortCounter[connectionType.Key].PortsOnBoard / this.system.Controllers.Count);
                if (portsOfTypeMissing > 0)
                {
                    // If no card row matches, that connection type is skipped and gets no cards.
                    var cardRow = GetMatchingCardRowWithMostPort(connectionType.Key);
                    if (cardRow != null)
                    {
                        var portsAvailableOnCardAdd = cardRow.CardRow.PortCount;

                        var portsMissingOnCardsPerController =
                            this.shelfPortCounter[connectionType.Key].PortsOnCards / this.system.Controllers.Count;
                        // Ceiling division: 2 missing, 0 ports already on cards and a 4-port card
                        // give 0 remainder 2, so 1 card. If ports on cards cover the shortfall,
                        // e.g. 2 missing and 4 on cards, -2/4 is 0 and the remainder -2 is not
                        // positive, so 0 cards.
                        var cardRowToAdd = (portsOfTypeMissing - portsMissingOnCardsPerController) / portsAvailableOnCardAdd;
                        if (((portsOfTypeMissing - portsMissingOnCardsPerController) % portsAvailableOnCardAdd) > 0)
                        {
                            cardRowToAdd++;
                        }

                        // Add throws if the same card row is chosen for two connection types.
                        results.Add(cardRow, cardRowToAdd);
                    }
                }
            }

            return results;
        }

        private void GetShelfPortCountsByType()
        {
            var shelfCounter = new StorageSystemShelfPortCounter(this.system);
            this.shelfPortCounter = shelfCounter.PortCountsByType;
        }

        private void AddCards(BoundPlatformOSCardRow cardRow, int numberOfCardRowsToAdd)
        {
            // The card count is capped by the number of slot preference rows, and the i-th
            // preference row gives the slot for every controller.
            for (int i = 0; i < Math.Min(cardRow.GetBoundPlatformOSCardSlotPrefsRows().Count(), numberOfCardRowsToAdd); ++i)
            {
                var slotRow = cardRow.GetBoundPlatformOSCardSlotPrefsRows()[i];
                system.Controllers.ToList().ForEach(controller =>
                    CardBuilder.CreateNewCard(controller, cardRow.CardRow, slotRow.SlotNumber));
            }
        }

        private bool AddCardsWithPorts(BoundPlatformOSCardRow cardRow, int numberOfCardRowsToAdd, bool doIt)
        {
            bool success = true;
            for (int i = 0; i < Math.Min(cardRow.GetBoundPlatformOSCardSlotPrefsRows().Count(), numberOfCardRowsToAdd); ++i)
            {
                var controllers = system.Controllers.ToList();
                controllers.ForEach(controller =>
                {
                    // Unlike AddCards, the slot comes from a per-controller lookup, and a missing
                    // slot fails the check without stopping the loop.
                    var slotRow = ExtendsToProvideCardsSlotsPrefs.GetPreferredSlot(cardRow, controller);
                    if (slotRow != null)
                    {
                        if (doIt)
                        {
                            CardBuilder.CreateNewCardWithPorts(controller, cardRow.CardRow, slotRow.SlotNumber);
                        }
                    }
                    else
                    {
                        success = false;
                    }
                });
            }

            return success;
        }

        private BoundPlatformOSCardRow GetMatchingCardRowWithMostPort(ShelfConnectionType connectionType)
        {
            // Matching is by name: the part description must contain the enum name of the
            // connection type. Target cards are excluded, and rows are ordered so the highest port
            // count comes first.
            var sortedByPortCounts = from row in system.BoundPlatformIfKnown.GetBoundPlatformOSCardRows()
                                     where row.CardRow.PartDescription.Contains(connectionType.ToString()) && !IsTargetCard(row.CardRow)
                                     orderby row.CardRow.PortCount descending
                                     select row;

            return sortedByPortCounts.Any() ? sortedByPortCounts.First() : null;
        }

        private static bool IsTargetCard(CardRow cardrow)
        {
            // A missing IsTarget value counts as not a target.
            if (cardrow.IsIsTargetNull() || !cardrow.IsTarget)
            {
                return false;
            }

            return true;
        }
    }
}
