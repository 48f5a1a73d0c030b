/*
 * Reports on the rack placement of parts that have a rack position. Embedded shelves are skipped.
 * A zero rack number or position is reported as information, because it will be assigned
 * automatically. Otherwise the part is compared with every other positioned part of the same
 * storage system in the same rack. Each overlapping unit range adds an error that targets the rack
 * number and position of both parts.
 */
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class RackElevationDoesNotClash : ValidatesSpecificType<IHaveRackPosition>
    {
        protected override void Validate(IHaveRackPosition part)
        {
            // These three reads run before any early return, so they happen even for embedded
            // shelves and for zero rack numbers or positions.
            GetValueAndAddTargets(s => s.RackNumber);
            GetValueAndAddTargets(s => s.PositionInRack);
            GetValueAndAddTargets(s => s.RackHeight);

            if (part is Shelf && ((Shelf) part).IsEmbedded)
            {
                Add.Debug("Shelf.IsEmbedded, no RackElevationClash");
                return;
            }
            
            // A zero rack number ends validation here, so the position check and the clash search
            // never run for such a part.
            if (part.RackNumber == 0)
            {
                if (part is Controller)
                {
                    Controller controller = (Controller) part;
                    // The Debug note is added only when some controller of this single-enclosure
                    // system already has a rack number above zero; the Information message below
                    // is added in every case.
                    if (controller.StorageSystem.IsSingleEnclosure())
                    {
                        // clustered system
                        if (controller.StorageSystem.Controllers.Where(c => c.RackNumber > 0).Any())
                        {
                            Add.Debug("SingleEnclosure clustered system, no RackElevationClash");
                        }
                    }
                }
                Add.Information("Rack number will be automatically determined.");
                return;
            }
            
            if (part.PositionInRack  == 0)
            {
                Add.Information("Position in Rack will be automatically determined.");
                return;
            }

            // GetStorageSystem returns null for anything but Controller and Shelf, so such parts
            // all fall into one group. The sequence is lazy, and both filters run as the foreach
            // enumerates it.
            var otherParties = ((BelongsToModel) CurrentPart).Model.OfType<IHaveRackPosition>()
                .Where(p => GetStorageSystem(p) == GetStorageSystem(CurrentPart))
                .Where(p => GetValueAndAddTargets(p, t => t.RackNumber) == CurrentPart.RackNumber && p != CurrentPart);

            // Every overlapping part adds its own error, so one part can collect several.
            foreach (IHaveRackPosition otherParty in otherParties)
            {
                if (IsRackCollides(CurrentPart, otherParty))
                {
                    AddRackCollisionMessage(CurrentPart, otherParty);
                }
            }
        }

        private static StorageSystem GetStorageSystem(IHaveRackPosition p)
        {
            if (p is Controller)
            {
                return (p as Controller).StorageSystem;
            }
            if (p is Shelf)
            {
                return (p as Shelf).StorageSystem;
            }
            return null;
        }

        private bool IsRackCollides(IHaveRackPosition part, IHaveRackPosition comparedWith)
        {
            var partPosition = GetValueAndAddTargets(part, p => p.PositionInRack);
            var comparedPosition = GetValueAndAddTargets(comparedWith, c => c.PositionInRack);

            // The end unit is inclusive: position 10 with height 2 occupies units 10 and 11.
            var partAssemblyRange = (partPosition + part.RackHeight) - 1;
            var partAssemblyStart = partPosition;

            var comparedAssemblyRange = (comparedPosition + comparedWith.RackHeight) - 1;
            var comparedAssemblyStart = comparedPosition;

            // This test passes when the part's last unit lies inside the other range, e.g. part
            // 10–11 against other 11–13; part 10–11 against 12–13 fails both tests.
            if ((partAssemblyRange >= comparedAssemblyStart) && (partAssemblyRange <= comparedAssemblyRange))
            {
                return true;
            }

            // This test passes when the part's first unit lies inside the other range, e.g. part
            // 12–14 against other 10–12.
            if((partAssemblyStart <= comparedAssemblyRange) && (partAssemblyStart >= comparedAssemblyStart))
            {
                return true;
            }

            // This test passes when the part encloses the other range, e.g. part 10–14 against
            // other 11–12.
            if ((partAssemblyStart <= comparedAssemblyStart) && (partAssemblyRange >= comparedAssemblyRange))
            {
                return true;
            }

            return false;
        }
                
        private void AddRackCollisionMessage(IHaveRackPosition part, IHaveRackPosition compareWith)
        {
            // The text names only the part's rack, which equals the other's because of the filter
            // above.
            Message message = new Message(this, Message.Level.Error, string.Format("Rack position conflict in rack {0}", part.RackNumber))
                .WithTarget(part, "RackNumber")
                .WithTarget(compareWith, "RackNumber")
                .WithTarget(part, "PositionInRack")
                .WithTarget(compareWith, "PositionInRack");
            AddMessage(message);
        }
    }
}
