/*
 * Validates the Number of an external FC shelf. The guards run in order: embedded shelf, unknown
 * shelf model, then non-FC connection type. Each returns after a debug note. A remaining shelf
 * must have a number from 1 to 6 and must not share it with another shelf in its stack.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Checks the shelf Number of external FC shelves. Embedded, unknown-model and non-FC shelves
    /// are skipped with a debug note only.
    /// </summary>
    [Validator(
        "CAA00FB4-7FB6-4233-813C-5F65477B562D",
        Intent = "An FC storage shelf should have a shelf ID in between 1 to 6"
    )]
    public class FCShelfShouldHaveShelfIdInBetween1To6 : ValidatesSpecificProperty<Shelf, int>
    {
        public override string PropertyName { get { return "Number"; } }

        protected override void ValidateProperty(int value)
        {
            if (CurrentPart.IsEmbedded)
            {
                Add.Debug("not an external shelf");
                return;
            }
            // This must come before the connection-type lookup below, which calls a method on
            // ShelfModelIfKnown.
            if (CurrentPart.ShelfModelIfKnown == null)
            {
                Add.Debug("shelf model is not set. can't validate shelf id");
                return;
            }

            var ct = CurrentPart.ShelfModelIfKnown.GetConnectionType();
            if (ct != ShelfConnectionType.FC)
            {
                Add.Debug("not a FC external shelf");
                return;
            }
            // The earlier returns guarantee that both conditions already hold when execution
            // reaches this point.
            if (!CurrentPart.IsEmbedded && ct.Equals(ShelfConnectionType.FC))
            {
                // For example, 0 or 7 fails. Returning here keeps an out-of-range number from also
                // getting the uniqueness error.
                if (value < 1 || value > 6)
                {
                    Add.Error("FC shelfId has to be 1-6");
                    return;
                }

                // The count includes the current shelf, so any value above 1 means another shelf
                // in the same stack has this number. Two shelves both numbered 3 each get this
                // error.
                if (CurrentPart.Stack.Shelves.Where(s => s.Number == value).Count() > 1)
                    Add.Error("FC shelfId has to be unique in a loop");
            }
        }

        public override string ToString() { return "FC external shelf has shelfId between 1 to 6"; }

    }
}
