/*
 * Holds the state of a login dialog and its OK, Cancel and hyperlink commands. Setting the user
 * name or password recomputes IsValid and raises its change notification, so controls bound to it
 * can enable or disable. OK and Cancel both close the dialog through CloseDialogBox, which the
 * hosting code assigns; Cancel first clears both fields. The cast in NotifyPropertyChanged needs
 * IHaveOnPropertyChangedMethod, which the class does not declare itself, so it relies on the
 * AutoNotifyPropertyChanged aspect.
 */
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Common.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class NowLoginViewModel
    {
        private string userName = string.Empty;
        private string password = string.Empty;
        private bool saveCredentials;
        private bool isValid = false;
        private string error = string.Empty;
        public NowLoginViewModel()
            : base()
        {
            // The commands are created here so they are not null when the view binds to them.
            AttachCommands();
        }
        public string UserName
        {
            get { return this.userName; }
            set
            {
                this.userName = value;
                this.ValidateButtons();
            }
        }
        public string Password
        {
            get { return this.password; }
            set
            {
                this.password = value;
                this.ValidateButtons();
            }
        }
        public bool SaveCredentials
        {
            get { return this.saveCredentials; }
            set { this.saveCredentials = value; }
        }
        public bool IsValid
        {
            get { return this.isValid; }
            set { this.isValid = value; }
        }
        public string Error
        {
            get { return this.error; }
            set { this.error = value; }
        }
        private void ValidateButtons()
        {
            // Trim makes whitespace-only input count as empty, so "  " gives false. Both fields
            // must be non-null, since Trim is called on them.
            this.isValid = !string.IsNullOrEmpty(this.userName.Trim()) && !string.IsNullOrEmpty(this.password.Trim());
            // The field is written directly rather than through the property, so the notification
            // is raised by hand.
            this.NotifyPropertyChanged("IsValid");
        }
        private void AttachCommands()
        {
            OKButtonCommand = new ComposableCommand(this.OKButtonPressed);
            CancelButtonCommand = new ComposableCommand(this.CancelButtonPressed);
            NavigateCommand = new ComposableCommand(this.HperlinkClicked);
        }
        private void NotifyPropertyChanged(string propertyName)
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(propertyName);
        }
        #region Commands
        /// <summary>
        /// Closing the PopUp Dialog.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand OKButtonCommand { get; private set; }
        public ComposableCommand CancelButtonCommand { get; private set; }
        public ComposableCommand NavigateCommand { get; private set; }
        private void OKButtonPressed()
        {
            this.CloseLoginDialogBox();
        }
        /// <summary>
        /// Reset name and password fields when cancel button pressed.
        /// </summary>
        private void CancelButtonPressed()
        {
            // The fields are assigned directly rather than through the properties, so
            // ValidateButtons does not run and IsValid keeps its previous value.
            this.userName = string.Empty;
            this.password = string.Empty;
            this.CloseLoginDialogBox();
        }
        private void CloseLoginDialogBox()
        {
            // sets the view model values to close the popup in the view model
            if (this.CloseDialogBox != null)
            {
                this.CloseDialogBox.Execute(null);
            }
        }
        private void HperlinkClicked()
        {
            // Hands the web address to the operating system, which opens it in the default
            // browser.
            System.Diagnostics.Process.Start(@"https://support.vendor.example/eservice/public/webreg/RemindMePassword.jsp");
        }
        #endregion Commands
    }
}
