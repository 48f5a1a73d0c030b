/*
 * Code-behind for a WPF user control that only loads its markup, with no fields, handlers or other
 * logic.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage
{
    using System.Windows;
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for ThirdPartyLUNView.xaml
    /// </summary>
    public partial class ThirdPartyLUNView : UserControl
    {
        #region Constructor
        public ThirdPartyLUNView()
        {
            // Creates and connects the controls declared in the markup; named elements remain null
            // until it returns.
            this.InitializeComponent();
        }
        #endregion Constructor
    } //end-class
}
