using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage
{
    /// <summary>
    /// UI panel for editing a single third-party array.
    /// </summary>
    public partial class ThirdPartyArrayView : UserControl
    {
        /// <summary>
        /// Create the GUI.
        /// </summary>
        public ThirdPartyArrayView()
        {
            // Builds the panel from its XAML markup; must run before any element defined there is
            // used.
            InitializeComponent();
        }
    }
}
