using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.View
{
    /// <summary>
    /// Interaction logic for CIFSView
    /// </summary>
    public partial class CIFSView : UserControl
    {
        public CIFSView()
        {
            // Creates the public ApplicationInfoView and ApplicationParameter fields, which are
            // null until this runs.
            InitializeComponent();
        }
    }
}
