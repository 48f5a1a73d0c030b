using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView : UserControl
    {

        #region Constructor
     
        /// <summary>
        /// Initializes a new instance of the ResultsView class.
        /// </summary>
        public ResultsView()
        {
            // Builds the results tab control; ResultsSummaryView is public, so callers reach the
            // summary through it.
            InitializeComponent();
            
        }

        #endregion

    }
}
