/*
 * A dialog model that splits a storage system name into one or two controller host names,
 * validates them, and writes the recombined name back to the shared StorageViewModel on save.
 * Validation uses the DataAnnotations attributes on the two name properties, and each name setter
 * re-runs it and updates IsSaveButtonEnabled. Save and Cancel both post the same close message
 * through the Mediator singleton.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageWorkBench.Util;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Environment = System.Environment;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class EditStorageSystemNameViewModel : IDataErrorInfo
    {
        private readonly StorageViewModel storageViewModel;

        public EditStorageSystemNameViewModel(StorageViewModel storageViewModel)
        {
            this.storageViewModel = storageViewModel;

            // For "hostA\hostB" this gives ["hostA", "hostB"]: the second field is shown and
            // labelled for two controllers. Any parts after the second are dropped.
            string[] systemNameArr = this.storageViewModel.StorageSystemName.Split('\\');

            // The setter runs ValidateControllerName before IsVisible is assigned below, so that
            // check sees IsVisible's default value rather than the final one.
            ControllerName1 = systemNameArr[0];

            if (systemNameArr.Length > 1)
            {
                ControllerName2 = systemNameArr[1];
                IsVisible = Visibility.Visible;
                LabelContent = "Controller 1 Hostname:";
            }
            else
            {
                IsVisible = Visibility.Collapsed;
                LabelContent = "Controller Hostname:";
            }

            // Overrides whatever IsSaveButtonEnabled the name setters computed during
            // construction.
            IsSaveButtonEnabled = true;

            SaveButtonCommand = new ComposableCommand(SaveButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }

        public ComposableCommand SaveButtonCommand { get; private set; }
        public ComposableCommand CancelButtonCommand { get; set; }

        public virtual bool IsValid
        {
            // Valid exactly when Error returns null or empty, meaning every annotated property
            // passes.
            get { return string.IsNullOrEmpty(Error); }
        }

        public virtual string Error
        {
            get
            {
                // Validates every annotated property at once and joins the messages one per line,
                // so ControllerName2 counts even when its field is hidden.
                var validationContext = new ValidationContext(this, null, null);
                var validationResults = new System.Collections.Generic.List<ValidationResult>();
                var isValid = Validator.TryValidateObject(this, validationContext, validationResults);
                if (isValid)
                    return null;

                return string.Join(Environment.NewLine, validationResults.Select(x => x.ErrorMessage));
            }
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings: it returns an empty string when the named
        /// property is valid.
        /// </summary>
        public virtual string this[string propertyName] { get { return ValidatePropertyValue(propertyName); } }

        private string ValidatePropertyValue(string propertyName)
        {
            var validationContext = new ValidationContext(this, null, null) { MemberName = propertyName };
            // Reads the property by reflection. The cast yields null for non-string properties,
            // and an unknown name throws because GetProperty returns null.
            var value = GetType().GetProperty(propertyName).GetValue(this, null) as string;
            var validationResults = new System.Collections.Generic.List<ValidationResult>();
            var isValid = Validator.TryValidateProperty(value, validationContext, validationResults);
            if (isValid)
                return string.Empty;

            return string.Join(Environment.NewLine, validationResults.Select(x => x.ErrorMessage));
        }

        public string LabelContent { get; set; }

        public Visibility IsVisible { get; set; }

        private string controllerName1 = string.Empty;

        /// <summary>
        /// The pattern needs a leading letter followed by letters, digits, '-' or '_': "ctrl-1"
        /// passes, while "1ctrl" and "ctrl.1" fail.
        /// </summary>
        [Required(ErrorMessage = "Controller 1 Name is required.")]
        [RegularExpression("^[a-zA-Z]([a-zA-Z0-9-_]*)$", ErrorMessage = "Should starts with alphabets and no special characters allowed.")]
        public string ControllerName1
        {
            get { return controllerName1; }
            set { controllerName1 = value; ValidateControllerName(); }
        }

        private string controllerName2 = string.Empty;

        [Required(ErrorMessage = "Controller 2 Name is required.")]
        [RegularExpression("^[a-zA-Z]([a-zA-Z0-9-_]*)$", ErrorMessage = "Should starts with alphabets and no special characters allowed.")]
        public string ControllerName2
        {
            get { return controllerName2; }
            set { controllerName2 = value; ValidateControllerName(); }
        }

        private void ValidateControllerName()
        {
            string validationResult = string.Empty;
            // A collapsed second field means a single controller, so only ControllerName1 decides
            // whether Save is enabled.
            if (IsVisible.Equals(Visibility.Collapsed))
            {
                validationResult = ValidatePropertyValue("ControllerName1");
            }
            else
            {
                validationResult = ValidatePropertyValue("ControllerName1") + ValidatePropertyValue("ControllerName2");
            }

            // The two messages are concatenated, so any non-blank text from either name disables
            // Save.
            IsSaveButtonEnabled = validationResult.Trim().Length == 0;
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSaveButtonEnabled");
        }

        public bool IsSaveButtonEnabled { get; set; }

        private void SaveButtonPressed()
        {
            // The name is only written back, and the dialog closed, when this call returns true.
            if (storageViewModel.CheckIfSystemNameAlreadyExists(ControllerName1, ControllerName2))
            {
                if (string.IsNullOrEmpty(ControllerName2))
                {
                    storageViewModel.StorageSystemName = ControllerName1;
                }
                else
                {
                    // Rejoins the names with the same backslash the constructor split on.
                    storageViewModel.StorageSystemName = ControllerName1 + "\\" + ControllerName2;
                }

                Mediator.Instance.NotifyColleagues(ViewModelMessages.CloseDialySuccess, this);
            }
        }

        private void CancelButtonPressed()
        {
            // Sends the same message as a successful save but leaves StorageSystemName unchanged.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.CloseDialySuccess, this);
        }
    }
}
