/*
 * Checks that every shelf in a stack shares one connection type and one connection speed, both
 * read from the shelf's known model. An empty stack gets only a debug message. Otherwise the type
 * and speed checks run independently, so a stack can get both errors.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StackedShelvesDoNotMixConnectionTypes : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
    {
        public override string PropertyName
        {
            get { return "Shelves"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            if(shelves.Count == 0)
            {
                Add.Debug("stack has no shelves; can't cross-check connection types/speeds");
                return;
            }

            var types = GetDistinctShelves(shelves, GetConnectionType);
            // The stack is non-empty here, so there is at least one value and "not 1" means two or
            // more; the distinct values are listed comma-joined.
            if(types.Count() != 1)
            {
                var msg = string.Format("stack has mixed connection types {0}", string.Join(",", types));
                Add.Error(msg);
            }

            var speeds = GetDistinctShelves(shelves, GetConnectionSpeed);
            if(speeds.Count() != 1)
            {
                var msg = string.Format("stack has mixed connection speeds {0}", string.Join(",", speeds));
                Add.Error(msg);
            }
        }

        /// <summary>
        /// Despite the name, this returns the distinct selected values, not shelves. Values are
        /// boxed as object, so Distinct compares them with their own Equals.
        /// </summary>
        private static List<object> GetDistinctShelves(IEnumerable<Shelf> shelves, System.Func<Shelf, object> selector)
        {
            return shelves.Select(selector).Distinct().ToList();
        }

        private object GetConnectionType(Shelf shelf)
        {
            return shelf.ShelfModelIfKnown.DriveType();
        }

        private object GetConnectionSpeed(Shelf shelf)
        {
            return shelf.ShelfModelIfKnown.ConnectionSpeed();
        }
    }
}
