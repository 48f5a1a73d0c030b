/*
 * Checks a typed or browsed folder path on every edit and, when the importer finds ASUP files
 * there, builds a folder provider for it. CheckFolder sets Provider, OK and Message together and
 * then raises ProviderChanged, so handlers always read all three as one state.
 */
using System;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Fetch;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// Picks one folder of ASUP section files (typed or browsed). Provider is set while the
    /// folder holds SYSCONFIG-A; ProviderChanged is raised on every change of folder.
    /// </summary>
    public class AsupSelectOneFileControl : UserControl
    {
        private readonly TextBox folderTextBox;
        private readonly Button browseButton;
        private readonly AsupFileImporter importer = new AsupFileImporter();

        public AsupSelectOneFileControl()
        {
            folderTextBox = new TextBox { Dock = DockStyle.Fill };
            browseButton = new Button { Text = "Browse...", Dock = DockStyle.Right, AutoSize = true };
            var layout = new TableLayoutPanel { ColumnCount = 2, RowCount = 1, Dock = DockStyle.Fill, AutoSize = true };
            layout.Controls.Add(folderTextBox, 0, 0);
            layout.Controls.Add(browseButton, 1, 0);
            Controls.Add(layout);

            // Every keystroke reruns the check. So does setting FolderPath from code or from the
            // browse dialog, because both go through the text box.
            folderTextBox.TextChanged += (sender, e) => CheckFolder();
            browseButton.Click += BrowseButton_Click;
            // Until the first edit, OK is false and Provider is null by default, so only Message
            // needs a start value.
            Message = string.Empty;
        }

        public event EventHandler<EventArgs> ProviderChanged;

        public ProvidesAsupSectionContent Provider { get; private set; }

        public bool OK { get; private set; }

        public string Message { get; private set; }

        public Control TextBoxControl
        {
            get { return folderTextBox; }
        }

        public string FolderPath
        {
            get { return folderTextBox.Text; }
            set { folderTextBox.Text = value; }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current text. Cancelling it leaves the path and the check
            // state unchanged.
            using (var dialog = new FolderBrowserDialog { Description = Properties.Resources.BrowseAsupFolderDescription, SelectedPath = FolderPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    FolderPath = dialog.SelectedPath;
            }
        }

        private void CheckFolder()
        {
            // The trimmed path is checked and handed to the provider, while FolderPath still
            // returns the untrimmed text.
            var path = FolderPath.Trim();
            if (path.Length == 0)
            {
                Provider = null;
                OK = false;
                Message = string.Empty;
            }
            else if (importer.DoesFolderContainAsupFiles(path))
            {
                Provider = new ProvidesAsupSectionContentFromFolder(path);
                OK = true;
                Message = Properties.Resources.FolderContainsAsupFiles;
            }
            else
            {
                Provider = null;
                OK = false;
                Message = Properties.Resources.FolderDoesntContainAsupFiles;
            }

            // The event is raised in every branch, even when the outcome matches the previous
            // check. Copying the handler first keeps an unsubscribe between the test and the call
            // from leaving a null delegate.
            var handler = ProviderChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
