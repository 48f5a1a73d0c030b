/*
 * The list beside a wizard's pages: each shown page's status text, the active one in bold.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GaldaLor.Synergy.Wizard
{
    public class WizardStatusPanel : Panel
    {
        public enum PageValidationStatus
        {
            NotValidated,
            Valid,
            Invalid,
        }

        public void ShowPages(IEnumerable<WizardPage> pages, WizardPage activePage)
        {
            // The labels are rebuilt from scratch on each call. Hidden pages get no row, so the
            // remaining rows close up.
            Controls.Clear();
            int top = 8;
            foreach (WizardPage page in pages)
            {
                if (!page.VisibleInWizard)
                {
                    continue;
                }
                var label = new Label { Text = page.StatusText, Left = 8, Top = top, AutoSize = true };
                if (page == activePage)
                {
                    // The active page's label gets its own bold copy of the panel font.
                    label.Font = new Font(Font, FontStyle.Bold);
                }
                Controls.Add(label);
                // Rows start 8 pixels down and step 22, so the third listed page sits at 52.
                top += 22;
            }
        }
    }
}
