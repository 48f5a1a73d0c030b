/*
 * A WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ControllerOnboardPortView : UserControl
    {
        public ControllerOnboardPortView()
        {
            // Must run before any element named in the markup is used.
            InitializeComponent();
        }
    }
}
