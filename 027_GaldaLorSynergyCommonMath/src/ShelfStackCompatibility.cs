using System;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// Whether two shelves, given by shelf class and drive class, may share one stack, and how many
    /// shelves a stack of a shelf model takes.
    /// </summary>
    public class ShelfStackCompatibility : ICompatibility
    {
        private readonly ShelfClass? shelfClass1;
        private readonly DriveType driveClass1;
        private readonly ShelfClass? shelfClass2;
        private readonly DriveType driveClass2;

        public ShelfStackCompatibility(ShelfClass? shelfClass1, DriveType driveClass1, ShelfClass? shelfClass2, DriveType driveClass2)
        {
            this.shelfClass1 = shelfClass1;
            this.driveClass1 = driveClass1;
            this.shelfClass2 = shelfClass2;
            this.driveClass2 = driveClass2;
        }

        /// <summary>
        /// Both shelf classes must be known and connect the same way (DS14 by FC loop, the others
        /// by SAS); SSD shelves stack only with SSD shelves.
        /// </summary>
        public bool IsCompatible()
        {
            return shelfClass1.HasValue && shelfClass2.HasValue
                && (shelfClass1 == ShelfClass.DS14) == (shelfClass2 == ShelfClass.DS14)
                && (driveClass1 == DriveType.SSD) == (driveClass2 == DriveType.SSD);
        }

        /// <summary>
        /// Shelves per FC loop or SAS stack: 6 either way. Other connection types throw.
        /// </summary>
        public static int MaxShelves(ShelfRow shelfModel)
        {
            switch (shelfModel.GetConnectionType())
            {
                case ShelfConnectionType.FC:
                case ShelfConnectionType.SAS:
                    return 6;
                default:
                    throw new NotImplementedException("unknown shelf connection type");
            }
        }
    }
}
