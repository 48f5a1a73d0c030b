/*
 * Backs the ASUP search dialog. The user fills in a host name, serial number, system ID, cluster
 * or domain, or several of them in multiple mode, and the search command passes the value and a
 * field key to the shared ImporterModel. SearchField records which input is the target, and
 * SearchText both labels the button and shows, through the word "Cancel", that a search is
 * running. Found rows are checked one at a time or all at once; checked rows live in a collection
 * shared with the model, which the add command hands over before closing the dialog.
 * SystemSearchComplete toggles progress, IsActive and messages as the model reports the start and
 * end of a search.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Importer.View;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Plugin.Interfaces;
using FoundSystemRow = GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults.FoundSystemRow;

#endregion

namespace GaldaLor.Synergy.Importer.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class SearchASUPViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared with the model from the constructor on, so adding or removing rows here changes
        /// the model's selection directly. SelectSystemChecked re-reads it from the model.
        /// </summary>
        private ObservableCollection<FoundSystemRow> selectedSystems = new ObservableCollection<FoundSystemRow>();
        private int lastSystemCount = 0;
        private ImporterModel importerModel;
        private IPluginContext pluginOwner;
        private SearchASUPView searchASUPView;
        private bool selectAll;
        /// <summary>
        /// False searches only the single field named by SearchField; true combines every filled
        /// field.
        /// </summary>
        private bool isMultipleSearch = false;
        /// <summary>
        /// Button caption. SetSearchCommand treats any text containing "Cancel" as a running
        /// search.
        /// </summary>
        private string searchText = "Search";
        private Visibility progressVisibility = Visibility.Hidden;
        private string message = string.Empty;
        private bool isActive = true;

        #region utility
            public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Properties

            public GaldaLor.Synergy.Importer.Model.ImporterModel ImporterModel
            {
                get { return importerModel; }
                set { importerModel = value; }
            }

            public ObservableCollection<FoundSystemRow> SelectedSystems
            {
                get { return selectedSystems; }
                set { selectedSystems = value; }
            }

            public string SearchText
            {
                get { return searchText; }
                set
                {
                    searchText = value;
                    OnPropertyChanged("SearchText");
                }
            }

            /// <summary>
            /// Key of the search target, matched in SetSearchCommand: "HostName", "SerialNumber",
            /// "SystemID", "Cluster", "Domain" or "Multiple". It starts null, so searching before
            /// any field gets focus or the mode changes only shows the fill-in message.
            /// </summary>
            public string SearchField { get; set; }

            public string HostName { get; set; }

            public string SerialNumber { get; set; }

            public string SystemID { get; set; }

            public string Cluster { get; set; }

            public string Message
            {
                get { return message; }
                set
                {
                    message = value;
                    OnPropertyChanged("Message");
                }
            }

            public string Domain { get; set; }

            

            public Visibility ProgressVisibility
            {
                get
                {
                    return progressVisibility;
                }
                set
                {
                    progressVisibility = value;
                    OnPropertyChanged("ProgressVisibility");
                }
            }

            public bool IsActive
            {
                get { return isActive; }
                set
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }

            public bool SelectAll
            {
                get { return selectAll; }
                set
                {
                    selectAll = value;
                    OnPropertyChanged("SelectAll");
                }
            }

            public bool IsMultipleSearch
            {
                get { return isMultipleSearch; }
                set 
                {
                    isMultipleSearch = value;
                    // Switching mode also moves the target, to "Multiple" when on and back to
                    // "HostName" when off, and relabels the button, for example "Search for
                    // Multiple".
                    UpdateSearchText(IsMultipleSearch ? "Multiple" : "HostName");
                    OnPropertyChanged("IsMultipleSearch");
                }
            }

            public ComposableCommand AddSystemCommand { get; set; }

            public ComposableCommand SearchCommand { get; set; }

            public ComposableCommand SelectSystems { get; private set; }

            public ComposableCommand SelectAllSystems { get; private set; }

            public ComposableCommand CloseDialogBox { get; set; }

            public ComposableCommand SearchFieldGotFocus { get; set; }

            public ObservableCollection<FoundSystemRow> FoundSystems
            {
                get { return importerModel.FoundSystems; }
                set
                {
                    importerModel.FoundSystems = value;
                    OnPropertyChanged("FoundSystems");
                }
            }
        #endregion

        #region Constructor

            /// <summary>
            /// Takes PluginOwner from the model, subscribes to search completion and gives the
            /// model this instance's selection collection, so both refer to the same object.
            /// </summary>
            public SearchASUPViewModel(ImporterModel importerModel, SearchASUPView searchASUPView)
            {
                this.ImporterModel = importerModel;
                this.searchASUPView = searchASUPView;
                this.pluginOwner = importerModel.PluginOwner;
                ImporterModel.SystemSearchComplete += SystemSearchComplete ;
                ImporterModel.SelectedSystems = selectedSystems;
                AttachCommand();
            }
        #endregion

        #region Public Methods

            public void AttachCommand()
            {
                AddSystemCommand = new ComposableCommand(SetAddSystemCommand);
                SearchCommand = new ComposableCommand(SetSearchCommand);
                SelectSystems = new ComposableCommand(SelectSystemChecked);
                SelectAllSystems = new ComposableCommand(CheckAllSystems);
                SearchFieldGotFocus = new ComposableCommand(SearchField_GotFocus);
            }

             /// <summary>
             /// In multiple mode, focus changes are ignored so the target stays "Multiple".
             /// Otherwise the focused field's key, passed as the command parameter, becomes the
             /// target.
             /// </summary>
             public void SearchField_GotFocus(object searchItem)
            {
                if(!IsMultipleSearch)
                    UpdateSearchText(Convert.ToString(searchItem));
            }

            public void UpdateSearchText(string searchItem)
            { 
                SearchField = searchItem;
                SetSearchText(SearchField);
            }

            /// <summary>
            /// Hands the selected systems to the model and closes the dialog.
            /// </summary>
            public void SetAddSystemCommand()
            {
                // Gives the model this collection again, then raises add-complete with success and
                // an empty message before closing the dialog.
                importerModel.SelectedSystems = selectedSystems;
                importerModel.OnAddSystemComplete(true, string.Empty);
                CloseDialog();
            }

            /// <summary>
            /// Starts a search on the active field or cancels the running one.
            /// </summary>
            public void SetSearchCommand()
            {
                // alertResult ends true when a search started or a cancel was requested. It stays
                // false when the target field is null or whitespace, or when SearchField matches
                // no case.
                var alertResult = false;
                if (SearchText.Contains("Cancel"))
                {
                    alertResult = true;
                    this.Message = "Please wait, Cancelling search.";
                    importerModel.CancelSystemsSearch();
                }
                else
                {
                    // Each case pairs the typed value with the key the model searches on. Cluster
                    // uses "cluster" here but "cluster_name" inside the combined multiple-field
                    // string.
                    switch (SearchField)
                    {
                        case "HostName":
                            alertResult = CheckEmptySystemSearch(HostName, "hostname");
                            break;
                        case "SerialNumber":
                            alertResult = CheckEmptySystemSearch(SerialNumber, "sys_serial_no");
                            break;
                        case "SystemID":
                            alertResult = CheckEmptySystemSearch(SystemID, "system_id");
                            break;
                        case "Cluster":
                            alertResult = CheckEmptySystemSearch(Cluster, "cluster");
                            break;
                        case "Domain":
                            alertResult = CheckEmptySystemSearch(Domain, "sys_domain");
                            break;
                        case "Multiple":
                            alertResult = CheckEmptySystemSearch(CombineMultipleFiledValues(), "Multiple");
                            break;
                    }
                }
                //If user is searching without Filling HostName
                if (!alertResult)
                {
                    this.Message = "Please fill any one search field.";
                }
            }

            /// <summary>
            /// Joins the filled fields as key:value pairs; for example, HostName "h1" with Cluster
            /// "c1" gives "hostname:h1;cluster_name:c1". Every key after the first carries its own
            /// leading ';', so an empty HostName with SystemID "42" gives ";system_id:42". Trim
            /// removes only whitespace. When all fields are blank the result is empty and no search
            /// starts.
            /// </summary>
            public string CombineMultipleFiledValues()
            {
                var fieldValue = string.Empty;
                fieldValue = CheckEmptySearch("hostname:", HostName);
                fieldValue += CheckEmptySearch(";sys_serial_no:", SerialNumber);
                fieldValue += CheckEmptySearch(";system_id:", SystemID);
                fieldValue += CheckEmptySearch(";cluster_name:", Cluster);
                fieldValue += CheckEmptySearch(";sys_domain:", Domain);
                return fieldValue.Trim();
            }
        
            /// <summary>
            /// The key prefix comes first and the value second, the reverse of
            /// CheckEmptySystemSearch. Null or whitespace-only values give an empty string; a
            /// filled value is appended untrimmed.
            /// </summary>
            public string CheckEmptySearch(string fieldName, string fieldValue)
            {
                var fieldSearch = string.Empty;

                if(fieldValue != null && fieldValue.Trim() != string.Empty)
                {
                    fieldSearch = fieldName + fieldValue;
                }
                return fieldSearch;
            }

			/// <summary>
			/// Checks the filed is Empty or not 
			/// </summary>
			/// <param name="fieldValue"></param>
			/// <returns></returns>
            public bool CheckEmptySystemSearch(string fieldValue, string fieldName)
            {
                // Searches only on a non-blank value. It clears the message, records how many
                // systems are currently found, starts the model search and returns true.
                if (fieldValue != null && fieldValue.Trim() != string.Empty)
                {
                    Message = string.Empty;
                    lastSystemCount = importerModel.FoundSystems.Count;
                    importerModel.SystemsSearch(fieldValue, fieldName);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public void SetSearchText(string fieldName)
            {
                SearchText = "Search for " + fieldName;
            }

            /// <summary>
            /// Check all found systems.
            /// </summary>
            /// <param name="value">selectedstate</param>
            public void CheckAllSystems(object value)
            {
                // Convert.ToBoolean turns null into false, which unchecks every row.
                var Selected = Convert.ToBoolean(value);

                importerModel.FoundSystems.ToList().ForEach(fs => fs.Selected = Selected);

                //If not selected then remove all items if exists in SelectedSystems
                SourceReBind();
                // The selection is rebuilt rather than merged. It is cleared and, when checking,
                // refilled with every found row, so no row appears twice.
                selectedSystems.Clear();
                if(Selected)
                    FoundSystems.ToList().ForEach(fs => selectedSystems.Add(fs));
            }

            public void SourceReBind()
            {
                searchASUPView.ASUPSystemsGrid.ItemsSource = FoundSystems;
                searchASUPView.ASUPSystemsGrid.Rebind();
            }

            /// <summary>
            /// Select the Imported History systems to save.
            /// </summary>
            /// <param name="itemToSelect">on checked</param>
            public void SelectSystemChecked(object itemToSelect)
            {
                // Toggles a row in the selection by serial number. If a selected row has the same
                // SerialNumber it is removed, SelectAll is unticked and nothing is added;
                // otherwise the row is added. The loop walks a ToList copy, which lets Remove
                // change the live collection during the loop.
                var selectedSystem = (itemToSelect as FoundSystemRow);
                // Takes the model's current collection so this toggle and the model work on the
                // same instance.
                selectedSystems = importerModel.SelectedSystems;
                bool isValid = true;
                
                if(selectedSystems.Count > 0)
                {
                    selectedSystems.ToList().ForEach(SS =>
                        {
                            if (SS.SerialNumber == selectedSystem.SerialNumber) 
                            {
                                selectedSystems.Remove(SS);
                                SelectAll = false;
                                isValid = false;
                            }
                        }
                    );
                }
                if(isValid)
                    selectedSystems.Add(selectedSystem);

            }
        #endregion


        /// <summary>
        /// On search Complete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemSearchComplete(object sender, ImporterModel.SystemEventArgs e)
        {
            // Result true means a search has started: inputs are disabled through IsActive,
            // progress shows and the button becomes "Cancel Search", which SetSearchCommand
            // recognises.
            if (e.Result)
            {
                IsActive = false;
                ProgressVisibility = Visibility.Visible;
                this.SearchText = "Cancel Search";
                this.Message = "Please wait...";
            }
            else
            {
                IsActive = true;
                ProgressVisibility = Visibility.Hidden;
                this.SearchText = "Search";
                // Without an error message, the text reports whether the model's FoundSystems
                // holds any rows; a non-empty message is shown unchanged.
                if(e.Message == String.Empty)
                {
                    var ifsCount = importerModel.FoundSystems.Count;
                    if (ifsCount > 0)
                    {
                        this.Message = "Search complete.";

                    }
                    else
                    {
                        this.Message = "Search complete. No System found.";
                    }
                }
                else
                {
                    this.Message = e.Message;
                }
                
            }
        }

        /// <summary>
        /// CloseDialogBox is assigned from outside; while it is null the dialog stays open.
        /// </summary>
        private void CloseDialog()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        /// <summary>
        /// OnPropertyChanged notification
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
