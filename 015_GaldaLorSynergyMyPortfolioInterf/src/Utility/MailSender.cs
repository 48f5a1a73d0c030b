using System;
using System.Diagnostics;
using System.Windows;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Opens a new mail in the user's mail program (Outlook where installed) through a mailto:
    /// link; nothing is sent until the user sends it.
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// A machine with no mail program gets a message naming the address instead of an error.
        /// </summary>
        public void SafeSendEmail(string to, string subject, string body)
        {
            string link = string.Format("mailto:{0}?subject={1}&body={2}", to, Uri.EscapeDataString(subject ?? string.Empty), Uri.EscapeDataString(body ?? string.Empty));
            try
            {
                Process.Start(link);
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("No mail program could be opened. Please write to {0}.", to), subject, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }
}
