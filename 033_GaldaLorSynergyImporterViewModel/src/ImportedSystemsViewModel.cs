/*
 * Backs a dialog that lists previously imported systems, each holding detail rows with serial
 * numbers and check boxes. Grid commands change selection at the system or detail level and then
 * rebind the view's grid. The load command gathers the selected serials and asks the shared
 * ImporterModel to search for them. The model reports back through SavedSystemSearchComplete,
 * which drives the progress indicator and the button text, and on success hands the found systems
 * to the model and closes the dialog. LoadText also acts as the state flag that decides whether
 * the load command starts a search or cancels one.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Importer.View;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion

namespace GaldaLor.Synergy.Importer.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ImportedSystemsViewModel : INotifyPropertyChanged
    {
        private bool selectAll;
        private string message = string.Empty;
        private Visibility progressVisibility = Visibility.Hidden;
        /// <summary>
        /// Shared model that owns the saved systems collection and runs the search; SavedSystems
        /// reads and writes straight through to it, so the model's collection must be set before
        /// the grid first reads it.
        /// </summary>
        ImporterModel importerModel;
        /// <summary>
        /// View whose SavedSystemGrid is rebound after every selection change.
        /// </summary>
        private ImportedSystemsView importedSystemView;
        private bool isActive = true;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Button caption. LoadImportedSystems checks it for "Cancel" to choose between starting
        /// and cancelling a load, so only the text set while a search runs may contain that word.
        /// </summary>
        private string loadText = "Load Selected System";
       
        #region Public Properties

            public ObservableCollection<SavedImportedSystems> SavedSystems
            {
                get { return importerModel.SavedImportedSystems; }
                set
                {
                    importerModel.SavedImportedSystems = value;
                    OnPropertyChanged("SavedSystems");
                }
            }

            public string Message
            {
                get { return message; }
                set
                {
                    message = value;
                    OnPropertyChanged("Message");
                }
            }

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

            public string LoadText
            {
                get
                {
                    return loadText;
                }
                set
                {
                    loadText = value;
                    OnPropertyChanged("LoadText");
                }
            }

            public ComposableCommand LoadImportedSystemCommand { get; set; }

            /// <summary>
            /// Assigned by the dialog's owner; CloseDialog does nothing while it is null.
            /// </summary>
            public ComposableCommand CloseDialogBox { get; set; }

            public ComposableCommand SelectSystem { get; private set; }

            public ComposableCommand SelectQuerySaved { get; private set; }

            public ComposableCommand SelectAllSystems { get; private set; }

            public ComposableCommand DetailViewCommand {  get; private set; }

        #endregion

        #region Constructor

            /// <summary>
            /// Subscribes to the model's completion event and wires the commands. The view must
            /// expose SavedSystemGrid, because every selection command rebinds it.
            /// </summary>
            public ImportedSystemsViewModel(ImporterModel importerModel, ImportedSystemsView importedSystemView)
            {
                this.importerModel = importerModel;
                this.importedSystemView = importedSystemView;
                this.importerModel.SavedSystemSearchComplete += SavedSystemSearchComplete;
                AttachCommand();
            }

            
        #endregion

        #region Public Methods

        /// <summary>
        /// Command binding of all methods.
        /// </summary>
        public void AttachCommand()
        {
            LoadImportedSystemCommand = new ComposableCommand(LoadImportedSystems);
            SelectAllSystems = new ComposableCommand(CheckAllSystems);
            SelectQuerySaved = new ComposableCommand(SelectQuerySystemChecked);
            SelectSystem = new ComposableCommand(SelectSystemChecked);
            DetailViewCommand = new ComposableCommand(SystemDetailView);
        }

        /// <summary>
        /// Builds a semicolon-terminated list from the serial of every selected detail row across
        /// all saved systems; for example, selected serials 101 and 205 give "101;205;". Only
        /// detail rows are read, and the Selected flag on the parent system is ignored.
        /// </summary>
        public void LoadImportedSystems()
        {
            var SavedSerials = string.Empty;

            SavedSystems.ToList().ForEach(SS =>
            {
                SS.SystemDetails.ToList().ForEach((SD) =>
                {
                    if (SD.Selected)
                    {
                        SavedSerials = SavedSerials + SD.SerialNo.ToString() + ";";
                    }
                });
            });

            // With nothing selected the command does nothing, not even a cancel.
            if (SavedSerials != string.Empty)
            {
                // While a load runs, LoadText reads "Cancel Loading", so the same button cancels
                // instead of starting a second search.
                if (LoadText.Contains("Cancel"))
                {
                    this.Message = "Please wait, Cancelling.";
                    importerModel.CancelSystemsSearch();
                }
                else
                {
                    importerModel.SystemsSearch(SavedSerials, "SavedSerials");
                }
                
            }
        }
        /// <summary>
        /// Shows and Hides the grid detail row.
        /// </summary>        
        /// <param name="value">gridViewCell.</param>
        public void SystemDetailView(object value)
        {
            // Toggles the details panel of the row that contains the clicked cell. A value that is
            // not a GridViewCellBase, or a cell without a GridViewRow parent, throws inside the
            // try; the exception is discarded and the grid is left unchanged.
            try
            {
                if (value != null)
                {
                    var gridViewCell = (GridViewCellBase)value;
                    var rowDetail = (GridViewRow)gridViewCell.ParentRow;

                    if (rowDetail.DetailsVisibility == Visibility.Visible)
                    {
                        rowDetail.DetailsVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        rowDetail.DetailsVisibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Check all Imported History systems.
        /// </summary>
        /// <param name="value">selected state</param>
        public void CheckAllSystems(object value)
        {
            // Convert.ToBoolean turns a null parameter into false, so a null state deselects
            // everything.
            var Selected = Convert.ToBoolean(value);

            SavedSystems.ToList().ForEach((SS) =>
            {
                SS.Selected = Selected;
                // Detail rows follow the parent's state, because LoadImportedSystems reads only
                // the detail rows.
                SS.SystemDetails.ToList().ForEach((SD) =>
                {
                    SD.Selected = Selected;
                });
            });
            
            SourceReBind();
        }

        public void SelectQuerySystemChecked(object value)
        {
            // Expects the clicked SavedImportedSystems and pushes its current Selected value down
            // to all of its detail rows. Any other argument leaves SS null, and the next line
            // throws.
            var SS = value as SavedImportedSystems;
            var Selected = Convert.ToBoolean(SS.Selected);
            SS.Selected = Selected;
            
            SS.SystemDetails.ToList().ForEach((SD) =>
            {
                SD.Selected = Selected;
            });
            SourceReBind();

        }
        /// <summary>
        /// Select the Imported History systems to save.
        /// </summary>
        /// <param name="value">on checked</param>
        public void SelectSystemChecked(object value)
        {
            // Only refreshes the grid; the detail row's own Selected value is what
            // LoadImportedSystems reads later.
            SourceReBind();
        }

        /// <summary>
        /// Reassigns the items source and calls Rebind so that check box changes made in code show
        /// up in the grid.
        /// </summary>
        public void SourceReBind()
        {
            importedSystemView.SavedSystemGrid.ItemsSource = SavedSystems;
            importedSystemView.SavedSystemGrid.Rebind();
        }
        #endregion

        private void SavedSystemSearchComplete(object sender, ImporterModel.SystemEventArgs e)
        {
            // Result true means a search has started: the progress indicator appears and the
            // button becomes "Cancel Loading". Result false means the search has ended, and the
            // caption goes back to "Load Selected System".
            if (e.Result)
            {
                ProgressVisibility = Visibility.Visible;
                this.LoadText = "Cancel Loading";
                this.Message = "Please wait...";
            }
            else
            {
                ProgressVisibility = Visibility.Hidden;
                this.LoadText = "Load Selected System";
                // An empty message with found systems makes those systems the model's selection,
                // raises add-complete with success and closes the dialog. An empty message with no
                // found systems shows a failure text instead.
                if (e.Message == string.Empty)
                {                    
                    var ifsCount = importerModel.FoundSystems.Count;
                    if (ifsCount > 0)
                    {
                        this.importerModel.SelectedSystems = importerModel.FoundSystems;
                        importerModel.OnAddSystemComplete(true, string.Empty);
                        this.CloseDialog();
                    }
                    else
                    {
                        this.Message = "Unable to Load Systems.";
                    }
                    

                }
                else
                {
                    // A non-empty message from the model is shown unchanged.
                    this.Message = e.Message;
                }
            }
        }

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
