/*
 * Code-behind for a WPF user control that keeps no state and handles no events of its own; all of
 * its content comes from its markup.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage
{
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for ThirdPartyDriveSetView.xaml
    /// </summary>
    public partial class ThirdPartyDriveSetView : UserControl
    {
        #region Constructor
        public ThirdPartyDriveSetView()
        {
            // Builds the elements declared in the markup, so none of them exist before this call.
            this.InitializeComponent();
        }
        #endregion Constructor
    } //end-class
}
