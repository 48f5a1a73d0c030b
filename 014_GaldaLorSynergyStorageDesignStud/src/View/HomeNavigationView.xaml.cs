using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
	/// <summary>
	/// Interaction logic for HomeNavigationView.xaml
	/// </summary>
	public partial class HomeNavigationView : UserControl
	{
		public HomeNavigationView()
		{
          // The view is built from XAML; named elements are null before InitializeComponent.
          this.InitializeComponent();
		}
	}
}
