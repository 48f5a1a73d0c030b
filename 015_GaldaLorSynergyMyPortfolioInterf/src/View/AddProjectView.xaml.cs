using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The project form, inline in the main window or in the Add Project dialog: project details, addresses and contacts, with Save/Apply and Cancel/Revert.
    /// </summary>
    public partial class AddProjectView : UserControl
    {
        public AddProjectView()
        {
            InitializeComponent();
        }
    }
}
