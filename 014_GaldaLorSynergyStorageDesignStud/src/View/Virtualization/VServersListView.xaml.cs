using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization
{
    public partial class VServersListView : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the public Vservers tree view is filled from outside.
        /// </summary>
        public VServersListView() {
            InitializeComponent();
        }
    }
}
