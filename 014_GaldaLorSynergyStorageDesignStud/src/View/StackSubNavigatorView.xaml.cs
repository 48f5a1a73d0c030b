using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for StackSubNavigatorView.xaml
    /// </summary>
    public partial class StackSubNavigatorView : UserControl
    {
        public StackSubNavigatorView()
        {
            // StackDevices is public through x:FieldModifier, so code outside this view can reach
            // the tree.
            InitializeComponent();
        }
    }
}
