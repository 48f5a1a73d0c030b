/*
 * Code-behind for a user control with no logic of its own; the constructor only loads its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.DiskShelves
{
	/// <summary>
	/// Interaction logic for StackDescriptionBlock.xaml
	/// </summary>
	public partial class StackDescriptionBlock : UserControl
	{
		public StackDescriptionBlock()
		{
          this.InitializeComponent();
		}
	}
}
