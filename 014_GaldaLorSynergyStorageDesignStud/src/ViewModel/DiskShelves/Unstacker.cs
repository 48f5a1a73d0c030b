/*
 * Breaks a storage model object apart in one of three ways, chosen by its runtime type, behind a
 * non-generic interface that callers reach through the static For factory. For maps a
 * StorageSystem, Stack or Shelf to a fresh unstacker. The nested UnstackerOf<T> casts the object
 * argument to T and forwards it to typed overrides, so callers must pass the same kind of object
 * they gave to For. Each unstacker offers a check, a readable description and the destructive
 * operation, and keeps no state between calls.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Operates on a Storage System to break it into pieces.
    /// There are three kinds of pieces here:
    /// 1. The system itself, whose bridges and stacks are all deleted.
    /// 2. The stack, which is deleted along with the bridge it uses.
    /// 3. The shelf, which is taken out of its stack; the stack is deleted too when the shelf was its only one and it has no channel mappings.
    /// </summary>
    public abstract class Unstacker
    {
        public abstract bool CanUnstack(object item);
        public abstract string GetUnstackDescription(object item);
        public abstract void Unstack(object item);
        
        /// <summary>
        /// Each public override here casts item to T, which throws InvalidCastException for any
        /// other type; the match holds only when the object given to For is the one passed in.
        /// </summary>
        public abstract class UnstackerOf<T> : Unstacker
        {
            protected abstract bool CanUnstack(T item);
            protected abstract void Unstack(T item);

            public override bool CanUnstack(object item)
            {
                return CanUnstack((T)item);
            }

            public override string GetUnstackDescription(object item)
            {
                return GetUnstackDescription((T) item);
            }
            
            public override void Unstack(object item)
            {
                Unstack((T)item);
            }

            /// <summary>
            /// Default description, used by the shelf unstacker, built from the item's ToString.
            /// </summary>
            protected virtual string GetUnstackDescription(T item)
            {
                return string.Format("unstack {0}", item);
            }
        }

        public class UnstacksShelf : UnstackerOf<Shelf>
        {
            protected override bool CanUnstack(Shelf shelf)
            {
                // The check matters because Unstack reads shelf.Stack without a null check.
                return shelf.Stack != null;
            }

            protected override void Unstack(Shelf shelf)
            {
                // A shelf that is the last one in its stack takes the stack with it only when no
                // channel mapping is set; otherwise only the shelf's link to the stack is cleared
                // and the stack stays. The mapping check runs only when the shelf is alone.
                if (ShelfIsOnlyShelfInStack(shelf) && StackHasNoMappings(shelf.Stack))
                {
                    shelf.Stack.Delete();
                }
                else
                {
                    shelf.Stack = null;
                }

                // Runs in both branches, so a detached shelf always ends with Number 0.
                shelf.Number = 0;
            }

            private static bool ShelfIsOnlyShelfInStack(Shelf shelf)
            {
                return shelf.Stack.Shelves.Count == 1;
            }

            private static bool StackHasNoMappings(Stack stack)
            {
                // A stack counts as unmapped when every value in AllChannelMappings is null, and
                // also when the map is empty.
                return !stack.AllChannelMappings.Values.Any(p => p != null);
            }
        }

        public class UnstacksStack : UnstackerOf<Stack>
        {
            protected override bool CanUnstack(Stack stack)
            {
                // Any stack qualifies, including one with no shelves.
                return true;
            }

            protected override void Unstack(Stack stack)
            {
                // The bridge found for this stack is deleted first, then the stack.
                ExtendsEnumerationsOfModelObjects.DeleteAll(ExtendsStack.FindBridgeUsedByStack(stack));
                stack.Delete();
            }

            protected override string GetUnstackDescription(Stack stack)
            {
                // With 3 shelves the text reads "unstack 3" plus the word shelf pluralised by
                // PluralizationHelper for that count, then "from" and the system's text.
                return stack.Shelves.Count == 0
                           ? string.Format("delete empty stack from {0}", stack.StorageSystem)
                           : string.Format("unstack {0} {1} from {2}", stack.Shelves.Count,
                                           PluralizationHelper.ToWellPluralizedString(stack.Shelves.Count, "shelf"),
                                           stack.StorageSystem);
            }
        }

        public class UnstacksSystem : UnstackerOf<StorageSystem>
        {
            protected override bool CanUnstack(StorageSystem system)
            {
                // A system with no stacks has nothing to unstack, which disables the command.
                return system.Stacks.Count > 0;
            }

            protected override void Unstack(StorageSystem system)
            {
                // Bridges go before stacks, the same order the stack unstacker uses.
                ExtendsEnumerationsOfModelObjects.DeleteAll(system.Bridges);
                ExtendsEnumerationsOfModelObjects.DeleteAll(system.Stacks);
            }

            protected override string GetUnstackDescription(StorageSystem system)
            {
                // Example: stacks holding 2, 0, 3 and 0 shelves give emptyStackCount 2,
                // numberOfNonemptyStacks 2 and numberOfShelves 5. That yields one piece for the 5
                // shelves from 2 stacks and one for deleting 2 empty stacks.
                var emptyStackCount = system.Stacks.Count(s => s.Shelves.Count == 0);
                var numberOfNonemptyStacks = system.Stacks.Count - emptyStackCount;
                var numberOfShelves = system.Stacks.SelectMany(s => s.Shelves).Count();
                var pieces = new System.Collections.Generic.List<string>();
                var shelfDescription = string.Format("unstack {0} {1}", numberOfShelves,
                                                     PluralizationHelper.ToWellPluralizedString(numberOfShelves, "shelf"));
                // With exactly one nonempty stack, the stack count is left out; with none, no
                // shelf piece is added.
                if (numberOfNonemptyStacks == 1)
                {
                    pieces.Add(shelfDescription);
                }
                else if (numberOfNonemptyStacks > 1)
                {
                    var numbersDescription = string.Format("{0} from {1} {2}", shelfDescription, numberOfNonemptyStacks,
                                                           PluralizationHelper.ToWellPluralizedString(numberOfNonemptyStacks,
                                                                                   "stack"));
                    pieces.Add(numbersDescription);
                }

                if (emptyStackCount > 0)
                {
                    var emptyStackDescription = string.Format("delete {0} empty {1}", emptyStackCount,
                                                              PluralizationHelper.ToWellPluralizedString(emptyStackCount, "stack"));
                    pieces.Add(emptyStackDescription);
                }

                // When CanUnstack holds, there is at least one stack, so at least one piece is
                // always present to join.
                return ListJoiningHelper.ToWellFormedEnglishList(pieces);
            }
        }

        /// <summary>
        /// A new instance is returned on every call, and StorageSystem is tested first. Any other
        /// object, including null, raises ArgumentException.
        /// </summary>
        public static Unstacker For(object parameter)
        {
            if (parameter is StorageSystem) return new UnstacksSystem();
            if (parameter is Stack) return new UnstacksStack();
            if (parameter is Shelf) return new UnstacksShelf();
            throw new ArgumentException("parameter");
        }
    }
}
