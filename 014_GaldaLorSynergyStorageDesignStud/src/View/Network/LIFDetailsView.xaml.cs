using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for LIFDetailsView.xaml
	/// </summary>
	public partial class LIFDetailsView : UserControl
	{
		/// <summary>
		/// The XAML layout is created here; named elements are null until then.
		/// </summary>
		public LIFDetailsView()
		{
          this.InitializeComponent();
		}
	}
}
