/*
 * Base class for network editor view models that routes the UI to the controller ports page. It
 * first makes sure a Network breadcrumb exists, then adds a Controller Ports breadcrumb and
 * navigates to a new ControllerPortsNavigationViewModel. The navigation context is kept in
 * mainViewModel so the parameterless NavigateTo can repeat the same route. The constructor links
 * the AutoNotifyPropertyChanged aspect to this class's change notification methods.
 */
using System;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	[AutoNotifyPropertyChanged]
    [EditorIsDefault]
	public abstract class NetworkViewModelBase : EditorViewModelTempBase
	{
		public override bool CheckAppropriateUIContext(object context)
		{
			// This is a direct cast, so a context that is not an IControlOverallNavigation throws
			// InvalidCastException instead of returning false.
			var sds = (IControlOverallNavigation) context;
			return sds.NavigationViewModel is ControllerPortsNavigationViewModel;
		}

		public override void OpenAppropriateUIContext(object context)
		{
			IControlOverallNavigation sds = context as IControlOverallNavigation;
			// The Network breadcrumb is added only when FindBreadCrumb finds none, so repeated
			// opens do not duplicate it. The cast to SDSMainViewModel uses as, so any other
			// context type yields null here.
			if (FindBreadCrumb("Network", sds) == null)
			{
				(sds as SDSMainViewModel).HomeNavigationViewModel.AddNetworkBreadCrumb();
			}
			NavigateTo(sds);
		}

		protected virtual void NavigateTo(IControlOverallNavigation sds)
		{
			// The context is stored before navigating so that the parameterless NavigateTo can
			// later repeat this route.
			mainViewModel = sds;
			AddBreadCrumb("Controller Ports", sds.HomeNavigationViewModel.Network);
			ControllerPortsNavigationViewModel controllerPortsNavigationViewModel = new ControllerPortsNavigationViewModel(sds);
			NavigateToNewPage(sds, controllerPortsNavigationViewModel);
		}

		protected override void NavigateTo()
		{
			NavigateTo(mainViewModel);
		}

		#region Boilerplate code to make aspect work with MVVM

		/// <summary>
		/// NonSerialized keeps the aspect out of serialized state. InitializeAspects rebuilds it
		/// with the same wiring the constructor uses.
		/// </summary>
		[NonSerialized]
		private AutoNotifyPropertyChangedAttribute _aspect;

		protected NetworkViewModelBase()
		{
			_aspect = new AutoNotifyPropertyChangedAttribute();
			_aspect.BaseOnPropertyChanged = OnPropertyChanged;
			_aspect.BaseOnExtendedPropertyChanged = OnExtendedPropertyChanged;
			_aspect.RuntimeInitializeInstance();
		}
		protected virtual void InitializeAspects()
		{
			_aspect = new AutoNotifyPropertyChangedAttribute();
			_aspect.BaseOnPropertyChanged = OnPropertyChanged;
			_aspect.BaseOnExtendedPropertyChanged = OnExtendedPropertyChanged;
			_aspect.RuntimeInitializeInstance();
		}
		#endregion
	}
}
