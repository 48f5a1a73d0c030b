/*
 * View model that exposes one database application's settings as bindable properties, keeping
 * every value as text in an OptionDictionary supplied by the caller and shared with the parent
 * DatabaseViewModel. Each setter writes its key and then calls the parent's
 * CheckIfValueChangedInDictionary. Boolean options are stored as "True"/"False" and parsed on
 * read, and paired choice properties share one key. The constructor sets the parent's performance
 * view visibility, fills the two pick lists and then seeds missing defaults.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    [AutoNotifyPropertyChanged]
    public partial class DatabaseApplicationInfoViewModel
    {
        /// <summary>
        /// Enum For Detailed Database Options
        /// </summary>
        public enum DatabaseDetails
        {
            [System.ComponentModel.Description("Basic")]
            Basic,
            [System.ComponentModel.Description("Advanced")]
            Advanced   
        }

        /// <summary>
        /// Enum For Database Operation Type
        /// </summary>
        public enum DatabaseType
        {
            [System.ComponentModel.Description("New")]
            New, 
            [System.ComponentModel.Description("Existing")]
            Existing
        }

        /// <summary>
        /// Fixed choices for the application type list. They are copied into the Applications
        /// collection in the constructor, so changing this array later does not affect an already
        /// built view model.
        /// </summary>
        private readonly string[] applicationTypes = new[]
                                                   {
                                                       "Oracle 11g", "Oracle 10g", "Oracle 9i",
                                                       "SQL Server 2008", "SQL Server 2005",
                                                       "DB2 9.8", "DB2 9.7", 
                                                       "DB2 9.5",
                                                       "Other"
                                                   };
        /// <summary>
        /// Fixed choices for the Protocols collection, copied the same way as the application
        /// types.
        /// </summary>
        private readonly string[] protocols = new[]
                                            {
                                                "FCP","iSCSI","NFS"
                                            };

        private DatabaseViewModel databaseViewModel;
        private OptionDictionary applicationInformation;
        /// <summary>
        /// Both fields must be assigned before IsAdvancedDatabaseDetails is read, because that
        /// getter reads the dictionary. When the dictionary has no "DatabaseDetails" key, the
        /// performance view starts Collapsed. SetDefaultValues runs last and never writes
        /// "DatabaseDetails", so running it earlier would not change that visibility.
        /// </summary>
        public DatabaseApplicationInfoViewModel(OptionDictionary applicationInformation, DatabaseViewModel databaseViewModel)
        {
            this.databaseViewModel = databaseViewModel;
            this.applicationInformation = applicationInformation;
            databaseViewModel.DatabasePerformanceViewVisibility = IsAdvancedDatabaseDetails ? Visibility.Visible : Visibility.Collapsed;
            Applications = new ObservableCollection<string>(applicationTypes.ToList());
            Protocols = new ObservableCollection<string>(protocols.ToList());
            SetDefaultValues();
        }

        public ObservableCollection<string> Applications { get; private set; }

        public ObservableCollection<string> Protocols { get; private set; }

        public string AppInstanceName
        {
            get
            {
                // A missing name reads as an empty string, not null, so bindings always see text.
                return applicationInformation.ContainsKey(Resources.ApplicationNameKey) ? applicationInformation[Resources.ApplicationNameKey] : string.Empty;
            }
            set
            {
                // The new name is stored only when the parent check returns false. It is checked
                // together with the current Application value. If the check returns true, the
                // dictionary keeps its old name and no change check runs.
                if (!databaseViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(value,Application))
                {
                    applicationInformation[Resources.ApplicationNameKey] = value;
                    databaseViewModel.CheckIfValueChangedInDictionary();   
                }
            }
        }

        public bool IsSnapshots
        {
           get
            {
               // A missing key reads as false. Values written through this class come from
               // bool.ToString or Convert.ToString and are "True" or "False", which Boolean.Parse
               // accepts. Any other stored text makes Parse throw a FormatException.
               return applicationInformation.ContainsKey("IsSnapshots")&& Boolean.Parse(applicationInformation["IsSnapshots"]);
            }
            set
            {
                applicationInformation["IsSnapshots"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary(); 
            }
        }

        public string Application
        {
            get
            {
                // Unlike AppInstanceName, a missing application reads as null.
                return applicationInformation.ContainsKey(Resources.ApplicationKey) ? applicationInformation[Resources.ApplicationKey] : null;
            }
            set
            {
                var oldValue = Application;
                // Re-selecting the same item returns early, so there is no dictionary write,
                // change check or name check.
                if (value == oldValue)
                {
                    return;
                }
                // The new value is written before the name check. If that check returns true, the
                // old value is put back later through the dispatcher.
                applicationInformation[Resources.ApplicationKey] = value;
                databaseViewModel.CheckIfValueChangedInDictionary(); 
                if (databaseViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(AppInstanceName,value))
                {
                    // The revert is queued at ContextIdle so it runs after the current binding
                    // update has finished. Raising OnPropertyChanged("Application") then makes the
                    // bound control read the restored value. For example, with "Oracle 11g"
                    // stored, picking "DB2 9.7" when the check returns true leaves "DB2 9.7" in
                    // the dictionary briefly, then "Oracle 11g" again.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                              {
                                                                                  applicationInformation[Resources.ApplicationKey] = oldValue;
                                                                                  databaseViewModel.CheckIfValueChangedInDictionary();
                                                                                  ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("Application");
                                                                              }), DispatcherPriority.ContextIdle);   
                }
            }
        }

        public bool IsSnapMirrored
        {
            get
            {
                // Same parsing and missing-key rule as IsSnapshots.
                return applicationInformation.ContainsKey("IsSnapMirrored") && Boolean.Parse(applicationInformation["IsSnapMirrored"]);
            }
            set
            {
                applicationInformation["IsSnapMirrored"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary(); 
            }
        }

        public string Protocol
        {
            get
            {
                // A missing protocol reads as an empty string, which matches none of the Protocols
                // entries.
                return applicationInformation.ContainsKey("Protocol") ? applicationInformation["Protocol"] : string.Empty;
            }
            set
            {
                applicationInformation["Protocol"] = value;
                databaseViewModel.CheckIfValueChangedInDictionary(); 
            }
        }

        public bool IsSnapManager
        {
            get
            {
                // No default is seeded for this key, so it reads false until first set.
                return applicationInformation.ContainsKey("IsSnapManager") && Boolean.Parse(applicationInformation["IsSnapManager"]);
            }
            set
            {
                applicationInformation["IsSnapManager"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary(); 
            }
        }

        public bool IsBasicDatabaseDetails
        {
            get
            {
                // Basic is the default whenever "DatabaseDetails" is absent. It shares that key
                // with IsAdvancedDatabaseDetails, so exactly one of the two reads true when the
                // key is absent or holds one of the two enum names.
                return !applicationInformation.ContainsKey("DatabaseDetails") || applicationInformation["DatabaseDetails"].Equals(DatabaseDetails.Basic.ToString());
            }
            set
            {
                // Setting false is ignored, so a radio button being cleared writes nothing. Only
                // the newly chosen option writes the key and updates the performance view
                // visibility.
                if (value)
                {
                    applicationInformation["DatabaseDetails"] = DatabaseDetails.Basic.ToString();
                    databaseViewModel.CheckIfValueChangedInDictionary();
                    databaseViewModel.DatabasePerformanceViewVisibility = Visibility.Collapsed;
                }   
            }
        }

        public bool IsAdvancedDatabaseDetails
        {
            get
            {
                return  applicationInformation.ContainsKey("DatabaseDetails") && applicationInformation["DatabaseDetails"].Equals(DatabaseDetails.Advanced.ToString());
            }
            set
            {
                // The reverse of the Basic setter: it stores "Advanced" and shows the performance
                // view.
                if (value)
                {
                    applicationInformation["DatabaseDetails"] = DatabaseDetails.Advanced.ToString();
                    databaseViewModel.CheckIfValueChangedInDictionary();
                    databaseViewModel.DatabasePerformanceViewVisibility = Visibility.Visible;
                }
            }
        }

        public bool IsNewDatabase
        {
            get
            {
                // New and Existing share the "DatabaseType" key in the same way as the details
                // pair. An absent key counts as New.
                return !applicationInformation.ContainsKey("DatabaseType") || applicationInformation["DatabaseType"].Equals(DatabaseType.New.ToString());
            }
            set
            {
                // As with the details pair, only a true value writes, so clearing the other option
                // leaves the stored type untouched.
                if (value)
                {
                    applicationInformation["DatabaseType"] = DatabaseType.New.ToString();
                    databaseViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public bool IsExistingDatabase
        {
            get
            {
                return applicationInformation.ContainsKey("DatabaseType") && applicationInformation["DatabaseType"].Equals(DatabaseType.Existing.ToString());
            }
            set
            {
                if (value)
                {
                    applicationInformation["DatabaseType"] = DatabaseType.Existing.ToString();
                    databaseViewModel.CheckIfValueChangedInDictionary(); 
                }
            }
        }

        /// <summary>
        /// Fills only keys that are absent, so values already in a loaded dictionary are kept. It
        /// does not call CheckIfValueChangedInDictionary. Keys it leaves unset, such as Protocol,
        /// IsSnapManager and DatabaseDetails, rely on their getters' fallbacks instead.
        /// </summary>
        private void SetDefaultValues()
        {
            if (!applicationInformation.ContainsKey("IsSnapshots"))
            {
                // Convert.ToString(false) yields "False", the same text bool.ToString produces in
                // the setters, so the getters parse both alike.
                applicationInformation["IsSnapshots"] = System.Convert.ToString(false);
            }
            if (!applicationInformation.ContainsKey("IsSnapMirrored"))
            {
                applicationInformation["IsSnapMirrored"] = System.Convert.ToString(false);
            }
            if (!applicationInformation.ContainsKey("DatabaseType"))
            {
                applicationInformation["DatabaseType"] = DatabaseType.New.ToString();
            }
        }
    }
}
