/*
 * Checks an aggregate's drives when any of them sit in DS4486 shelves. The physical drives are
 * grouped by known model. More than one model is an error, unless the aggregate is hybrid and the
 * models split into at most one SSD model and one non-SSD model, which only gets a debug note. A
 * single model, or no physical drives at all, declares success, and aggregates without DS4486
 * shelves only get a debug note.
 */
using System;
using System.Linq;
using System.Diagnostics;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateWithDs4486OnlyContainMatchingDrives : ValidatesSpecificProperty<Aggregate, INotifiableCollection<Drive> >
    {
        public override string PropertyName { get { return "Drives"; } }

        protected override void ValidateProperty(INotifiableCollection<Drive> drives)
        {
            if(ExtendsToProvideCompatibility.ContainsAnyDS4486Shelves(drives))
            {
                var phyDriveGroupedByModels =
                    from d in drives.OfType<PhysicalDrive>()
                    group d by GetValueAndAddTargets(d, dr => dr.PhysicalModelIfKnown);

                if(phyDriveGroupedByModels.Count() > 1)
                {
                    if(GetValueAndAddTargets((Aggregate a) => a.IsHybrid))
                    {
                        // Example: a hybrid aggregate with one SSD model and one disk model gives
                        // counts 1 and 1 and passes, while two disk models give 2 non-SSD groups
                        // and fall through to the error.
                        if( phyDriveGroupedByModels.Where(g => g.Key.GetDriveClass() != DriveType.SSD ).Count() < 2 &&
                            phyDriveGroupedByModels.Where(g => g.Key.GetDriveClass() == DriveType.SSD ).Count() < 2 )
                        {
                            Add.Debug("allowing SSD plus one more DriveType within a FlashPool with DS4486");
                            return;
                        }
                    }

                    Add.Error(string.Format("aggregate contains drives in DS4486, and has a mixture DriveModels {0}.", string.Join(", ", phyDriveGroupedByModels.Select(g => g.Key))));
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
