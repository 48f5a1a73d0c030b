namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;

    using GaldaLor.Synergy.Common;
    using GaldaLor.Synergy.Common.Utility;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.PowerpointExporter.View;
    using GaldaLor.Synergy.Resources;
    using GaldaLor.Synergy.PowerpointExporter.Utility;

    /// <summary>
    /// Holds one SoftwareChoice per stored entry, with no fixed count. GetSoftwares collects the
    /// text of checked entries.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class SoftwareLicenseViewModel
    {
        private List<string> software;
        private SynergySettings settings;

        //Available commands
        public ComposableCommand UpdateButtonCommand { get; private set; }

        /// <summary>
        /// Attach the commands
        /// </summary>
        private void AttachCommands()
        {
            this.UpdateButtonCommand = new ComposableCommand(this.UpdateButtonPressed);
        }

        #region [ -------------- Open Upload Dialog -------------- ]

        /// <summary>
        /// Update button pressed
        /// </summary>
        private void UpdateButtonPressed()
        {
            EditView editV = new EditView();
            EditViewModel editM = new EditViewModel(this.GetLastSoftwareData(), "Data ONTAP Essentials Bundle\nProtocols Bundle\nComplete Bundle\nSnapManager Suite\nSnapVault Bundle\niSCSI\nFCP\nCIFS\nNFS\nSnapRestore\nSnapMirror\nFlexClone\n" +
                                                                                "SnapVault Primary\nSnapVault Secondary\nSnapManager for Exchange\nSMBR (number of users)\nSM SQL Server\nSM SharePoint\nOracle\nVirtual Infrastructure\nHyper-V\nSAP\n" +
                                                                                "SnapDrive for Windows and UNIX\nSnapDrive for UNIX\nSnapLock Compliance\nSnapLock Enterprise");

            editV.DataContext = editM;

            DialogBox dlg = new DialogBox();
            editM.CloseDialogBox = new ComposableCommand(dlg.Close);
            dlg.Show(editV, "Export Data to Powerpoint", Icons.GaldaLorIcon, Application.Current.MainWindow, true);

            if (editM.ContentChanged)
            {
                // A fresh list is filled and then assigned to List, so the bound list is replaced
                // rather than changed in place. If the edited text lacks the "<_data>" marker, the
                // list is replaced by an empty one.
                List<SoftwareChoice> listToSend = new List<SoftwareChoice>();
                this.LoadSoftware(editM.BoxViewText, listToSend);
                this.List = listToSend;
                // The unwoven aspect raises nothing, so the grid would keep the old list.
                this.OnPropertyChanged("List");
            }

        }

        #endregion

        /// <summary>
        /// Add the data to a list
        /// </summary>
        /// <param name="s">string to add</param>
        /// <param name="list">the list to add to</param>
        private void AddToList(string s, List<SoftwareChoice> list)
        {
            SoftwareChoice tempChoice = new SoftwareChoice(s);

            list.Add(tempChoice);
        }

        #region [ -------------- File Loading/Saving -------------- ]

        /// <summary>
        /// Load software
        /// </summary>
        /// <param name="data">file contents</param>
        private void LoadSoftware(string data, List<SoftwareChoice> list)
        {
            // Data without the "<_data>" marker adds no entries and is not saved.
            if (data != null && data.StartsWith("<_data>"))
            {
                this.SaveSoftwareData(data);

                // Remove header and footer
                data = data.Replace("<_data>", string.Empty);

                // Every piece becomes an entry, including empty pieces produced by adjacent or
                // trailing separators. For example, "A||B" gives three entries, the middle one
                // empty.
                string[] splitData = data.Split('|');
                
                for (int i = 0; i < splitData.Length; i++)
                {
                    this.AddToList(splitData[i], list);
                }
            }
        }

        /// <summary>
        /// Get the last software data
        /// </summary>
        private string GetLastSoftwareData()
        {
            // The same section and key are written by SaveSoftwareData. Null is returned when
            // nothing is stored.
            return this.settings.GetValue("Reporting", "Software_Path", null);
        }

        /// <summary>
        /// Save the software data
        /// </summary>
        /// <param name="data"> the data string to save</param>
        private void SaveSoftwareData(string data)
        {
            this.settings.SetValue("Reporting", "Software_Path", data);
        }


        #endregion

        #region [ -------------- Getters/Setters -------------- ]

        /// <summary>
        /// Property to bind to data list
        /// </summary>
        public List<SoftwareChoice> List { get; private set; }

        /// <summary>
        /// Get the list of configured software
        /// </summary>
        public List<string> GetSoftwares()
        {
            // Entries are visited in list order, and only checked ones are appended to the
            // software field, which is created afresh on each call. List must not be null.
            this.software = new List<string>();
            foreach (SoftwareChoice s in this.List)
            {
                if (s.IsChecked)
                {
                    this.software.Add(s.Text);
                }
            }

            return this.software;
        }
        #endregion

        #region constructor

        public SoftwareLicenseViewModel()
        {
            this.settings = SynergySettings.Instance;
            this.software = new List<string>();
            this.List = new List<SoftwareChoice>();

            // A null value means nothing has been stored yet. The default list is serialized into
            // the "<_data>" format so LoadSoftware accepts it and saves it.
            if (this.GetLastSoftwareData() == null)
            {
                string data = EditViewModel.SerializeText("Data ONTAP Essentials Bundle\nProtocols Bundle\nComplete Bundle\nSnapManager Suite\nSnapVault Bundle" +
                                                          "\niSCSI\nFCP\nCIFS\nNFS\nSnapRestore\nSnapMirror\nFlexClone\n" +
                                                          "SnapVault Primary\nSnapVault Secondary\nSnapManager for Exchange\nSMBR (number of users)\nSM SQL Server\nSM SharePoint\nOracle\nVirtual Infrastructure\nHyper-V\nSAP\n" +
                                                          "SnapDrive for Windows and UNIX\nSnapDrive for UNIX\nSnapLock Compliance\nSnapLock Enterprise");
                LoadSoftware(data, this.List);
            }
            else
            {
                LoadSoftware(this.GetLastSoftwareData(), this.List);
            }

            this.AttachCommands();
        }
        #endregion
    }
}
