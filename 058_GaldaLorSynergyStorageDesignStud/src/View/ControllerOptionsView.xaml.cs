/*
 * Code-behind for the controller options control; it only loads the control's XAML layout when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.View
{
    /// <summary>
    /// Interaction logic for ControllerOptionsView.xaml
    /// </summary>
    public partial class ControllerOptionsView : UserControl
    {
        public ControllerOptionsView()
        {
            InitializeComponent(); 
        }
    }
}
