// Stand-in for Syncfusion.Windows.Forms.Tools.TextBoxExt (Syncfusion.Shared.Base): a Windows Forms
// text box with the overflow indicator's tool tip text.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class TextBoxExt : TextBox
    {
        public string OverflowIndicatorToolTipText { get; set; }
    }
}
