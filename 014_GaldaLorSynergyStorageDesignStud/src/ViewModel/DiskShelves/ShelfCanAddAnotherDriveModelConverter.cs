/*
 * Turns a Shelf into a flag for whether another drive model can be added, with the "!" parameter
 * inverting it; any value that is not a Shelf gives false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class ShelfCanAddAnotherDriveModelConverter : IValueConverter
	{
	#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var shelf = value as Shelf;
			if (shelf != null)
			{
				// A shelf with no known model counts as full, and the short-circuit keeps
				// TotalDriveCount from being read on a null model.
				var filledUp = shelf.ShelfModelIfKnown == null || shelf.Drives.Count >= shelf.ShelfModelIfKnown.TotalDriveCount;

				var modelsAvailable = !filledUp && shelf.FindUnusedSupportedDriveModels().Count() > 0;
				var bForHeaders = "!".Equals(parameter);
				// XOR with the header flag: a shelf with room and unused models yields true
				// normally and false when the parameter is "!".
				return bForHeaders ^ (!filledUp && modelsAvailable);
			}
			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	#endregion
	}
}
