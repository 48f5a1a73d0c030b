using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Picks the attachments an export or publish takes along; a publish shows Next/Cancel (ButttonPanel) in place of OK/Cancel.
    /// </summary>
    public partial class AttachmentListView : UserControl
    {
        public AttachmentListView()
        {
            InitializeComponent();
        }
    }
}
