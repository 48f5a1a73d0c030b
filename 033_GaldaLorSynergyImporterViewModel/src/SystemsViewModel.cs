/*
 * Keeps the importer's list of systems and, beside it, the list of ASUP records picked for import,
 * in step with grid actions and with results reported by the importer model. The constructor
 * subscribes to the model's AddSystemComplete event and then creates the three commands. Checking
 * a row, or all rows, puts that system's latest-dated ASUP record into FinalAsupSystems, and
 * deleting a row drops its records. When the model reports completion, newly selected systems are
 * appended without serial-number duplicates, or, if the message lists identifiers, each picked
 * record's system is marked Success or Failure and the grid is rebound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Importer;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.ComponentModel;
using GaldaLor.Synergy.Importer.View;
using Telerik.Windows;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Core;
using FoundAsupRow = GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults.FoundAsupRow;
using FoundSystemRow = GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults.FoundSystemRow;




namespace GaldaLor.Synergy.Importer.ViewModel
{
    // ***************************************************************************
    // Member Variables, Properties:
    // ***************************************************************************
    #region Member Variables, Properties:
    [AutoNotifyPropertyChanged]
    public class SystemsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds at most one record per checked system, the one with the latest Date, as chosen by
        /// CheckAllSystems and SelectSystemChecked.
        /// </summary>
        private ObservableCollection<FoundAsupRow> finalAsupSystems = new ObservableCollection<FoundAsupRow>();
        private bool isActive = true;
        private ObservableCollection<FoundSystemRow> finalSystems = new ObservableCollection<FoundSystemRow>();
        public ImporterModel ImporterModel { get; set; }
        private ImporterView importerView;
        public ComposableCommand DeleteSystemCommand { get; private set; }
        public ComposableCommand SelectSystemCommand { get; private set; }
        public ComposableCommand SelectAllSystems { get; private set; }
        #endregion;

        // ******************************************************************************
        // Constructor:
        // ******************************************************************************
        #region Constructor:
        public SystemsViewModel(ImporterModel importerModel, ImporterView importerView)
        {
            ImporterModel = importerModel;
            this.importerView = importerView;

            // One handler serves both completion cases; AddSystemComplete tells them apart by
            // whether the message is empty.
            ImporterModel.AddSystemComplete += new EventHandler<ImporterModel.SystemEventArgs>(this.AddSystemComplete);
            AttachCommand();
        }
        #endregion;

        // ******************************************************************************
        // Member Functions:
        // ******************************************************************************
        #region Member Functions:
        public ObservableCollection<FoundAsupRow> FinalAsupSystems
        {
            get { return finalAsupSystems; }
            set { finalAsupSystems = value; }
        }

        public ObservableCollection<FoundSystemRow> FinalSystems
        {
            get { return finalSystems; }
            set { finalSystems = value; OnPropertyChanged("FinalSystems"); }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; OnPropertyChanged("IsActive"); }
        }

        /// <summary>
        /// Calling this again replaces the command objects, so anything holding the earlier
        /// instances keeps them.
        /// </summary>
        public void AttachCommand()
        {
            DeleteSystemCommand = new ComposableCommand(this.DeleteSystem);
            SelectSystemCommand = new ComposableCommand(this.SelectSystemChecked);
            SelectAllSystems = new ComposableCommand(this.CheckAllSystems);
        }

        /// <summary>
        /// Removes the row from the systems list and drops any of its records already in
        /// FinalAsupSystems.
        /// </summary>
        public void DeleteSystem(object itemToSelect)
        {
            FoundSystemRow fsr = itemToSelect as FoundSystemRow;
            FinalSystems.Remove(fsr);
            // ToList copies the matches first, so removing from finalAsupSystems does not change
            // the collection while it is being enumerated.
            finalAsupSystems.Where(fa => fa.FoundSystemRow == fsr).ToList().ForEach(fa => finalAsupSystems.Remove(fa));
        }

        public void CheckAllSystems(object value)
        {
            // A null value gives false; a string other than "True" or "False" throws
            // FormatException.
            bool Selected = Convert.ToBoolean(value);
            FinalSystems.ToList().ForEach(fs => fs.Selected = Selected);
            // Rebinding lets the grid show the Selected flags just changed on the rows.
            SourceReBind();
            // Clearing before re-adding means unchecking all leaves the list empty and checking
            // all adds no duplicates.
            finalAsupSystems.Clear();
            if (Selected)
            {
                // OrderBy is stable, so among equal dates the last listed record wins; a system
                // with no records makes Last throw InvalidOperationException.
                FinalSystems.ToList().ForEach((fs) => this.finalAsupSystems.Add(fs.GetFoundAsupRows().OrderBy(fa => fa.Date).Last()));
            }
        }

        private void AddSystemComplete(object sender, ImporterModel.SystemEventArgs e)
        {
            if (e.Result)
            {
                // An empty message means systems were added; otherwise it carries the
                // comma-separated identifiers that were imported.
                if (e.Message == String.Empty)
                {
                    ImporterModel.SelectedSystems.ToList().ForEach(SS =>
                    {
                        bool avail = false;
                        // Matches by SerialNumber only, so a second row with an already listed
                        // serial number is skipped.
                        finalSystems.ToList().ForEach(fs =>
                        {
                            if (fs.SerialNumber == SS.SerialNumber)
                                avail = true;
                        });
                        if (avail == false)
                        {
                            // New rows arrive unchecked, so none of their records are in
                            // finalAsupSystems yet.
                            SS.Selected = false;
                            finalSystems.Add(SS);
                        }
                    });
                }
                else
                {
                    // Split does not trim, so an identifier written with a space after a comma
                    // will not match and its system is marked Failure.
                    var asupIdentifiers = e.Message.Split(',');
                    finalAsupSystems.ToList().ForEach(fa =>
                    {
                        bool avail = false;

                        foreach (var asupIdentifier in asupIdentifiers)
                        {
                            if (fa.AsupIdentifier == asupIdentifier)
                            {
                                fa.FoundSystemRow.ImportResult = "Success";
                                avail = true;
                            }
                        }
                        if (avail == false)
                            fa.FoundSystemRow.ImportResult = "Failure";
                        // Source is set on every picked record's system, whether it succeeded or
                        // failed.
                        fa.FoundSystemRow.Source = "ASUP DW";
                    });
                    SourceReBind();
                }
            }
        }

        public void SourceReBind()
        {
            // Reassigning ItemsSource before Rebind makes the grid redraw the rows whose fields
            // were changed in place.
            importerView.SystemsView.SystemsGrid.ItemsSource = FinalSystems;
            importerView.SystemsView.SystemsGrid.Rebind();
        }

        public void SelectSystemChecked(object itemToSelect)
        {
            FoundSystemRow fsr = itemToSelect as FoundSystemRow;
            // Uses the same latest-dated record as CheckAllSystems so toggling removes what
            // checking added; a non-FoundSystemRow argument makes fsr null and this line throws
            // NullReferenceException.
            FoundAsupRow fa = fsr.GetFoundAsupRows().OrderBy(fs => fs.Date).Last();
            bool addition = true;
            // Acts as a toggle: a record already present is removed, any other is added.
            if (finalAsupSystems.Count > 0 && finalAsupSystems.Contains(fa))
            {
                finalAsupSystems.Remove(fa);
                addition = false;
            }
            if (addition)
                finalAsupSystems.Add(fa);
        }
        #endregion;

        // ******************************************************************************
        // Events
        // ******************************************************************************
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion;
    }
}
