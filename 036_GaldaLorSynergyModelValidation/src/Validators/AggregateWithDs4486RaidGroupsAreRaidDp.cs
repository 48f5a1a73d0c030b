/*
 * Requires RAID-DP wherever an aggregate's drives include DS4486 shelves. Each drive's RAID group
 * is looked up, and the RAID type of the aggregate that owns that group is compared with RAID_DP.
 * Any mismatch gives one error, and otherwise success is declared.
 */
using System.Linq;
using System.Diagnostics;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateWithDs4486RaidGroupsAreRaidDp : ValidatesSpecificProperty<Aggregate, INotifiableCollection<Drive> >
    {
        public override string PropertyName { get { return "Drives"; } }

        protected override void ValidateProperty(INotifiableCollection<Drive> drives)
        {
            if(ExtendsToProvideCompatibility.ContainsAnyDS4486Shelves(drives))
            {
                // There is one entry per drive, so a group repeats once for each of its drives,
                // which changes how often the same type is read but not the result of Any.
                var raidGroups = 
                    from d in drives
                    select GetValueAndAddTargets(d, dr => dr.RaidGroup);
                var nonDpGroups = 
                    from rg in raidGroups
                    where GetValueAndAddTargets(rg, rg1 => rg1.Aggregate.RAIDType) != RaidType.RAID_DP
                    select rg;
                if(nonDpGroups.Any())
                {
                    Add.Error("aggregate contains drives in DS4486, and has a non RAID-DP RaidType.");
                }
                else
                {
                    DeclareSuccess();
                }
            } else
            {
                Add.Debug("no DS4486 in aggregate");
            }
        }
    }
}
