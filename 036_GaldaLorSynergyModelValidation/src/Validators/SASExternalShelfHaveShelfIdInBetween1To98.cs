using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// A SAS external shelf has a ShelfId between 1 to 98.
    /// </summary>
    /// <remarks>
    /// SAS shelf id must be between 1 to 98 for external shelves.
    /// This excludes 0 and 99; these are reserved
    /// for an embedded shelf and Data ONTAP drives.
    /// </remarks>
    public class SASExternalShelfHaveShelfIdInBetween1To98 : ValidatesSpecificProperty<Shelf, int>
    {
        /// <summary>
        /// The name of the member to validate.
        /// </summary>
        public override string PropertyName
        {
            get { return "Number"; }
        }
        /// <summary>
        /// Validates if the SAS extnal shelf has shelfId between 1 - 98.
        /// </summary>
        protected override void ValidateProperty(int value)
        {
            // Embedded shelves use the reserved id range and are not checked.
            if(CurrentPart.IsEmbedded)
            {
                Add.Debug("not an external shelf");
                return;
            }
            // Without a known model the connection type cannot be found, so the id is left
            // unchecked.
            if (CurrentPart.ShelfModelIfKnown == null)
            {
                Add.Debug("shelf model is not set. can't validate shelf id");
                return;
            }
            var type = CurrentPart.ShelfModelIfKnown.GetConnectionType();
            if (type == ShelfConnectionType.FC)
            {
                Add.Debug("not a SAS external shelf");
                return;
            }

            if (type != ShelfConnectionType.FC)
            {
                // 0 and 99 are reserved; this is an error in a system with an embedded shelf and
                // only a warning otherwise.
                if (value.Equals(0) || value.Equals(99))
                {
                    string message = "0 is reserved for embedded shelf";
                    if (CurrentPart.Number.Equals(99))
                        message = "99 is reserved for Data ONTAP";
                    if (CurrentPart.StorageSystem.IsEmbedded())
                    {
                        Add.Error(message);
                        return;
                    }
                    Add.Warning(message);
                    return;
                }
                // Uniqueness is counted across all external, stacked, non-FC shelves of known model
                // in the system, and the current shelf is one of them, so a count above 1 means a
                // duplicate.
                var shelvesInCurrentInventory = CurrentPart.StorageSystem.Shelves.Where(s => !s.IsEmbedded && s.Stack != null 
                    && s.ShelfModelIfKnown != null && s.ShelfModelIfKnown.GetConnectionType() != ShelfConnectionType.FC);
                var numberOfSasShelvesWithSameShelfId = shelvesInCurrentInventory.Where(s => s.Number == value).Count();
                if (numberOfSasShelvesWithSameShelfId > 1)
                {
                    Add.Error("SAS shelfId has to be unique in whole system");
                }
            }
        }

        /// <summary>
        /// String that describes this validator.
        /// </summary>
        public override string ToString()
        {
            return "SAS external shelf has shelfId between 1 to 98";
        }
    }
}
