/*
 * Navigation entry for iGroups: it shows a blank welcome view and hides the navigation page. On
 * request it opens the mapping editor on the scenario model taken from the parent.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
	[AutoNotifyPropertyChanged]
	public class IGroupsNavigationViewModel : BaseNavigationViewModel
	{
		readonly ScenarioModel model;

		public IGroupsNavigationViewModel( IControlOverallNavigation parentViewModel )
			: base( parentViewModel )
		{
			// Read once here; every editor opened later works on this same model.
			model     = parentViewModel.ScenarioModel;
		}

		public override System.Windows.Controls.UserControl CreateView()
		{
			return new BlankWelcomeView();
		}


		public override void ShowHideNavigationView()
		{
			MainViewModel.NavigationPageVisibility = Visibility.Collapsed;
		}


		public void ShowIGroupMappingAndDisplayView()
		{
			// Each call builds a fresh editor with its default mover, so no selection carries over
			// between openings.
			SwitchToEditor( new IGroupsMappingAndDisplayViewModel( model ), false, null );
		}
	}
}
