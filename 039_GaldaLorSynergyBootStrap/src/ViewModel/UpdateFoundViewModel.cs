/*
 * Holds the title, message and commands for the update prompt, built from the component name, both
 * versions, the force flag and a notes URL. OK and Cancel record Result and then run
 * CloseDialogBox, which the view assigns before showing the dialog. Tag carries the event that the
 * waiting worker uses.
 */
using System;
using GaldaLor.Synergy.BootStrap.Properties;

namespace GaldaLor.Synergy.BootStrap.ViewModel
{
    public class UpdateFoundViewModel
    {
        private bool forceUpdate;

        private string component = string.Empty;
        private string oldVersion = string.Empty;
        private string newVersion = string.Empty;
        private string notesURL = string.Empty;

        public UpdateFoundViewModel(string component, string oldVersion, string newVersion, bool forceUpdate, string notesURL)
        {
            this.forceUpdate = forceUpdate;
            this.component = component;
            this.oldVersion = oldVersion;
            this.newVersion = newVersion;
            this.notesURL = notesURL;
            AttachCommands();
            AssignTitleAndText();
        }

        #region Public Properties

        public string Title
        { 
            get; 
            set; 
        }

        public string Message
        { 
            get; 
            set; 
        }

        public System.Windows.Visibility Visible
        { 
            get; 
            set; 
        }

        public object Tag
        {
            get;
            set; 
        }

        /// <summary>
        /// Stays false unless OK is pressed, so closing the dialog any other way counts as
        /// declining.
        /// </summary>
        public bool Result
        {
            get;
            private set;
        }

        #endregion

        #region Command

        //=========================================================================
        // View Command Interface Implementations
        //=========================================================================

        public CustomCommand CloseDialogBox
        { 
            get; 
            set;
        }

        public CustomCommand OKButtonCommand
        { 
            get; 
            private set; 
        }

        public CustomCommand CancelButtonCommand
        { 
            get; 
            private set;
        }

        private void AttachCommands()
        {
            OKButtonCommand = new CustomCommand(OKButtonPressed);
            CancelButtonCommand = new CustomCommand(CancelButtonPressed);
        }

        //=========================================================================
        // Local methods
        //=========================================================================
        private void OKButtonPressed()
        {
            Result = true;
            CloseLoginDialogBox();
        }

        private void CancelButtonPressed()
        {
            Result = false;
            CloseLoginDialogBox();
        }

        private void CloseLoginDialogBox()
        {
            // With no close command assigned, pressing a button only records Result.
            if (CloseDialogBox != null)
                CloseDialogBox.Execute(null);

        }

        private void AssignTitleAndText()
        {
            // The notes line is left empty when no notes URL was given.
            string strNotes = String.IsNullOrEmpty(notesURL)
                ? string.Empty
                : string.Format(Resources.MSG_NOTES_URL, notesURL);
            // Placeholder order for both message formats: {0} is the new version, {1} the
            // component, {2} the old version, and {3} the notes text.
            string[] arrPlaceholders = { newVersion, component, oldVersion, strNotes };
            Visible = System.Windows.Visibility.Visible;
            if (forceUpdate)
            {
                Title = Resources.TITLE_FORCE_UPDATE;
                Message = String.Format(Resources.MSG_FORCE_UPDATE, arrPlaceholders);
                // Visible is Hidden only for forced updates and stays Visible otherwise.
                Visible = System.Windows.Visibility.Hidden;
            }
            else
            {
                Title = Resources.TITLE_UPDATE_FOUND;
                Message = String.Format(Resources.MSG_UPDATE_FOUND, arrPlaceholders);
            }
        }
        #endregion Command
    }
}
