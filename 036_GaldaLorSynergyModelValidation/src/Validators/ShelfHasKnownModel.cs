/*
 * Reports a fatal result when a shelf's ShelfModelIfKnown is null, and a debug note when it holds
 * a shelf row.
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ShelfHasKnownModel : ValidatesSpecificProperty<Shelf, ShelfRow>
    {
        public override string PropertyName {  get { return "ShelfModelIfKnown"; } }

        protected override void ValidateProperty(ShelfRow shelfInfo)
        {
            // Null is the only case treated as unknown. Any row, whatever its contents, counts as
            // known.
            if (shelfInfo == null)
            {
                Add.Fatal("shelf has no known model");
            }
            else
            {
                Add.Debug("shelf has known model");
            }
        }
    }
}
