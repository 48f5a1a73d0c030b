using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for FCPortDetailsView.xaml
	/// </summary>
	public partial class FCPortDetailsView : UserControl
	{
		/// <summary>
		/// InitializeComponent must run before any named element from the XAML is used.
		/// </summary>
		public FCPortDetailsView()
		{
          this.InitializeComponent();
		}
	}
}
