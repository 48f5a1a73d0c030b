/*
 * Checks a shelf's Stack, with the expectation reversed for embedded shelves. An embedded shelf
 * should be unstacked and any other shelf stacked. A mismatch gives a warning and a match gives
 * information.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ShelfIsStacked : ValidatesSpecificProperty<Shelf, Stack>
    {
        public override string PropertyName { get { return "Stack"; } }

        protected override void ValidateProperty(Stack stack)
        {
            if (CurrentPart.IsEmbedded)
            {
                if (stack != null)
                {
                    Add.Warning("embedded shelf is stacked");
                }
                else
                {
                    Add.Information("embedded shelf is not stacked");
                }
                // Returning keeps an embedded shelf from also getting the non-embedded message
                // below.
                return;
            }
            if (stack == null)
            {
                Add.Warning("shelf is not stacked");
            }
            else
            {
                Add.Information("shelf is stacked");
            }
        }
    }
}
