using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
	/// <summary>
	/// A <see cref="IOpenViewModel"/> for synchronous replicaion and snapshot configuration
	/// </summary>
	[EditorIsDefault]
	public abstract class DataProtectionViewModelBase : EditorViewModelTempBase
	{
		/// <summary>
		/// Check whether the context matches navigate criteria
		/// </summary>
		/// <param name="context">designate navigation context</param>
		/// <returns><code>true</code> if navigate criteria is met</returns>
		public override bool CheckAppropriateUIContext(object context)
		{
			// A direct cast, so a context of any other type throws instead of returning false.
			IControlOverallNavigation navigate = (IControlOverallNavigation)context;
			return navigate.NavigationViewModel is DataProtectionNavigationViewModel;
		}

		/// <summary>
		/// Open appropriate navigation
		/// </summary>
		/// <param name="context">designate navigation context</param>
		public override void OpenAppropriateUIContext(object context)
		{
			IControlOverallNavigation navigate = context as IControlOverallNavigation;
			// The storage system crumb is added only once; data protection is then added beneath
			// it.
			if (FindBreadCrumb("Storage System", navigate) == null)
			{
				navigate.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
			}
			NavigateTo(navigate);
		}

		/// <summary>
		/// Add bread crumb and navigate to data protection navigation view model
		/// </summary>
		/// <param name="sds"></param>
		/// <returns></returns>
		protected DataProtectionNavigationViewModel NavigateTo(IControlOverallNavigation sds)
		{
			// The navigation object is stored so the parameterless NavigateTo can replay this
			// navigation later.
			mainViewModel = sds;
			AddBreadCrumb("Data Protection", StorageSystemBreadCrumb, StorageSystemNavigationViewModel.GetDataProtectionMenuItems(sds));
			// A new navigation view model is made on every call; nothing is reused.
			DataProtectionNavigationViewModel dataProtectionViewModel = new DataProtectionNavigationViewModel(sds);
			NavigateToNewPage(sds, dataProtectionViewModel);

			return dataProtectionViewModel;
		}

		/// <summary>
		/// Navigate using the current main view model.
		/// </summary>
		protected override void NavigateTo()
		{
			this.NavigateTo(mainViewModel);
		}

		/// <summary>
		/// Open the editor for the given cluster.
		/// </summary>
		/// <param name="c"></param>
		public void OpenCronJobs(Cluster c)
		{
			var finder = new EditorFinder();
			var editorExisting = finder.CreateEditorFor(c);
			// This assumes mainViewModel is an SDSMainViewModel; any other implementation throws
			// an invalid cast.
			EditorFinderHelper.SwitchToFoundEditor((SDSMainViewModel)mainViewModel, editorExisting);
		}
	}
}
