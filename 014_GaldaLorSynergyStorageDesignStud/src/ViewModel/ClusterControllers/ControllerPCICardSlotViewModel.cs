/*
 * Ties one PCI slot number, shared by every controller of a storage system, to a list of
 * compatible card bindings and keeps the controllers' cards in step with the chosen one. The
 * constructor looks at the first controller's card in that slot to preselect a binding. It also
 * builds a grouped view of the bindings whose slot assignments include the slot. Setting
 * SelectedPCICard deletes the slot's cards on all controllers and, unless the new value is null,
 * creates the chosen card on each, inside one undo group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation.Validators;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// View model for the PCI card choices of one controller slot
    /// </summary>
    [AutoNotifyAll]
    public class ControllerPCICardSlotViewModel
        : INeedIndirectValidation
    {

        private readonly StorageSystem storageSystem;

        /// <summary>
        /// The constructor writes this field directly, so the initial preselection does not go
        /// through the setter and rebuild any cards.
        /// </summary>
        BoundPlatformOSCardRow selectedBinding = null;
        public IProvideUndo UndoProvider { get; private set; }
        public int SlotNumber { get; private set; }
        public StorageSystem StorageSystem { get { return storageSystem; } }
        public ICollectionView SupportedPCICards { get; private set; }

        public Card InvalidCard { get; set; }

        [AlsoNotifyForDerivedProperties("IsPCICardSelected")]
        public BoundPlatformOSCardRow SelectedPCICard
        {
            get { return selectedBinding; }
            set
            {
                // Assigning the binding that is already selected does nothing: no undo group is
                // opened and the existing cards stay.
                if (value != selectedBinding)
                {
                    selectedBinding = value;
                    ReplaceOrCreateOrDeleteCardsToMatch(value);
                }
            }
        }

        public bool IsPCICardSelected { get { return selectedBinding != null; } }

        private void ReplaceOrCreateOrDeleteCardsToMatch(BoundPlatformOSCardRow binding)
        {
            CardRow desired = binding == null ? null : binding.CardRow;
            // The description is taken before any card changes, and the begin and end calls
            // bracket both steps so that one undo reverts the whole swap.
            UndoProvider.BeginUndoGroup(GetDescriptionOfChangeTo(desired));
            DeleteOldCards();
            // When the desired row is null, only the deletion runs and the slot is left empty.
            CreateNewCardsIfNecessary(desired);
            UndoProvider.EndUndoGroup();
        }

        private void CreateNewCardsIfNecessary(CardRow cardInfo)
        {
            if (cardInfo != null)
            {
                CreateCardsInSlot(cardInfo);
            }
        }

        private void DeleteOldCards()
        {
            // ToList takes a snapshot of the matches before deleting, because Delete may change
            // the Cards collection being enumerated.
            var cardsToRemove = GetMatchingCards().ToList();
            foreach (var card in cardsToRemove)
            {
                card.Delete();
            }
        }

        private string GetDescriptionOfChangeTo(Data.DM.CardRow cardInfo)
        {
            if (cardInfo == null)
            {
                // Slot 99 gets its own wording; other slots name their number, so slot 3 gives
                // "delete cards in slot 3".
                if (this.SlotNumber == 99)
                    return "empty bucket";
                else
                    return $"delete cards in slot {this.SlotNumber}";
            }
            else
            {
                return $"replace slot {this.SlotNumber} cards with {cardInfo.PartNumber}";
            }
        }

        private void CreateCardsInSlot(Data.DM.CardRow cardInfo)
        {
            // One card is created per controller, so a system with two controllers gets two cards
            // for this slot.
            foreach (var controller in storageSystem.Controllers)
            {
                CardBuilder.CreateNewCardWithPorts(controller, cardInfo, SlotNumber);
            }
        }

        private IEnumerable<Card> GetMatchingCards()
        {
            // The matches are flattened lazily, so callers that delete cards must materialize the
            // result first.
            return storageSystem.Controllers
                .SelectMany(this.GetMatchingCards);
        }

        private IEnumerable<Card> GetMatchingCards(Controller controller)
        {
            return controller.Cards
                .Where(c => c.Slot == SlotNumber);
        }

        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            // Only SelectedPCICard is redirected; for any other property the validation target is
            // left unchanged.
            if (propertyName == "SelectedPCICard")
            {
                if (selectedBinding != null)
                {
                    // With a selection, errors go to the first card in this slot across all
                    // controllers; if there is none, no target is set.
                    var newTarget = GetMatchingCards().FirstOrDefault();
                    if (newTarget != null)
                    {
                        targetChanger.SetNewTarget(newTarget, null);
                    }
                }
                else if (InvalidCard != null)
                {
                    // With no selection, InvalidCard receives the errors when it is set.
                    targetChanger.SetNewTarget(InvalidCard, null);
                }
            }
        }

        public ControllerPCICardSlotViewModel(StorageSystem storageSystem, IProvideUndo undoProvider, 
            int slot)
        {
            this.storageSystem = storageSystem;

            UndoProvider = undoProvider;
            SlotNumber = slot;

            // Only the first controller is checked for a preselection, and this guard keeps
            // FirstOrDefault from returning null.
            if (storageSystem.Controllers.Count > 0)
            {
                var card = storageSystem.Controllers.FirstOrDefault().Cards.FirstOrDefault(c => c.Slot == SlotNumber);

                // Slots outside 1 to 98 are never preselected, even when a card is present.
                if (card != null && slot > 0 && slot < 99)
                {
                    var cardInfo = CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(card.PartNumberMask);
                    // If the part number mask has no catalog row, or the platform has no binding
                    // for it, the selection stays null.
                    if (cardInfo != null)
                        this.selectedBinding = CardCompatibilityIndex.DefaultInstance.GetBindings(storageSystem.BoundPlatformIfKnown,
                            cardInfo)
                        .FirstOrDefault();
                }
            }

            var validBindings = CardCompatibilityIndex.DefaultInstance.GetCardBindings(storageSystem.BoundPlatformIfKnown)
                .Where(b => BindingSupportsSlot(b, slot));
            SupportedPCICards = CollectionViewSource.GetDefaultView(validBindings);
            SupportedPCICards.GroupDescriptions.Add(new PropertyGroupDescription("CardCategoryRow.CardCategory"));

        }

        private static bool BindingSupportsSlot(BoundPlatformOSCardRow bindingInfo, int slot)
        {
            // A binding with no slot assignments is offered for no slot.
            if (bindingInfo.IsSlotAssignmentsNull())
                return false;
            else
            {
                // For example, a binding that lists slots 1 and 2 is offered for slot 2 but not
                // for slot 3.
                return CardSlotAssignmentParsingHelper.ParseSlotAssignments(bindingInfo.SlotAssignments)
                    .Any(n => n == slot);
            }
        }

        public bool IsManualConfigurationSelected { get; set; }

        public ControllerPCICardsViewModel Parent { get; set; }

    }
}
