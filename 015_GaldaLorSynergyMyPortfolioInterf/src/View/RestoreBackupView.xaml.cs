using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	/// <summary>
	/// Interaction logic for RestoreBackupView.xaml
	/// </summary>
	public partial class RestoreBackupView : UserControl
	{
		public RestoreBackupView()
		{
			// Loads the XAML. Renaming this class means updating x:Class to match.
			InitializeComponent();
		}
	} // end class
} // end namespace
