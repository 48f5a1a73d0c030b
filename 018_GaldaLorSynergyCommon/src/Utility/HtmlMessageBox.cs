/*
 * Shows a message and title in an HtmlMessageBoxView as a modal dialog; Show returns only after
 * that window is closed.
 */
using GaldaLor.Synergy.Common.View;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class HtmlMessageBox
    {
        public static void Show(string message, string title)
        {
            var htmlMsgBox = new HtmlMessageBoxView(message, title);
            htmlMsgBox.ShowDialog();
        }
    }
}
