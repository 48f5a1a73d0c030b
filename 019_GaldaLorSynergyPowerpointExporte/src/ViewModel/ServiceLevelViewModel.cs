/*
 * Keeps six service-level slots for binding, each with a name, a visibility flag and a checked
 * flag. The slots are filled from a marker-prefixed, pipe-separated string kept in the shared
 * settings under Reporting/Service_Path. The constructor loads the stored string, or a serialized
 * default list when nothing is stored yet. The update command opens an edit dialog seeded with
 * that string and reloads the slots from the dialog text when it reports a change, which also
 * writes the new text back to settings.
 */
namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    using System;
    using System.Windows;

    using GaldaLor.Synergy.Common;
    using GaldaLor.Synergy.Common.Utility;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.PowerpointExporter.View;
    using GaldaLor.Synergy.Resources;

    [AutoNotifyPropertyChanged]
    public partial class ServiceLevelViewModel
    {
        private string service;
        /// <summary>
        /// Shared settings instance; it is both where the service string is read and where each
        /// accepted load is written back.
        /// </summary>
        private SynergySettings settings;
        private string[] serviceList;
        private bool[] visibilityList;
        private bool[] serviceCheckedList;

        //Available commands
        public ComposableCommand UpdateButtonCommand { get; private set; }

        /// <summary>
        /// Attach the commands
        /// </summary>
        private void AttachCommands()
        {
            // Must run after the lists are filled, and the constructor calls it last.
            this.UpdateButtonCommand = new ComposableCommand(this.UpdateButtonPressed);
        }

        #region [ -------------- Open Upload Dialog -------------- ]

        /// <summary>
        /// Update button pressed
        /// </summary>
        private void UpdateButtonPressed()
        {
            EditView editV = new EditView();
            // Gets both the stored string, which may be null, and a newline-separated default
            // list, so the editor can offer either.
            EditViewModel editM = new EditViewModel(this.GetLastServiceData(), "SupportEdge Premium 4\nSupportEdge Premium 2\nSupportEdge Premium NBD\n" +
                                                                      "SupportEdge Standard  4hr\nSupportEdge Standard  NBD\nService Add-On");
            editV.DataContext = editM;

            DialogBox dlg = new DialogBox();
            // Gives the edit view model a way to close this dialog from inside the edit view.
            editM.CloseDialogBox = new ComposableCommand(dlg.Close);
            dlg.Show(editV, "Export Data to Powerpoint", Icons.GaldaLorIcon, Application.Current.MainWindow, true);
            
            // Slots are reloaded only when the editor reports changed content, so the current
            // names and flags stay as they are otherwise.
            if (editM.ContentChanged)
            {
                this.LoadServices(editM.BoxViewText);
            }

        }

        #endregion

        #region [ -------------- Getters/Setters -------------- ]

        /// <summary>
        /// Property to bind to data list
        /// </summary>
        public string[] Services
        {
            get
            {
                return this.serviceList;
            }

            set
            {
                this.serviceList = value;
                // Goes through OnPropertyChanged so bound controls see the replaced array, since
                // LoadServices swaps in new arrays rather than editing in place.
                this.OnPropertyChanged("Services");
            }
        }

        public bool[] Visibility
        {
            get
            {
                return this.visibilityList;
            }

            set
            {
                this.visibilityList = value;
                this.OnPropertyChanged("Visibility");
            }
        }

        public bool[] ServiceChecked
        {
            get
            {
                return this.serviceCheckedList;
            }

            set
            {
                // Replaces the array without raising a change notification, unlike the other two
                // setters.
                this.serviceCheckedList = value;
            }
        }

        /// <summary>
        /// Scans the flags from index 0 and returns the name at the first true flag, so when
        /// several are checked the lowest index wins; with none checked it returns an empty string.
        /// </summary>
        public string GetService()
        {
            for (int i = 0; i < this.serviceCheckedList.Length; i++)
            {
                if (this.serviceCheckedList[i])
                {
                    return this.serviceList[i];
                }
            }

            return string.Empty;
        }

        #endregion

        #region [ -------------- File Loading/Saving -------------- ]

        public ServiceLevelViewModel()
        {
            this.settings = SynergySettings.Instance;
            this.service = string.Empty;
            this.serviceList = new string[6];
            this.serviceCheckedList = new bool[6]; 
            // All three arrays start at six entries to match the six slots LoadServices fills.
            this.visibilityList = new bool[6];

            for (int i = 0; i < this.visibilityList.Length; i++ ) 
            {
                this.visibilityList[i] = true;
            }

            // A null stored value means nothing has been saved yet, so the serialized default list
            // is loaded instead.
            if (this.GetLastServiceData() == null)
            {
                string data = EditViewModel.SerializeText("SupportEdge Premium 4\nSupportEdge Premium 2\nSupportEdge Premium NBD\n" +
                                                          "SupportEdge Standard  4hr\nSupportEdge Standard  NBD\nService Add-On");

                this.LoadServices(data);
            }
            else
            {
                this.LoadServices(this.GetLastServiceData());
            }

            this.AttachCommands();
        }

        /// <summary>
        /// Load services
        /// </summary>
        /// <param name="data">file contents</param>
        private void LoadServices(string data)
        {
            if (data != null && data.StartsWith("<_data>"))
            {
                // The raw string is stored before parsing, so any string that passes the marker
                // check becomes the new stored value.
                this.SaveServiceData(data);

                // Remove header and footer
                data = data.Replace("<_data>", string.Empty);

                // For example "<_data>A|B" becomes "A|B", giving slots A and B; the other four
                // become "No Defined Service" and hidden. Entries after the sixth are ignored.
                string[] splitData = data.Split('|');
                string[] toSend = new string[6];
                bool[] visibility = new bool[6];

                for (int i = 0; i < 6; i++)
                {
                    if (i < splitData.Length)
                    {
                        toSend[i] = splitData[i];
                    }
                    else
                    {
                        toSend[i] = "No Defined Service";
                    }

                    // A slot is hidden both when it is padding and when the stored entry itself
                    // reads "No Defined Service".
                    if (toSend[i].Equals("No Defined Service"))
                    {
                        visibility[i] = false;
                    }
                    else
                    {
                        visibility[i] = true;
                    }
                }

                this.Services = toSend;
                this.Visibility = visibility;
            }
            else
            {
                // Null or unmarked input is not saved; the existing array is overwritten in place
                // with "Default Service", visibility is unchanged, and no change notification is
                // raised.
                for (int i = 0; i < this.serviceList.Length; i++ ) 
                {
                    this.serviceList[i] = "Default Service";
                }
            }
        }

        /// <summary>
        /// Get the last service data
        /// </summary>
        private string GetLastServiceData()
        {
            // Returns null when no value has been stored under this key, which the constructor
            // treats as the first-run case.
            return this.settings.GetValue("Reporting", "Service_Path", null);
        }

        /// <summary>
        /// Save the service data
        /// </summary>
        /// <param name="data"> the data string to save</param>
        private void SaveServiceData(string data)
        {
            this.settings.SetValue("Reporting", "Service_Path", data);
        }


        #endregion
    }
}
