/*
 * One page of a Wizard: its title and status text, whether it ends the wizard, whether it shows,
 * how it validated, and the events raised as the wizard leaves or shows it.
 */
using System;
using System.Windows.Forms;

namespace GaldaLor.Synergy.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; private set; }

        /// <summary>Set by a closing handler to keep the page open.</summary>
        public bool Cancel { get; set; }
    }

    public class WizardPage : UserControl
    {
        public WizardPage()
        {
            VisibleInWizard = true;
            ValidationStatus = WizardStatusPanel.PageValidationStatus.NotValidated;
        }

        public event PageEventHandler ClosingFromBack;
        public event PageEventHandler ClosingFromNext;
        public event PageEventHandler ShowFromBack;
        public event PageEventHandler ShowFromNext;

        public bool IsFinishPage { get; set; }

        public string Title { get; set; }

        public string StatusText { get; set; }

        public bool VisibleInWizard { get; set; }

        public WizardStatusPanel.PageValidationStatus ValidationStatus { get; set; }

        internal void OnClosingFromBack(PageEventArgs e) { if (ClosingFromBack != null) ClosingFromBack(this, e); }
        internal void OnClosingFromNext(PageEventArgs e) { if (ClosingFromNext != null) ClosingFromNext(this, e); }
        internal void OnShowFromBack(PageEventArgs e) { if (ShowFromBack != null) ShowFromBack(this, e); }
        internal void OnShowFromNext(PageEventArgs e) { if (ShowFromNext != null) ShowFromNext(this, e); }
    }
}
