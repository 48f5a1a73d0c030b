using System;
using System.Collections.Generic;
using System.Linq;
using DM = GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// Extension helpers that classify a shelf row by its ShelfName; the string overloads and the
    /// ShelfClass-based overloads can disagree for the same name.
    /// </summary>
    public static class ExtendsShelfRow
    {
        // This is a hack for now.
        // If the user has a bad AUM then CM might add new shelf or drive classes
        // that the UM does not know how to deal with. I don't want to throw an
        // exception in these cases and would rather apply some defaults.
        public static ShelfClass? GetClass(this DM.ShelfRow shelfRow)
        {
            ShelfClass shelfClass;
            // Case-insensitive match against ShelfClass names, so "ds4246" parses too; a numeric
            // string such as "3" would also parse as an enum value.
            if(Enum.TryParse(shelfRow.ShelfName, true, out shelfClass))
            {
                return shelfClass;
            }
            else if (shelfRow.ShelfName.StartsWith("DS14-Mk"))
            {
                // Any "DS14-Mk..." variant collapses to DS14; the FC/AT suffix is read later from
                // the raw name.
                return ShelfClass.DS14;
            }
            else if (shelfRow.ShelfName.Equals("DiskShelf14"))
            {
                // Some early 0.8 build had DiskShelf14 as the name of the shelf.
                return ShelfClass.DS14;
            }
            // none of the above
            return null;
        }

        public static ShelfConnectionType GetConnectionType(this DM.ShelfRow shelfRow)
        {
            if (shelfRow == null)
            {
                throw new ArgumentNullException("shelfRow");
            }

            // An unrecognised name maps to Auto, which no case lists, so it lands in default and
            // throws.
            switch (shelfRow.GetClass() ?? ShelfClass.Auto)
            {
                case ShelfClass.DS14:
                    return ShelfConnectionType.FC;

                case ShelfClass.DS4243:
                case ShelfClass.DS2246:
                case ShelfClass.DS4483:
                case ShelfClass.DS4486:
                case ShelfClass.DS4246:
                case ShelfClass.DS2126:
                case ShelfClass.DS12:
                case ShelfClass.DS20:
                case ShelfClass.DE1600:
                case ShelfClass.DE5600:
                case ShelfClass.DE6600:
                    return ShelfConnectionType.SAS;

                default:
                    // Reached for Auto or any ShelfClass value added without a case here.
                    throw new NotImplementedException(string.Format("unknown shelf class for: {0}", shelfRow.ShelfName));
            }
        }

        /// <summary>
        /// Get the number of drives that fit in this shelf.
        /// </summary>
        public static Int32 GetSize(this DM.ShelfRow shelfRow)
        {
            return shelfRow.TotalDriveCount;
        }

        public static Int32 GetMaxShelfId(this DM.ShelfRow shelfRow)
        {
            // DS14 shelves allow IDs up to 6, every other shelf including unrecognised ones up to
            // 98.
            return (shelfRow.GetClass() == ShelfClass.DS14) ? 6 : 98;
        }

        public static int GetMinDriveCount(this DM.ShelfRow shelfRow)
        {
            if (shelfRow == null)
            {
                throw new ArgumentNullException("shelfRow");
            }

            // The shelf row is ignored beyond the null check; every shelf gets the same minimum of
            // 2.
            return 2;
        }

        public static ShelfConnectionType DriveType(this DM.ShelfRow shelfRow)
        {
            return GetDriveType(shelfRow.ShelfName);
        }

        public static Int32 ConnectionSpeed(this DM.ShelfRow shelfRow)
        {
            return GetConnectionSpeed(shelfRow.ShelfName);
        }

        /// <summary>
        /// Get the drive connection type of a shelf.
        /// </summary>
        public static ShelfConnectionType GetDriveType(DM.ShelfRow shelfRow)
        {
            if (shelfRow == null)
            {
                throw new ArgumentNullException("shelfRow");
            }

            switch (shelfRow.GetClass() ?? ShelfClass.Auto)
            {
                case ShelfClass.DS14:
                    return GetDS14DriveType(shelfRow.ShelfName);

                case ShelfClass.DS4243:
                case ShelfClass.DS2246:
                case ShelfClass.DS4483:
                case ShelfClass.DS4486:
                case ShelfClass.DS4246:
                case ShelfClass.DS2126:
                case ShelfClass.DS12:
                case ShelfClass.DS20:
                    return ShelfConnectionType.SAS;

                default:
                    // DE1600, DE5600, DE6600 and unrecognised names fall through to
                    // GetConnectionType, which returns SAS for the DE classes and throws for the
                    // rest.
                    return GetConnectionType(shelfRow);
            }
        }

        /// <summary>
        /// Get DS14 Drive Connection Type
        /// </summary>
        private static ShelfConnectionType GetDS14DriveType(string shelfName)
        {
            if (shelfName.EndsWith("FC"))
            {
                return ShelfConnectionType.FC;
            }

            if (shelfName.EndsWith("AT"))
            {
                return ShelfConnectionType.SATA;
            }

            // A DS14 name without an FC or AT suffix has no drive type and throws.
            throw new NotImplementedException(string.Format("unknown shelf class for: {0}", shelfName));
        }

        private static ShelfConnectionType GetDriveType(string shelfName)
        {
            if (shelfName.StartsWith("DS14"))
            {
                return GetDS14DriveType(shelfName);
            }

            if (shelfName.StartsWith("DS12") || shelfName.StartsWith("DS20"))
            {
                return ShelfConnectionType.SAS;
            }

            int value;
            // Substring(2, 4) throws ArgumentOutOfRangeException for names shorter than six
            // characters, so "DS12" and "DS20" must be caught above first.
            if (shelfName.StartsWith("DS") && int.TryParse(shelfName.Substring(2, 4), out value))
            {
                return ShelfConnectionType.SAS;
            }

            if (shelfName.StartsWith("DE"))
            {
                return ShelfConnectionType.SAS;
            }

            // Names matching none of the prefixes throw rather than default.
            throw new NotImplementedException(string.Format("unknown shelf class for: {0}", shelfName));
        }

        /// <summary>
        /// Get the connection speed in Gb/s of a shelf.
        /// </summary>
        public static Int32 GetConnectionSpeed(DM.ShelfRow shelfRow)
        {
            // Auto, DS12, DS20 and the DE classes have no case and fall through to 0.
            switch (shelfRow.GetClass() ?? ShelfClass.Auto)
            {
                case ShelfClass.DS14:
                {
                    return GetDS14ConnectionSpeed(shelfRow.ShelfName);
                }
                case ShelfClass.DS2246:
                {
                    return 6;
                }
                case ShelfClass.DS4243:
                {
                    return 3;
                }
                case ShelfClass.DS4483:
                {
                    return 3;
                }
                case ShelfClass.DS4486:
                {
                    return 6;
                }
                case ShelfClass.DS4246:
                {
                    return 6;
                }
                case ShelfClass.DS2126:
                {
                    return 6;
                }
            }

            // 0 means unknown speed, not an error.
            return 0;
        }

        /// <summary>
        /// Get DS14 connection speed
        /// </summary>
        /// <param name="shelfName">Name of the Shelf</param>
        /// <returns>connection speed on the shelf</returns>
        private static Int32 GetDS14ConnectionSpeed(String shelfName)
        {
            if (shelfName.EndsWith("FC"))
            {
                // A DS14 name ending in FC reports 16, one ending in AT reports 10, anything else
                // 0.
                return 16;
            }

            if (shelfName.EndsWith("AT"))
            {
                return 10;
            }

            return 0;
        }

        private static Int32 GetConnectionSpeed(string shelfName)
        {
            if(shelfName.StartsWith("DS14"))
            {
                return GetDS14ConnectionSpeed(shelfName);
            }

            int value;
            // Same six-character minimum as in GetDriveType; shorter DS names return 0 here.
            if (shelfName.StartsWith("DS") && shelfName.Length >= 6 && int.TryParse(shelfName.Substring(2, 4), out value))
            {
                // The speed is taken as the final character of the name, e.g. "DS4246" gives 6;
                // int.Parse throws if that character is not a digit.
                return int.Parse(shelfName.Substring(shelfName.Length - 1));
            }

            return 0;
        }

        /// <summary>
        /// Determines whether the specified shelf supports bound platform os.
        /// </summary>
        public static Boolean IsShelfSupportedByBoundPlatformOS(this DM.ShelfRow shelfRow, DM.BoundPlatformOSRow bpos)
        {
            // Contains uses the row type's equality, so the same BoundPlatformOSRow object is
            // expected rather than an equal copy.
            return (GetBoundPlatformOSThatSupportShelf(shelfRow).Contains(bpos));
        }

        /// <summary>
        /// Gets the bound platform os rows that support the specified shelf.
        /// </summary>
        /// <param name="shelfRow">Shelf Row</param>
        /// <returns>Bound Platform OS rows</returns>
        public static IEnumerable<DM.BoundPlatformOSRow> GetBoundPlatformOSThatSupportShelf(this DM.ShelfRow shelfRow)
        {
            // Walks shelf to bound shelf drive rows to their platform-OS links; Distinct removes
            // platform-OS rows reached through more than one drive.
            return
                shelfRow.GetBoundShelfDriveRows().SelectMany(bsd => bsd.GetBoundPlatformOsShelfDriveRows())
                        .Select(bposd => bposd.BoundPlatformOSRow)
                        .Distinct();
        }
    }
}
