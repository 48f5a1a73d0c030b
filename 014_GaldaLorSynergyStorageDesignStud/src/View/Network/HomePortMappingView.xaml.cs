using System.Windows.Controls;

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
    }
}
