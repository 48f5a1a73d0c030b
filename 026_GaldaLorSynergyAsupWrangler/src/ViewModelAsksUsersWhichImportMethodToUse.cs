/*
 * Turns button clicks into events: each of the three import buttons raises ImportMethodChosen with
 * its matching ImportMethod, and the cancel button raises CancelRequested. The two boolean flags
 * are plain auto-properties that this class sets and reads nowhere.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public class ViewModelAsksUsersWhichImportMethodToUse : IAskUsersWhichImportMethodToUse
    {
        #region IAskUsersWhichImportMethodToUse Members

        public event EventHandler<EventArgs> CancelRequested;
        public event EventHandler<ImportMethodChosenEventArgs> ImportMethodChosen;
        public bool SearchButtonShouldBeEnabled { get; set; }
        public bool CancelButtonShouldBePresent { get; set; }

        public void HandleSearchButtonClick()
        {
            SendImportMethod(ImportMethod.ImportFromRepository);
        }

        public void HandleOpenFilesButtonClick()
        {
            SendImportMethod(ImportMethod.ImportFromFile);
        }

        public void HandleOpenSystemDirectlyClick()
        {
            SendImportMethod(ImportMethod.ImportFromSystem);
        }

        public void HandleCancelButtonClick()
        {
            // When no handler is attached, nothing is raised; each request carries a new
            // EventArgs.
            if (CancelRequested != null) CancelRequested(this, new System.EventArgs());
        }

        #endregion

        /// <summary>
        /// All three import handlers share this method, so each click maps to exactly one event;
        /// with no subscribers the choice is dropped silently.
        /// </summary>
        private void SendImportMethod(ImportMethod importMethod)
        {
            if (ImportMethodChosen != null)
                ImportMethodChosen(this, new ImportMethodChosenEventArgs(importMethod));
        }
    }
}
