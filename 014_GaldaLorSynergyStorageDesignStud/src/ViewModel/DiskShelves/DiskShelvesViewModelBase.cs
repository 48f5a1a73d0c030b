using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [EditorIsDefault]
	public abstract class DiskShelvesViewModelBase : EditorViewModelTempBase
    {
		/// <summary>
		/// Check whether the context matches navigate criteria
		/// </summary>
		/// <param name="context">designate navigation context</param>
		/// <returns><code>true</code> if navigate criteria is met</returns>
		public override bool CheckAppropriateUIContext(object context)
        {
			IControlOverallNavigation navigate = (IControlOverallNavigation)context;
			// Matched with is, so subclasses of DiskShelvesNavigator count as well.
			return navigate.NavigationViewModel  is DiskShelvesNavigator;
        }

		/// <summary>
		/// Open appropriate navigation
		/// </summary>
		/// <param name="context">designate navigation context</param>
		public override void OpenAppropriateUIContext(object context)
		{
			IControlOverallNavigation navigate = context as IControlOverallNavigation;
			if (FindBreadCrumb("Storage System", navigate) == null)
			{
				// The storage system crumb must exist first, because the Disk Shelves crumb is
				// attached to it.
				navigate.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
			}
			NavigateTo(navigate);
		}
		
		/// <summary>
		/// Add bread crumb and navigate to DiskShelvesNavigator
		/// </summary>
		/// <param name="sds"></param>
		private void NavigateTo(IControlOverallNavigation sds)
		{
			mainViewModel = sds;
			// The null menu items mean this crumb gets no menu, unlike Data Protection.
			AddBreadCrumb("Disk Shelves", StorageSystemBreadCrumb, null);
			DiskShelvesNavigator diskShelvesViewModel = new DiskShelvesNavigator(sds);
			NavigateToNewPage(sds, diskShelvesViewModel);
		}
		/// <summary>
		/// Navigate using the current main view model.
		/// </summary>
		protected override void NavigateTo()
		{
			this.NavigateTo(mainViewModel);
		}
	}
}
