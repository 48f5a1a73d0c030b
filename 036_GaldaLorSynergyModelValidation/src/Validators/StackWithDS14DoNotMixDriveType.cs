/*
 * Checks the shelves of an FC-connected stack and reports one error when their drives, pooled
 * across all shelves, span more than one drive class. A stack with no shelves, or with another
 * connection type, produces no message.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StackWithDS14DoNotMixDriveType : ValidatesSpecificProperty <Stack, INotifiableCollection<Shelf>>
    {
        public override string PropertyName
        {
            get { return "Shelves"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            if(shelves.Count != 0 && CurrentPart.Type == Data.ShelfConnectionType.FC)
            {
                ValidateDriveType(shelves);
            }
        }

        private void ValidateDriveType(INotifiableCollection<Shelf> shelves)
        {
            // Counting distinct classes across every shelf means one shelf of FC drives plus one
            // of SATA drives gives 2 and an error. Three classes still give a single error.
            var drvTypes = shelves.SelectMany(s => s.Drives).Select(d => d.DriveClass).Distinct();
            if(drvTypes.Count() > 1)
            {
                AddErrorMessage();
            }
        }

        private void AddErrorMessage()
        {
            Add.Error("FC and SATA can't mixed in DS14");
        }
        
        public override string ToString()
        {
            return "stack with DS14 do not mix drive type";
        }
    }
}
