using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// if an DS4246 is in a mixed drive configuration then it has a valid configuration.
    /// </summary>
    /// <remarks>
    /// OCUM should validate for only Mixed and not with pure HDD and SSD configuration.
    /// So HDD and SSD warning cannot be merged with single if conditions.
    /// </remarks>
    public class DS4246HasDrivesWithValidMixedConfiguration : ValidatesSpecificProperty<ContainsDrives, INotifiableCollection<Drive>>

    {
        /// <summary>
        /// Make sure what we claim we do is consistent with ToString below.
        /// </summary>
        public override string PropertyName
        {
            get { return "Drives"; }
        }
        /// <summary>
        /// Validates DS4246 that does not support more than 6SSD.
        /// </summary>
        protected override void ValidateProperty(INotifiableCollection<Drive> drives)
        {

            if (ExtendsToProvideCompatibility.ContainsAnyDS4246Shelves(drives))
            {
                // Embedded DS4246 shelves are excluded; the 6 + 18 rule below is for external
                // shelves only.
                if (!((Shelf)this.CurrentPart).IsEmbedded)
                {
                    var physicalDrives = drives.OfType<PhysicalDrive>();
                    // Grouping by drive class registers each drive's class as a target, so
                    // changing a class reruns the rule.
                    var drivesByType = physicalDrives.GroupBy(d => GetValueAndAddTargets<PhysicalDrive, DriveType>(d, dr => dr.DriveClass));
                    // Only Flash Pool capable SSDs count here, while the 18 in the mixed check
                    // counts every non-SSD drive in the collection.
                    var sdds = (from d in (drives)
                                where
                                d.SupportFlashPool()
                                && d.DriveClass == DriveType.SSD
                                select d).Count();
                    // Mixed means more than one drive class with at least one Flash Pool SSD; for
                    // example 6 SSD + 18 HDD passes, while 4 SSD + 20 HDD warns.
                    if (drivesByType.Count() > 1 && sdds > 0)
                    {
                        // only 6SSD + 18HDD is supported for external DS4246.
                        if ((sdds != 6) || (drives.Where((d) => d.DriveClass != DriveType.SSD).Count() != 18))
                            Add.Warning("external DS4246 only support 6SSD + 18HDD in a mixed configuration.");
                    }
                    // A single class made up of Flash Pool SSDs is a pure SSD shelf, which gets
                    // its own warning.
                    if (drivesByType.Count() == 1 && sdds > 0)
                    {
                        Add.Warning("DS4246 does not support pure Flash Pool SSD drive.");
                    }
                }
            }
        }

        /// <summary>
        /// String that describes this validator.
        /// </summary>
        public override string ToString()
        {
            return "DS4246 has drives with valid mxed configuration";
        }
    }
}
