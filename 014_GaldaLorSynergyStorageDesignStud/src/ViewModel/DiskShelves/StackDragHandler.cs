/*
 * Moves dragged shelves onto a stack, onto a shelf, or onto a storage system, as one undoable
 * action. Drop runs a fixed sequence over instance fields: it collects the dragged shelves and the
 * stacks they will empty, picks a connection type, resolves the target, writes an undo
 * description, then executes the move. Every step reads fields set by the steps before it, so they
 * must run in that order, and each Drop overwrites the state left by the previous one. New shelf
 * numbers are chosen from the target stack's existing numbers in blocks of ten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;
using Stack = GaldaLor.Synergy.Model.Things.Stack;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class StackDragHandler
    {
        readonly IProvideUndo undoProvider;

        string actionDescription;
        StorageSystem dragTargetSystem;
        string draggedShelvesDescription;
        /// <summary>
        /// Lazy so that a drop on a system creates its new stack only when ExecutePreparedDrop
        /// reads Value.
        /// </summary>
        Lazy<Stack> dragTargetStackProvider;
        ShelfConnectionType expectedShelfConnectionType;
        List<Shelf> shelvesBeingDragged;
        List<Stack> oldStacksToDelete;

        public StackDragHandler(IProvideUndo undoProvider)
        {
            this.undoProvider = undoProvider;
        }

        /// <summary>
        /// Recursive: nested collections are flattened, and any item that is not a shelf or a stack
        /// yields no shelves.
        /// </summary>
        public static IEnumerable<Shelf> GetShelvesFromDraggedItem(object draggedItem)
        {
            if (draggedItem is Shelf)
                return new[] { (Shelf)draggedItem };
            else if (draggedItem is Stack)
                return ((Stack)draggedItem).Shelves;
            else if (draggedItem is StackOfUnstackedShelves)
                return ((StackOfUnstackedShelves)draggedItem).Shelves;
            else if (draggedItem is IEnumerable)
                return ((IEnumerable)draggedItem).OfType<object>().SelectMany(GetShelvesFromDraggedItem);
            else
                return Enumerable.Empty<Shelf>();
        }

        public void Drop(UILibrary.Util.DragDropParameter param)
        {
            // Only a completed drop is acted on; every other drag status returns without changes.
            if (param.DragStatus != DragStatus.DropComplete)
                return;

            DetermineShelvesBeingDragged(param);

            // With nothing to move, the drop is marked impossible and no state beyond the shelf
            // lists is prepared.
            if (shelvesBeingDragged.Count == 0)
            {
                param.DragStatus = DragStatus.DropImpossible;
                return;
            }

            DetermineExpectedShelfConnectionType();

            dragTargetSystem = StackCommandHelper.AsStorageSystem(param.DroppedItem);
            // The target must be a stack, a shelf, or something AsStorageSystem resolves to a
            // system.
            if (!(param.DroppedItem is Stack) && !(param.DroppedItem is Shelf) && dragTargetSystem == null)
            {
                param.DragStatus = DragStatus.DropImpossible;
                return;
            }

            draggedShelvesDescription = string.Format("{0} {1}", shelvesBeingDragged.Count, shelvesBeingDragged.Count.ToWellPluralizedString("shelf"));
            if (param.DroppedItem is Stack || param.DroppedItem is Shelf)
                PrepareForDropOnStackOrShelf(param.DroppedItem);
            else
                PrepareForDropOnSystem();
            ExecutePreparedDrop();
        }

        void DetermineShelvesBeingDragged(UILibrary.Util.DragDropParameter c)
        {
            shelvesBeingDragged = GetShelvesFromDraggedItem(c.DraggedItem).ToList();
            // Stacks that the drag will leave empty are deleted after the move. Example: dragging
            // both shelves of a two-shelf stack deletes it, but dragging only one keeps it.
            oldStacksToDelete = shelvesBeingDragged
                .Select(shelf => shelf.Stack)
                .Where(stack => stack != null)
                .Distinct()
                .Where(AllShelvesWillBeDragged)
                .ToList();
        }

        bool AllShelvesWillBeDragged(Stack stack)
        {
            return stack.Shelves.All(shelvesBeingDragged.Contains);
        }

        void PrepareForDropOnSystem()
        {
            dragTargetStackProvider = new Lazy<Stack>(() => new Stack { StorageSystem = dragTargetSystem });
            actionDescription = string.Format("created new stack with {0} on {1}",
                draggedShelvesDescription, dragTargetSystem);
        }

        void PrepareForDropOnStackOrShelf(object droppedItem)
        {
            // Dropping on a shelf targets that shelf's stack. If the shelf has no stack, the
            // target is null and the dragged shelves become unstacked.
            var stack = droppedItem as Stack ?? ((Shelf)droppedItem).Stack;
            dragTargetStackProvider = new Lazy<Stack>(() => stack);
            if (stack != null)
                PrepareForAdditionToStack(stack);
            else
                PrepareForUnstack();
        }

        void PrepareForAdditionToStack(Stack stack)
        {
            actionDescription = string.Format("added {0} to stack {1} on {2}",
                draggedShelvesDescription, GetStackName(stack), dragTargetSystem);
            // An empty target stack takes the dragged shelves' connection type, and the
            // description notes when that changes the stack's type. A non-empty stack keeps its
            // own type.
            if (stack.Shelves.Count == 0 && expectedShelfConnectionType != stack.Type)
                actionDescription = string.Format("{0}; corrected stack connection type to {1}", actionDescription, expectedShelfConnectionType);
            else
                if (stack.Shelves.Count > 0)
                    EnsureNonEmptyStackTypeDoesNotChangeOnShelfDrop(stack);
        }

        void PrepareForUnstack()
        {
            actionDescription = string.Format("Unstack {0}", draggedShelvesDescription);
        }

        void EnsureNonEmptyStackTypeDoesNotChangeOnShelfDrop(Stack stack)
        {
            expectedShelfConnectionType = stack.Type;
        }

        /// <summary>
        /// Shelves of class DS14 use the FC numbering scheme. All other shelves, including those
        /// with an unknown model, use the SAS scheme.
        /// </summary>
        static int GetNewShelfId(Stack stack, Shelf shelf)
        {
            if (shelf.ShelfModelIfKnown != null)
                if (shelf.ShelfModelIfKnown.GetClass() == ShelfClass.DS14)
                   return GetNewFCShelfId(stack);
            return GetNewSASShelfId(stack);
        }

        static int GetNewFCShelfId(Stack stack)
        {
            return GetNewShelfIdInStack(stack, 0, 1);
        }

        /// <summary>
        /// Returns the first unused number from stackId+startAt up to stackId+9, or stackId itself
        /// if all are taken. Example: stackId 20 with 20 and 21 used gives 22.
        /// </summary>
        static int GetNewShelfIdInStack(Stack stack, int stackId, int startAt)
        {
            // Deferred query, so stack.Shelves is read again on every Contains check.
            var usedIndexes = stack.Shelves.Select(s => s.Number);
            for (var i = startAt; i < 10; ++i)
            {
                var shelfId = stackId + i;
                if (!usedIndexes.Contains(shelfId))
                    return shelfId;
            }
            return stackId;
        }

        static int GetNewSASShelfId(Stack stack)
        {
            if (stack != null)
            {
                if (stack.Shelves.Count > 0)
                {
                    var destStackId = stack.Shelves.FirstOrDefault().Number;
                    // Rounds down to the stack's block of ten. Example: a first shelf numbered 34
                    // gives 30, so the search covers 30 to 39.
                    destStackId = destStackId - (destStackId % 10);
                    return GetNewShelfIdInStack(stack, destStackId, 0);
                }
                else
                {
                    // For an empty stack, pick the lowest block from 10 to 90 whose tens digit no
                    // other stack's first shelf uses. Example: stacks starting at 12 and 25 give
                    // 30.
                    var existingStacks = stack.Model.OfType<Stack>();
                    var usedStackIds = new List<int>();
                    foreach (var existing in existingStacks)
                    {
                        if (existing.Shelves != null && existing.Shelves.Count > 0)
                        {
                            usedStackIds.Add(existing.Shelves.FirstOrDefault().Number / 10);
                        }
                    }
                    for (var i = 1; i < 10; ++i)
                     {
                        if (!usedStackIds.Contains(i))
                        {
                            return (i * 10);
                        };
                    }
                }
            }
            // Reached for a null stack, or when every block from 10 to 90 is taken.
            return 0;
        }

        void ExecutePreparedDrop()
        {
            // Reading Value creates the new stack for a drop on a system; for an unstack it yields
            // null.
            var stack = dragTargetStackProvider.Value;
            {
                // All renumbering, moves, type changes and deletions share one undo group named by
                // actionDescription.
                using (new UndoGroupWrapper(undoProvider, actionDescription))
                {
                    foreach (var shelf in shelvesBeingDragged)
                        if (!shelf.IsEmbedded)
                        {
                            if (stack != null)
                                shelf.Number = GetNewShelfId(stack, shelf);
                            shelf.Stack = stack;
                        }
                    if (stack != null)
                        dragTargetStackProvider.Value.Type = expectedShelfConnectionType;
                    // Emptied source stacks are deleted last, after their shelves have moved away.
                    oldStacksToDelete.DeleteAll();
                }
            }
        }

        static bool ShelfConnectionIncompatibleWithStack(Shelf s, Stack stack)
        {
            return s.ShelfModelIfKnown != null && s.ShelfModelIfKnown.GetConnectionType() != stack.Type;
        }

        void DetermineExpectedShelfConnectionType()
        {
            // Known types are collected in drag order and the first one wins. Example: an FC shelf
            // plus a shelf with no model gives FC; if no shelf has a known type, the result is
            // SAS.
            expectedShelfConnectionType = shelvesBeingDragged
                .Where(s => s.ShelfModelIfKnown != null)
                .Select(s => s.ShelfModelIfKnown)
                .Select(GetConnectionTypeOrNull)
                .Where(type => type.HasValue)
                .Select(type => type.Value)
                .Distinct()
                .DefaultIfEmpty(ShelfConnectionType.SAS)
                .First();
        }

        static ShelfConnectionType? GetConnectionTypeOrNull(ShelfRow shelfInfo)
        {
            try
            {
                // A shelf model whose GetConnectionType throws NotImplementedException counts as
                // having no known type.
                return shelfInfo.GetConnectionType();
            }
            catch (NotImplementedException)
            {
                return null;
            }
        }

        static string GetStackName(Stack stack)
        {
            // Uses the first eight characters of the identifier's text as a short label; shorter
            // text would make Substring throw.
            return stack.Identifier.ToString().Substring(0, 8);
        }
    }
}
