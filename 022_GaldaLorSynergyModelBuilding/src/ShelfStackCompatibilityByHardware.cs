/*
 * Decides whether a source and a destination shelf may share a stack. IsCompatible requires both
 * shelves and both shelf models to be known, then compares the class of the first drive on each
 * shelf. SSD pairs only with SSD. FC_SAS and SATA pair with their own class, or with each other
 * when segregation is off and at least one of the two shelf models is not SAS-connected.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Building
{
    public class ShelfStackCompatibilityByHardware
    {
        readonly Shelf source;
        readonly Shelf dest;

        /// <summary>
        /// Both known shelf models must report the same connection speed.
        /// </summary>
        static bool CanShelfBeMixedInStackByBandwidth(Shelf shelf1, Shelf shelf2)
        {
            return shelf1.ShelfModelIfKnown.ConnectionSpeed() == shelf2.ShelfModelIfKnown.ConnectionSpeed();
        }

        private bool ShouldShelfBeMixedInStackByBestPractice(Shelf shelf1, Shelf shelf2)
        {
            return true;
        }

        static bool CanShelfBeMixedInStackByConnectionType(Shelf shelf1, Shelf shelf2, bool segregateSASSATADisks)
        {
            switch (shelf1.Drives.First().DriveClass)
            {
                case DriveType.SSD:
                    return ((shelf2.Drives.First()).DriveClass == DriveType.SSD);

                case DriveType.FC_SAS:
                    // Example: an FC_SAS source and a SATA destination, with segregation off and a
                    // non-SAS source model, give true; with segregation on, the same pair gives
                    // false.
                    return (((shelf2.Drives.First()).DriveClass == DriveType.FC_SAS) || (!segregateSASSATADisks && ((shelf1.ShelfModelIfKnown.GetConnectionType() != ShelfConnectionType.SAS) || (shelf2.ShelfModelIfKnown.GetConnectionType() != ShelfConnectionType.SAS)) && ((shelf2.Drives.First()).DriveClass == DriveType.SATA)));
                    
                case DriveType.SATA:
                    return (((shelf2.Drives.First()).DriveClass == DriveType.SATA) || (!segregateSASSATADisks && ((shelf1.ShelfModelIfKnown.GetConnectionType() != ShelfConnectionType.SAS) || (shelf2.ShelfModelIfKnown.GetConnectionType() != ShelfConnectionType.SAS)) && ((shelf2.Drives.First()).DriveClass == DriveType.FC_SAS)));

                // Any drive class not listed here matches anything (DriveType has no unknown class).
                default:
                    return true;
            }
        }

        public ShelfStackCompatibilityByHardware(Shelf source, Shelf dest)
        {
            this.source = source;
            this.dest = dest;
        }

        public bool IsDefined()
        {
            return (source != null && dest != null  && source.ShelfModelIfKnown != null && dest.ShelfModelIfKnown != null);
        }

        /// <summary>
        /// Segregation defaults to on, so FC_SAS and SATA shelves mix only when a caller passes
        /// false.
        /// </summary>
        public bool IsCompatible(bool segregateSASSATADisks = true)
        {
            return IsDefined() && CanShelfBeMixedInStackByConnectionType(source, dest, segregateSASSATADisks);
        }
    }
}
