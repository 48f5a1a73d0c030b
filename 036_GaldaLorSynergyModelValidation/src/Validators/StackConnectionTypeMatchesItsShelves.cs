/*
 * Checks that a stack's connection type agrees with the connection type of the shelf models in it.
 * ValidateProperty reads the stack's shelves, reduces them to their distinct known shelf models,
 * maps those to distinct connection types, and passes only when exactly one type remains and it
 * equals the stack's own. An empty stack, or one whose shelf models are all unknown, only gets a
 * debug note.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the shelves in the stack all have the same connection type, and that it matches the stack type.
    /// </summary>
    public class StackConnectionTypeMatchesItsShelves : ValidatesSpecificProperty<Stack, ShelfConnectionType>
    {
        public override string PropertyName { get { return "Type"; } }

        protected override void ValidateProperty(ShelfConnectionType type)
        {
            INotifiableCollection<Shelf> shelves = GetValueAndAddTargets((Stack s) => s.Shelves);
            if (shelves.Count == 0)
            {
                Add.Debug("stack has no shelves; can't cross-check connection type");
                return;
            }
            var models = GetDistinctShelfModels(shelves);
            // Shelves whose model is not yet known give null here, and the null is dropped before
            // GetConnectionType is called on it.
            var connectionTypes = models.Where(m => m != null).Select(m => m.GetConnectionType()).Distinct().ToList();
            if (connectionTypes.Count == 0)
            {
                Add.Debug("stack shelf models not yet known; can't cross-check connection type");
                return;
            }
            // Both conditions are needed: a mix such as {A, B} fails even when the stack type is
            // A.
            if (connectionTypes.Count == 1 && connectionTypes[0] == type)
            {
                return;
            }
            // Example: shelves all of type A on a stack of type B give "all of"; shelves of types
            // A and B give "some of".
            string qualifier = connectionTypes.Count == 1 ? "all of" : "some of";
            string msg = string.Format("stack connection type {0} inconsistent with {1} its shelves", type, qualifier);
            Add.Error(msg);
        }

        private List<ShelfRow> GetDistinctShelfModels(IEnumerable<Shelf> shelves)
        {
            return shelves.Select(GetShelfModel).Distinct().ToList();
        }

        private ShelfRow GetShelfModel(Shelf shelf)
        {
            return GetValueAndAddTargets(shelf, s => s.ShelfModelIfKnown);
        }
    }
}
