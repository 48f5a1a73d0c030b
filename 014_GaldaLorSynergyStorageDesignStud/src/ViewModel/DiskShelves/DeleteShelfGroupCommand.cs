/*
 * Deletes a shelf group by setting its shelf count to zero, allowed only when the group permits
 * shelf count adjustment.
 */
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class DeleteShelfGroupCommand : CommandBase
	{
		public override bool CanExecute(object parameter)
		{
			return parameter is ShelfGroup && ((ShelfGroup)parameter).ShelfCountAdjustmentEnabled;
		}

		public override void Execute(object parameter)
		{
			((ShelfGroup)parameter).ShelfCount = 0;
		}
	}	
}
