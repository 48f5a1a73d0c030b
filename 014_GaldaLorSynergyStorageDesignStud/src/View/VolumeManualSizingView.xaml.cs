/*
 * Code-behind for a WPF user control whose only logic is building its XAML-defined content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
	/// <summary>
	/// Interaction logic for VolumeManualSizingView.xaml
	/// </summary>
	public partial class VolumeManualSizingView : UserControl
	{
		public VolumeManualSizingView()
		{
			// Loads the XAML markup; named elements declared there stay null until this call
			// completes.
			InitializeComponent();
		}
	}
}
