using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Aggregate: drives in a DS4486 slot do not belong to the same RAID group as another drive in the same slot.
    /// </summary>
    public class AggregateWithDs4486DrivesDoNotBelongToSameRaidGroupAsAnotherDriveInSameSlot : ValidatesSpecificProperty<Aggregate, INotifiableCollection<Drive>>
    {
        /// <summary>
        /// Make sure what we claim we do is consistent with ToString below.
        /// </summary>
        public override string PropertyName
        {
            get { return "Drives"; }
        }
        
        /// <summary>
        /// Only allow aggregates with ds 4486 drives in them, and have drives in the same slot not in the same raid group as each other)
        /// </summary>
        protected override void ValidateProperty(INotifiableCollection<Drive> drives)
        {
            if (ExtendsToProvideCompatibility.ContainsAnyDS4486Shelves(drives))
            {
                var physicalDrives = drives.OfType<PhysicalDrive>();
                var violators = GetViolators(physicalDrives);
                if (violators.Any())
                {
                    // Only the first offending slot is reported, naming its first clashing pair.
                    var offendingGroup = violators.First();
                    var pair = offendingGroup.SelectMany((a, i) => offendingGroup.Skip(i + 1).Where(b => a.Shelf == b.Shelf && a.RaidGroup == b.RaidGroup), (a, b) => new[] { a, b }).First();
                    Add.Error(string.Format("aggregate contains drives in DS4486 where a drive belongs to the same RAID group " +
                        "as another drive in the same slot={0} for {1} and {2}.",offendingGroup.Key, pair[0], pair[1]));
                }
                else
                    DeclareSuccess();
            }
            else
            {
                Add.Debug("no DS4486 in aggregate");
            }
        }

        /// <summary>
        /// Returns violators where drives in the same DS4486 slot belong to the same RAID group.
        /// </summary>
        public static IEnumerable<IGrouping<int?, PhysicalDrive>> GetViolators(IEnumerable<PhysicalDrive> physicalDrives)
        {
            // Drives with the same slot number are grouped together even when they sit in
            // different shelves, so the same-shelf test below is still needed.
            var violators = physicalDrives.GroupBy(d => d.ShelfSlot).Where(g =>
            {
                // A slot holding a single drive cannot clash.
                if (g.Count() > 1)
                {
                    // Every pair of drives in a group is compared; a null slot never
                    // counts as a violation.
                    if (g.Key.HasValue)
                    {
                        var list = g.ToList();
                        return list.Where((a, i) => list.Skip(i + 1).Any(b => a.Shelf == b.Shelf && a.RaidGroup == b.RaidGroup)).Any();
                    }
                }
                return false;
            });
            return violators;
        }
    }
}
