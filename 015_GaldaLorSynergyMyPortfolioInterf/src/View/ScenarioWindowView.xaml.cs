using System.Windows.Controls;

#region Add Using Directives
using System.Windows;
#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// User control to contain user content in the
    /// ScenarioWindowView view. Code behind is allowed
    /// since this is a view.
    /// </summary>
    public partial class ScenarioWindowView : UserControl
    {
        /// <summary>
        /// Also builds the nested ScenarioRibbonBarView in auto-height row 0. Row 1 takes the
        /// remaining height.
        /// </summary>
        public ScenarioWindowView()
        {
            // Initialize the graphical elements
            InitializeComponent();
        }
    }
}
