/*
 * Code-behind that adds nothing beyond the XAML-defined layout of this user control.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ControllerOptionsView : UserControl
    {
        public ControllerOptionsView()
        {
            InitializeComponent();
        }
    }
}
