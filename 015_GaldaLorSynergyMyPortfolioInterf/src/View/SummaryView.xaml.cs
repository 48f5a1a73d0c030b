/*
 * Code-behind for the summary user control, whose layout and bindings live in its XAML. The
 * constructor only loads that layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for SummaryView.xaml
    /// </summary>
    public partial class SummaryView : UserControl
    {
        #region Consructor

        public SummaryView()
        {
            // Loads the compiled XAML and creates its named elements, so it must run before any of
            // those elements are used.
            InitializeComponent();
        }

        #endregion // Consructor
    }
}
