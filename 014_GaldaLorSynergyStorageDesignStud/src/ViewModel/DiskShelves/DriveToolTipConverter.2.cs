/*
 * Produces tooltip text for a shelf or drive from a multi-binding of the hovered item, its storage
 * system and, for drives, the containing shelf row. A shelf proxy yields its own description. A
 * drive yields its display name followed by a note on encryption and Flash Pool support. The Flash
 * Pool part comes from the bound platform's shelf-drive row that matches both that shelf row and
 * that drive.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class DriveToolTipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            DriveRow drive = null;
            BoundPlatformOsShelfDriveRow osShelfDrive = null;
            // This is read before any type check, so the binding must always supply at least two
            // values.
            StorageSystem system = values[1] as StorageSystem;
            ShelfConfigProxy shelf;
           
            if (values[0] is ShelfConfigProxy)
            {
                shelf = values[0] as ShelfConfigProxy;
                return (shelf.Description);
            }
            
            if (values[0] is DriveRow)
            {             
                drive = values[0] as DriveRow;
                ShelfRow shelfRow = values[2] as ShelfRow;
                           
                if (drive != null && shelfRow != null)
                {
                    BoundPlatformOsShelfDriveRow[] boundPlatformOsShelfDriveRows =
                        system.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();
                    // If no row matches both shelf and drive, osShelfDrive stays null and only the
                    // encryption flag can add a note.
                    osShelfDrive =
                        boundPlatformOsShelfDriveRows.Where(
                            r => r.BoundShelfDriveRow.ShelfRow == shelfRow && r.BoundShelfDriveRow.DriveRow == drive).
                            FirstOrDefault();
                }
            }

            if (drive == null)
            {
                return string.Empty;
            }

            string description = string.Empty;
            // Both flags count only for the exact, case-sensitive text "yes".
            bool isEncrypted = !drive.IsIsEncryptedNull() && drive.IsEncrypted.Equals("yes");

            if (isEncrypted && osShelfDrive != null && osShelfDrive.SupportsFlashPool.Equals("yes"))
            {
                description = "(Encrypted & support Flash Pool)";
            }
            else if (isEncrypted)
            {
                description = "(Encrypted)";
            }
            else if (osShelfDrive != null && osShelfDrive.SupportsFlashPool.Equals("yes"))
            {
                description = "(Support Flash Pool)";
            }
            
            // Trim drops the trailing space left when no note applies, so a plain drive shows just
            // its display name.
            return (ExtendsDriveRow.GetDriveDisplayName(drive,true) + " " + description).Trim();
        }      
       
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
