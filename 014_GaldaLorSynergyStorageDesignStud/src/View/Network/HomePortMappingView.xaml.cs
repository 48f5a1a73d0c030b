using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for HomePortMappingView.xaml
	/// </summary>
	public partial class HomePortMappingView : UserControl
	{
		/// <summary>
		/// Creates the XAML-declared visual tree; named elements are null until this runs.
		/// </summary>
		public HomePortMappingView()
		{
            this.InitializeComponent();
		}

		/// <summary>
		/// The tree's selection goes to the view model, which opens the selected item's editor.
		/// </summary>
		private void HomePorts_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			((HomePortMappingViewModel)DataContext).SelectedItem = e.NewValue;
		}
    }
}
