/*
 * View model for an options dialog. AssignDefaultValues fills the credentials, unit base and
 * display flags from SynergySettings, decrypting the stored user name and password. The user then
 * edits them through the bound properties. Changing the user name, password or save flag reruns
 * ValidateButtons, which recomputes IsValid. The OK command writes every value back, encrypting
 * the credentials only when they are to be saved, then saves and closes. Cancel clears the
 * credential fields and closes without writing anything.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;

    using GaldaLor.Synergy.BootStrap;
    using GaldaLor.Synergy.Common;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ViewModelSupport;

    
    [AutoNotifyPropertyChanged]
    public partial class OptionsViewModel
    {
        /// <summary>
        /// Only the commands are wired here. The properties keep their field defaults until
        /// AssignDefaultValues is called.
        /// </summary>
        public OptionsViewModel()
        {
            AttachCommands();    
        }

        #region public properties

        #region unexposed properties

        /// <summary>
        /// These start empty and the setters turn null into empty, so the Trim calls in
        /// ValidateButtons never get a null reference.
        /// </summary>
        private string userName = string.Empty;
        private string password = string.Empty;

        #endregion

        #region exposed - bound to view model

        private bool saveCredentials;
        private bool isValid;

        private bool showCustomer;
        private string unitBase;

        private bool showEOA;
        
        public string UserName
        {
            get { return this.userName; }
            set
            {
                this.userName = value ?? string.Empty;
                this.ValidateButtons();
            }
        }

        public string Password
        {
            get { return this.password; }
            set
            {
                this.password = value ?? string.Empty;
                this.ValidateButtons();
            }
        }


        public bool SaveCredentials
        {
            get { return this.saveCredentials; }
            set
            {
                this.saveCredentials = value;
                this.ValidateButtons();
            }
        }

        /// <summary>
        /// The setter raises no notification of its own. ValidateButtons sets it and then announces
        /// the change explicitly.
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set { this.isValid = value; }
        }

	    public string UnitBase
	    {
            get { return this.unitBase; }
            set { this.unitBase = value; }
		}

        public bool ShowCustomer
        {
            get { return showCustomer; }
            set { showCustomer = value; }
        }

        public bool ShowEOA
        {
            get { return this.showEOA; }
            set { this.showEOA = value; }
        }
        #endregion

        /// <summary>
        /// SaveCredentials is assigned before UserName and Password. Each of those three setters
        /// reruns validation, so IsValid reflects the loaded credentials once Password is set.
        /// </summary>
        public void AssignDefaultValues()
        {
            var synSettings = SynergySettings.Instance;
            // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces. Any
            // other stored text throws FormatException.
            this.SaveCredentials = bool.Parse(synSettings.GetValue("Authentication", "bSaveCredentials", "false"));
            this.UserName = Crypto.Instance.DecryptIniValue(synSettings.GetValue("Authentication", "strUsername", string.Empty));
            this.Password = Crypto.Instance.DecryptIniValue(synSettings.GetValue("Authentication", "strPassword", string.Empty));
            this.UnitBase = synSettings.GetUnitBase();
            this.ShowCustomer = bool.Parse(synSettings.GetValue("Interface", "showCustomer", "true")); //ShowCustomer
            this.ShowEOA = bool.Parse(synSettings.GetValue("Interface", "ShowEOA", "false"));
        }
        
        /// <summary>
        /// IsValid is true unless credentials are being saved. In that case both fields must
        /// contain non-whitespace text. For example, with SaveCredentials true, a user name of "  "
        /// trims to empty, so IsValid stays false.
        /// </summary>
        private void ValidateButtons()
        {
            this.IsValid = false;

            if (SaveCredentials)
            {
                if (!string.IsNullOrEmpty(this.userName.Trim()) &&
                !string.IsNullOrEmpty(this.password.Trim()))
                {
                    this.IsValid = true;
                }
            }
            else
            {
                this.IsValid = true;
            }

            
            NotifyPropertyChanged("IsValid");
        }

        /// <summary>
        /// The cast through object compiles whatever the class implements. At run time it throws
        /// InvalidCastException unless the instance implements IHaveOnPropertyChangedMethod.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged(propertyName);
        }

        #endregion
        /// <summary>
        /// CloseDialogBox is not assigned here. It remains null until the owner of the view model
        /// sets it.
        /// </summary>
        private void AttachCommands()
        {
            OKButtonCommand = new ComposableCommand(OKButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }

        #region commands

        public ComposableCommand CloseDialogBox { get; set; }

        public ComposableCommand OKButtonCommand { get; private set; }

        public ComposableCommand CancelButtonCommand { get; private set; }

        /// <summary>
        /// Every setting is written before Save, so one Save call persists the whole dialog.
        /// </summary>
        private void OKButtonPressed()
        {
            var synSettings = SynergySettings.Instance;
            synSettings.SetValue("Authentication", "bSaveCredentials", this.SaveCredentials.ToString());
            if (SaveCredentials)
            {
                synSettings.SetValue("Authentication", "strUsername", Crypto.Instance.EncryptIniValue(this.UserName));
                synSettings.SetValue("Authentication", "strPassword", Crypto.Instance.EncryptIniValue(this.Password));
            }
            else
            {
                // With saving off, null is passed for both credential keys instead of the
                // encrypted text.
                synSettings.SetValue("Authentication", "strUsername", null);
                synSettings.SetValue("Authentication", "strPassword", null);
            }
            synSettings.SetUnitBase(this.UnitBase);
            synSettings.SetValue("Interface", "showCustomer", this.ShowCustomer.ToString());
            synSettings.SetBooleanValue("Interface", "ShowEOA", this.ShowEOA);
            synSettings.Save();

            this.CloseLoginDialogBox();
        }

        private void CancelButtonPressed()
        {
            // The fields are cleared directly, bypassing the setters, so IsValid is neither
            // recomputed nor announced.
            userName = string.Empty;
            password = string.Empty;
            this.CloseLoginDialogBox();
        }

        private void CloseLoginDialogBox()
        {
            // Without an assigned CloseDialogBox, closing does nothing and the dialog stays open.
            if (this.CloseDialogBox != null)
            {
                this.CloseDialogBox.Execute(null);
            }
        }
        #endregion
    }
}
