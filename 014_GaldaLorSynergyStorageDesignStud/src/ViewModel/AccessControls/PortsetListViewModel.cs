/*
 * A navigation pane for portsets. Selecting a Portset opens a PortsetDetailsViewModel editor for
 * it, and any other selection clears the editor. The last selection is also kept as
 * PreservedState, which is the fallback when a selection from another pane cannot be converted.
 */
using System.Windows.Controls;
using System.Windows.Input;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
	[AutoNotifyPropertyChanged]
	public class PortsetListViewModel : BaseNavigationViewModel
	{
		private object selectedItem;
		
		public ScenarioModel ScenarioModel { get; private set; }
		
		public object SelectedItem
		{
			get { return selectedItem; }
			// The setter stores nothing itself. SwitchToEditorWindow records the value after it
			// has switched the editor.
			set
			{
				SwitchToEditorWindow(value);
			}
		}

		public override void SwitchToEditorWindow(object value)
		{
			if (value is Portset)
			{
				SwitchToEditor(new PortsetDetailsViewModel((Portset) value, ScenarioModel));
			}
			else
			{
				SwitchToEditor(null);
			}
			
			selectedItem = value;
			// This runs for every value, null included, so a cleared selection also resets the
			// preserved state.
			PreservedState = value;
		}

		public PortsetListViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
		{
			ScenarioModel = parentViewModel.ScenarioModel;
		}
		
		public override System.Windows.Controls.UserControl CreateView()
		{
			return new PortSetListView();
		}

		private void StorageController_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			var item = sender as RadTreeViewItem;
			item.IsSelected = true;
			item.Focus();
			// This passes the tree item container, not its Portset, so SwitchToEditorWindow takes
			// the else branch and clears the editor.
			SelectedItem = item;
			e.Handled = true;
		}

		public override object ConvertToApplicableSelection(object foreign)
		{
			// A foreign selection that converts to neither a cluster nor a VServer falls back to
			// the last local selection.
			return NavigationSelectionConverter.ConvertToClusterOrVServer(foreign)
				?? PreservedState;
		}


	}
}
