/*
 * Adds an error when a stack holding a DS2246 shelf also holds any other shelf model. Each shelf
 * is mapped to its model name and the names are deduplicated. The list is then checked for DS2246,
 * and after that for a second entry. Empty stacks and stacks without DS2246 only get debug notes.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StackWithDS2246IsHomogenous : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
    {
        public override string PropertyName
        {
            get
            {
                return "Shelves";
            }
        }

        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            if (shelves.Count == 0)
            {
                AddDebugMessageForNoShelves();
                return;
            }
            ValidateShelfModelNames(shelves);
        }

        private void ValidateShelfModelNames(INotifiableCollection<Shelf> shelves)
        {
            List<string> distinctShelfModelNames = GetDistinctShelfModelNames(shelves);
            ValidateShelfModelNames(distinctShelfModelNames);
        }

        private void ValidateShelfModelNames(List<string> modelNames)
        {
            // Only an exact, case-sensitive match on the whole name counts.
            if (!modelNames.Contains("DS2246"))
            {
                AddDebugMessageForNoDS2246Shelves();
                return;
            }

            // After deduplication, more than one entry means a second model. A shelf with an
            // unknown model contributes an empty string, which also counts as another model.
            if (modelNames.Count > 1)
                AddErrorMessage();
        }

        private void AddErrorMessage()
        {
            Add.Error("DS2246 shelves must not share a stack with other shelf models");
        }

        private void AddDebugMessageForNoDS2246Shelves()
        {
            Add.Debug("stack has no DS2246 shelves");
        }

        private void AddDebugMessageForNoShelves()
        {
            Add.Debug("stack has no shelves; can't cross-check DS2246 homogeneity");
        }

        private List<string> GetDistinctShelfModelNames(IEnumerable<Shelf> shelves)
        {
            return shelves.Select(GetShelfModelName).Distinct().ToList();
        }

        private string GetShelfModelName(Shelf shelf)
        {
            // An unknown model maps to the empty string, so all such shelves collapse into one
            // distinct entry.
            var shelfRow = GetValueAndAddTargets(shelf, s => s.ShelfModelIfKnown);
            return shelfRow == null ? string.Empty : shelfRow.ShelfName;
        }

        public override string ToString()
        {
            return "stack with DS2246 is homogenous";
        }
    }
}
