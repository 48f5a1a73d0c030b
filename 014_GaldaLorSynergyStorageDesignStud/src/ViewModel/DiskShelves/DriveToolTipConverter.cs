/*
 * Produces tooltip text and the encryption-icon state for drives and shelf configurations. The
 * tooltip converter expects the item first, the storage system second and the shelf third. A shelf
 * configuration returns its own description. A drive is matched against the platform's shelf-drive
 * rows to decide whether a flash-pool note is appended. The icon converter returns the strings
 * Hidden or Visible.
 */
using System;
using System.Linq;
using System.Windows.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class DriveToolTipConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DriveRow drive = null;
			BoundPlatformOsShelfDriveRow BORow = null;
			var storageSystem = values[1] as StorageSystem;

			if (values[0] is ShelfConfigProxy)
			{
				var proxy = values[0] as ShelfConfigProxy;
				return proxy.Description;
			}
			
			if (values[0] is DriveRow)
			{
				drive = values[0] as DriveRow;
				var shelf = values[2] as ShelfRow;
				if (drive != null && shelf != null)
				{
					// Find BoundPlatformOsShelfDriveRow
					var rows = storageSystem.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();
					// Both the shelf and the drive must match. FirstOrDefault leaves BORow null
					// when no row pairs them, which only drops the note.
					BORow = rows.Where(r => r.BoundShelfDriveRow.ShelfRow == shelf && r.BoundShelfDriveRow.DriveRow == drive).FirstOrDefault();
				}
			}

			string support = string.Empty;
			if (BORow != null && BORow.SupportsFlashPool.Equals("yes"))
			{
				support = "(Support Flash Pool)";
			}
			
			if (drive == null)
				return string.Empty;

			// Trim removes the trailing space that is left when support is empty.
			return (drive.GetDriveDisplayName(true) + " " + support).Trim();
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	public class EncryptedDriveIconVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null) 
				return "Hidden";

			var result = "Hidden";

			if (value is ShelfConfigProxy)
			{
				var driveCollection = (value as ShelfConfigProxy).DriveRow;
				// One encrypted drive is enough to show the icon, so the loop stops at the first
				// match.
				foreach (var drive in driveCollection)
				{
					if (!drive.Item1.IsIsEncryptedNull() && drive.Item1.IsEncrypted == "yes")
					{
						result = "Visible"; 
						break;
					}
				}
			}
			else if (value is DriveRow)
			{
				var drive = value as DriveRow;
				// The null test comes first because reading a null column of a typed DataSet row
				// throws.
				if (!drive.IsIsEncryptedNull() && drive.IsEncrypted == "yes")
					result = "Visible";
			}

			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
