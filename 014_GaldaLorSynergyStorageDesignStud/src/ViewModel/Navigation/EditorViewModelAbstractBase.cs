using GaldaLor.Synergy.Core.Aspects;
using System;
using System.Reflection;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
    /// <summary>
    /// Base for editor view models that navigate to the navigation view model given by <see cref="NavigationViewModelType"/>.
    /// </summary>
    public abstract class EditorViewModelAbstractBase : EditorViewModelTempBase 
    {
		public abstract Type NavigationViewModelType();
		public abstract BreadCrumb ParentBreadCrumb();
		public abstract String BreadCrumbName();
		public abstract void AddParentBreadCrumb();
		

		/// <summary>
		/// Check whether the context matches navigate criteria
		/// </summary>
		/// <param name="context">designate navigation context</param>
		/// <returns><code>true</code> if navigate criteria is met</returns>
		public override bool CheckAppropriateUIContext(object context)
		{
			IControlOverallNavigation navigate = (IControlOverallNavigation)context;
			// Exact type equality, so a subclass of NavigationViewModelType does not match.
			return navigate.NavigationViewModel.GetType() == NavigationViewModelType();
		}

		/// <summary>
		/// Open appropriate navigation
		/// </summary>
		/// <param name="context">designate navigation context</param>
		public override void OpenAppropriateUIContext(object context)
		{
			IControlOverallNavigation navigate = context as IControlOverallNavigation;
			// ParentBreadCrumb() must not return null here, since its Text is read before any
			// crumb is added.
			if (FindBreadCrumb(ParentBreadCrumb().Text, navigate) == null)
			{
				// AddParentBreadCrumb takes no context, so a subclass must reach navigation
				// through its own state.
				AddParentBreadCrumb();
			}
			NavigateTo(navigate);
		}
		
		/// <summary>
		/// Add bread crumb and navigate to whatever is defined by NavigationViewModelType
		/// </summary>
		/// <param name="sds"></param>
		private void NavigateTo(IControlOverallNavigation sds)
		{
			mainViewModel = sds;
			AddBreadCrumb(BreadCrumbName(), ParentBreadCrumb(), null);
			// The type must have a public constructor that takes only the navigation object;
			// otherwise constructorInfo is null and Invoke throws.
			ConstructorInfo constructorInfo = NavigationViewModelType().GetConstructor(new Type[] { typeof(IControlOverallNavigation) });
			BaseNavigationViewModel adbvm = constructorInfo.Invoke(new Object[] { sds }) as BaseNavigationViewModel;
			NavigateToNewPage(sds, adbvm);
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
