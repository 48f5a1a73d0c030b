/*
 * Base class for validators of a stack's Shelves property. When the stack has no shelves,
 * ValidateProperty logs the subclass's debug message and stops, so ValidateShelves is only called
 * when shelves are present. The emptiness test reads CurrentPart.Shelves rather than the argument.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// A utility base class for validating the shelves of a stack.
    /// </summary>
    public abstract class ValidateStackShelves : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
    {
        public override string PropertyName { get { return "Shelves"; } }

        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            if (CurrentPart.Shelves.Count == 0)
            {
                Add.Debug(GetMessageForForNoShelves());
                return;
            }
            ValidateShelves(shelves);
        }

        protected abstract string GetMessageForForNoShelves();

        protected abstract void ValidateShelves(INotifiableCollection<Shelf> shelves);
    }
}
