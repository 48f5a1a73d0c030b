using System;
using System.Windows;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class EditViewModel
    {
        private string text;
        private string defaultText;
        private string initialText;

        /// <summary>
        /// This Constructor is used to initialize the text field and make a deep copy of the initial text and store the default text
        /// </summary>
        public EditViewModel(string currentText, string defaultText)
        {
            // Removes the stored marker that SerializeText prepends, so the dialog shows only the
            // user's text; a null currentText throws here.
            currentText = currentText.Replace("<_data>", string.Empty);
            // Keeps the stored form, still using | separators, not the deserialized text shown in
            // the box.
            this.initialText = currentText;
            text = DeserializeText(currentText);
            this.defaultText = defaultText;
            ContentChanged = false;
            AttachCommands();
        }

        /// <summary>
        /// This method is responsible for executing the respective methods based on their command
        /// </summary>
        private void AttachCommands()
        {
            OKButtonCommand = new ComposableCommand(OKButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
            DefaultButtonCommand = new ComposableCommand(DefaultButtonPressed);
        }

        public ComposableCommand CloseDialogBox
        {
            get;
            set;
        }

        public ComposableCommand OKButtonCommand { get; private set; }

        public ComposableCommand CancelButtonCommand { get; private set; }

        public ComposableCommand DefaultButtonCommand { get; private set; }

        /// <summary>
        /// This method is responsible for registering the OK button Press event
        /// </summary>
        private void OKButtonPressed()
        {
            //serialize to save
            text = SerializeText(text);
            // ContentChanged becomes true only through OK, even when the text was not edited, so
            // callers read BoxViewText only after OK.
            ContentChanged = true;
            CloseLoginDialogBox();
        }

        /// <summary>
        /// This method is responsible for handling the cancel button press event
        /// </summary>
        private void CancelButtonPressed()
        {
            //do not save 
            CloseLoginDialogBox();
        }

        /// <summary>
        /// This method is responsible for handling the default button pressed event
        /// </summary>
        private void DefaultButtonPressed()
        {
            //do not save
            BoxViewText = defaultText;
        }

        /// <summary>
        /// This Method is used to serialize text where \r\n is replaced with | and new lines with | as well
        /// </summary>
        public static string SerializeText(string text)
        {
            // Trim runs first, so leading and trailing blank lines are not turned into separators;
            // "a\r\nb\n" becomes "<_data>a|b".
            text = text.Trim();
            // \r\n is replaced before the single \n, so each Windows line break gives one | rather
            // than leaving a stray \r.
            text = text.Replace("\r\n", "|");
            text = text.Replace('\n', '|');
            return "<_data>" + text;
        }

        /// <summary>
        /// This Method is used to deserializeText where | is replaced with \n
        /// </summary>
        public static string DeserializeText(string text)
        {
            // Each | becomes \n, so a | typed by the user comes back as a line break after a save
            // and reload.
            return text.Replace('|', '\n');
        }

        /// <summary>
        /// This Property is used to set and get the text that are displayed on the editing window of the powerpoint exporter
        /// </summary>
        public string BoxViewText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("BoxViewText");
                
            }
        }

        /// <summary>
        /// This Property is used to check if the content has been changed
        /// </summary>
        public bool ContentChanged
        {
            get;
            private set;
        }

        /// <summary>
        /// This Method is used to close the Dialog Box of the template editor
        /// </summary>
        private void CloseLoginDialogBox()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }
    }
}
