/*
 * A page-by-page wizard: the pages in the order added, a status panel listing them, and Back, Next,
 * Finish and Cancel buttons. Leaving a page raises its ClosingFromNext or ClosingFromBack (a
 * handler may still add or remove pages then); the next or previous page visible in the wizard is
 * then shown, raising its ShowFromNext or ShowFromBack. Next on a finish page finishes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;

namespace GaldaLor.Synergy.Wizard
{
    public class Wizard : UserControl
    {
        /// <summary>
        /// Navigation follows the order in which pages were added. NextPage and PreviousPage walk
        /// this list and skip pages whose VisibleInWizard is false.
        /// </summary>
        private readonly List<WizardPage> pages = new List<WizardPage>();
        private readonly Panel pagePanel;
        private readonly Button backButton, nextButton, finishButton, cancelButton;
        protected WizardStatusPanel wizardStatus;

        public Wizard()
        {
            wizardStatus = new WizardStatusPanel { Dock = DockStyle.Left, Width = 160 };
            pagePanel = new Panel { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            cancelButton = new Button { Text = Resources.Wizard_Cancel };
            finishButton = new Button { Text = Resources.Wizard_Finish };
            nextButton = new Button { Text = Resources.Wizard_Next };
            backButton = new Button { Text = Resources.Wizard_Back };
            // With RightToLeft flow the first control added sits rightmost, so on screen the
            // buttons read Back, Next, Finish, Cancel.
            buttons.Controls.AddRange(new Control[] { cancelButton, finishButton, nextButton, backButton });
            cancelButton.Click += (s, e) => Cancel();
            finishButton.Click += (s, e) => Finish();
            nextButton.Click += (s, e) => Next();
            backButton.Click += (s, e) => Back();
            // The fill panel is added first and the button strip last. WinForms docks controls
            // from the back of the z-order, so the buttons and the status panel take their edges
            // before the page panel fills what remains.
            Controls.Add(pagePanel);
            Controls.Add(wizardStatus);
            Controls.Add(buttons);
        }

        public event EventHandler Cancelled;

        public event EventHandler Finished;

        /// <summary>
        /// A read-only wrapper, so pages can be added or removed only through AddPage and
        /// RemovePage. Those two keep pagePanel and the status panel in step with the list.
        /// </summary>
        public IList<WizardPage> Pages { get { return pages.AsReadOnly(); } }

        public WizardPage ActivePage { get; private set; }

        public void AddPage(WizardPage page)
        {
            pages.Add(page);
            page.Dock = DockStyle.Fill;
            // Every page starts hidden; only ActivatePage shows one.
            page.Visible = false;
            pagePanel.Controls.Add(page);
            wizardStatus.ShowPages(pages, ActivePage);
        }

        public void RemovePage(WizardPage page)
        {
            pages.Remove(page);
            pagePanel.Controls.Remove(page);
            // Removing the shown page leaves no active page, so Next and Back do nothing until
            // ActivatePage is called again.
            if (ActivePage == page)
            {
                ActivePage = null;
            }
            wizardStatus.ShowPages(pages, ActivePage);
        }

        /// <summary>Shows the given page, or the first page when it is null.</summary>
        public void ActivatePage(WizardPage page)
        {
            // With no pages, the active page becomes null and both Back and Finish are disabled.
            page = page ?? pages.FirstOrDefault();
            if (ActivePage != null)
            {
                ActivePage.Visible = false;
            }
            ActivePage = page;
            if (page != null)
            {
                page.Visible = true;
            }
            // Back is enabled only when an earlier page is visible in the wizard. The Next button
            // is never disabled here.
            backButton.Enabled = page != null && PreviousPage(page) != null;
            finishButton.Enabled = page != null && page.IsFinishPage;
            wizardStatus.ShowPages(pages, ActivePage);
        }

        public void Next()
        {
            WizardPage page = ActivePage;
            if (page == null)
            {
                return;
            }
            var args = new PageEventArgs(page);
            // ClosingFromNext runs before the finish check and before the next page is chosen. A
            // handler can therefore cancel, or add, remove or hide later pages, and the step taken
            // reflects that.
            page.OnClosingFromNext(args);
            if (args.Cancel)
            {
                return;
            }
            if (page.IsFinishPage)
            {
                // On a finish page, Next raises Finished instead of moving, and the page stays
                // active.
                Finish();
                return;
            }
            // When no later page is visible, nothing happens and the current page stays shown.
            WizardPage next = NextPage(page);
            if (next != null)
            {
                ActivatePage(next);
                // ShowFromNext is raised only after the page is visible and the buttons and status
                // panel are updated.
                next.OnShowFromNext(new PageEventArgs(next));
            }
        }

        public void Back()
        {
            WizardPage page = ActivePage;
            // The previous page is chosen before ClosingFromBack is raised. With no earlier
            // visible page, that event is not raised at all.
            WizardPage previous = page == null ? null : PreviousPage(page);
            if (previous == null)
            {
                return;
            }
            var args = new PageEventArgs(page);
            page.OnClosingFromBack(args);
            if (args.Cancel)
            {
                return;
            }
            ActivatePage(previous);
            previous.OnShowFromBack(new PageEventArgs(previous));
        }

        /// <summary>
        /// Raises Finished and nothing else; it neither hides nor changes pages. It can be called
        /// on any page, though the Finish button is enabled only on finish pages.
        /// </summary>
        public void Finish()
        {
            if (Finished != null)
            {
                Finished(this, EventArgs.Empty);
            }
        }

        public void Cancel()
        {
            if (Cancelled != null)
            {
                Cancelled(this, EventArgs.Empty);
            }
        }

        private WizardPage NextPage(WizardPage page)
        {
            // Example: with pages A, B (hidden) and C, NextPage(A) is C. A page not in the list
            // has index -1, so Skip(0) returns the first visible page of all.
            return pages.Skip(pages.IndexOf(page) + 1).FirstOrDefault(p => p.VisibleInWizard);
        }

        private WizardPage PreviousPage(WizardPage page)
        {
            // Take stops just before the page, and LastOrDefault picks the nearest earlier visible
            // one: with A, B (hidden) and C, PreviousPage(C) is A. For a page not in the list,
            // Take(-1) yields nothing, so the result is null.
            return pages.Take(pages.IndexOf(page)).LastOrDefault(p => p.VisibleInWizard);
        }
    }
}
