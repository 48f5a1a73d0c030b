/*
 * Keeps the settings of one Exchange application as strings in a shared OptionDictionary and calls
 * the owning ExchangeViewModel's CheckIfValueChangedInDictionary after each write. Name and
 * application changes go through the owner's name check, and a rejected application change is
 * rolled back later on the dispatcher. A basic or advanced mode, read from the "ExchangeDetails"
 * entry, decides whether the owner's list of parameter view models is cut to one entry or sized to
 * the mailbox-profile count. A temporary collection carries entries across mode switches, and the
 * constructor must read the application and mode before ShowBasicOrAdvancedView runs.
 */
namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using GaldaLor.Synergy.Common.Utility;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    [AutoNotifyPropertyChanged]
    public partial class ExchangeApplicationInfoViewModel
    {
        /// <summary>
        /// Shared with the owner and with each parameter view model created here; every value is
        /// stored as text, so the numeric and boolean getters parse on each read.
        /// </summary>
        private OptionDictionary applicationSpecificRequirements;
        private ExchangeViewModel exchangeViewModel;
        /// <summary>
        /// Fixed option lists copied into Applications and Protocols; entry 0 of each is the
        /// default when the dictionary holds no value.
        /// </summary>
        private string[] applicationTypes = new string[] { "Exchange 2010", "Exchange 2007" };
        private string[] protocols = new string[] { "FCP", "iSCSI" };
        private string application;
        /// <summary>
        /// Recomputed from the dictionary by CheckBasicOrAdvancedSelecteAndDisplayView, so this
        /// initializer only holds until the constructor runs.
        /// </summary>
        private bool isBasicMode = true;
        /// <summary>
        /// Filled from the owner's list on a switch to basic and replayed into it on a switch to
        /// advanced; ShowBasicOrAdvancedView also seeds it with the single basic entry.
        /// </summary>
        private ObservableCollection<ExchangeApplicationParametersViewModel> tempExchangeAppParametersViewModels = new ObservableCollection<ExchangeApplicationParametersViewModel>();
        public ExchangeApplicationInfoViewModel(OptionDictionary applicationSpecificRequirements, ExchangeViewModel exchangeViewModel)
        {
            this.applicationSpecificRequirements = applicationSpecificRequirements;
            this.exchangeViewModel = exchangeViewModel;
            this.Applications = new ObservableCollection<string>(this.applicationTypes.ToList());
            this.Protocols = new ObservableCollection<string>(this.protocols.ToList());
            // Only the field gets the default application; nothing is written to the dictionary
            // until the Application setter runs.
            this.application = this.applicationSpecificRequirements.ContainsKey(Resources.ApplicationKey) ? this.applicationSpecificRequirements[Resources.ApplicationKey] : this.Applications[0];
            // Mode must be known first because ShowBasicOrAdvancedView trims or grows the owner's
            // list according to isBasicMode and NumberofMailboxProfiles.
            this.CheckBasicOrAdvancedSelecteAndDisplayView();
            this.ShowBasicOrAdvancedView();
        }

        public ObservableCollection<string> Applications { get; private set; }

        public ObservableCollection<string> Protocols { get; private set; }

        public string InstanceName
        {
            get 
            {
                if (!this.applicationSpecificRequirements.ContainsKey(Resources.ApplicationNameKey))
                {
                    return string.Empty;
                }

                return this.applicationSpecificRequirements[Resources.ApplicationNameKey]; 
            }

            set 
            {
                // A true result from the owner's check leaves the stored name as it was; only a
                // false result stores the value and runs the change check.
                if (!this.exchangeViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(value, this.application))
                {
                    this.applicationSpecificRequirements[Resources.ApplicationNameKey] = value;
                    this.exchangeViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public string Application
        {
            get
            {
                return this.application;
            }

            set
            {
                // Setting the current value again does nothing, so no write or check happens.
                if (value != this.application)
                {
                    var oldValue = this.application;
                    this.application = value;
                    // The new value is written before the name check; if the check returns true,
                    // the queued action below writes the old value back.
                    this.applicationSpecificRequirements[Resources.ApplicationKey] = value;
                    this.exchangeViewModel.CheckIfValueChangedInDictionary();
                    if (this.exchangeViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(this.InstanceName, value))
                    {
                        // Queued with BeginInvoke at ContextIdle instead of run inline, so it
                        // executes after this setter has returned; the explicit PropertyChanged
                        // then tells bindings the value was reset.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.application = oldValue;
                            this.applicationSpecificRequirements[Resources.ApplicationKey] = oldValue;
                            this.exchangeViewModel.CheckIfValueChangedInDictionary();
                            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("Application"); 
                        }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                    }
                    else
                    {
                        // Accepted change: every parameter view model is shown again for the new
                        // application.
                        this.ChangeExchangeVersion();
                    }
                }
            }
        }

        public string Protocol
        {
            get
            {
                // A missing key reads as the first protocol without writing it to the dictionary.
                if (!this.applicationSpecificRequirements.ContainsKey("Protocol"))
                {
                    return this.Protocols[0];
                }

                return this.applicationSpecificRequirements["Protocol"];
            }

            set
            {
                this.applicationSpecificRequirements["Protocol"] = value;
                this.exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public bool ExchangeDetailsBasic
        {
            get
            {
                return this.isBasicMode;
            }

            set
            {
                // Only a switch from advanced to basic does work; true while already basic, or
                // false, is ignored.
                if (value && !this.isBasicMode)
                {
                    this.applicationSpecificRequirements["ExchangeDetails"] = ExchangeDetails.Basic.ToString();
                    this.exchangeViewModel.CheckIfValueChangedInDictionary();
                    // Keeps the current advanced entries so a later switch back to advanced can
                    // restore them.
                    this.tempExchangeAppParametersViewModels.Clear();
                    foreach (var viewModel in this.exchangeViewModel.ExchangeApplicationParametersViewModels)
                    {
                        this.tempExchangeAppParametersViewModels.Add(viewModel);
                    }
                    
                    this.CheckBasicOrAdvancedSelecteAndDisplayView();
                    // Going through the property writes the dictionary and calls
                    // ShowBasicOrAdvancedView, which cuts the owner's list to the first kept
                    // entry.
                    this.NumberofMailboxProfiles = 1;
                }
            }
        }

        public bool ExchangeDetailsAdvanced
        {
            get
            {
                return !this.isBasicMode;
            }

            set
            {
                if (value)
                {
                    if (this.isBasicMode)
                    {
                        this.applicationSpecificRequirements["ExchangeDetails"] = ExchangeDetails.Advanced.ToString();
                        this.exchangeViewModel.CheckIfValueChangedInDictionary();
                        // The owner's list is emptied and refilled from the temporary collection,
                        // restoring what was kept on the last switch to basic or the single seeded
                        // basic entry.
                        this.exchangeViewModel.ExchangeApplicationParametersViewModels.Clear();
                        this.CheckBasicOrAdvancedSelecteAndDisplayView();
                        
                        foreach (var viewModel in this.tempExchangeAppParametersViewModels)
                        {
                            this.exchangeViewModel.ExchangeApplicationParametersViewModels.Add(viewModel);
                        }

                        // Example: 3 restored entries give a profile count of 3;
                        // ShowBasicOrAdvancedView then sees equal counts and refreshes only the
                        // first, so ChangeExchangeVersion re-shows all three with advanced
                        // controls.
                        this.NumberofMailboxProfiles = this.exchangeViewModel.ExchangeApplicationParametersViewModels.Count;
                        this.ChangeExchangeVersion();
                    }
                }
            }
        }

        /// <summary>
        /// Collapsed in basic mode and Visible in advanced; its change notification is raised by
        /// hand in CheckBasicOrAdvancedSelecteAndDisplayView.
        /// </summary>
        public Visibility IsAdvanced
        {
            get;
            private set;
        }

        public int NumberofMailboxProfiles
        {
            get
            {
                // A missing key reads as 1; int.Parse throws FormatException if the stored text is
                // not an integer.
                if (!this.applicationSpecificRequirements.ContainsKey("NumberofMailboxProfiles"))
                {
                    return 1;
                }
                else
                {
                    return int.Parse(this.applicationSpecificRequirements["NumberofMailboxProfiles"]);
                }
            }
            
            set
            {
                this.applicationSpecificRequirements["NumberofMailboxProfiles"] = value.ToString();
                this.exchangeViewModel.CheckIfValueChangedInDictionary();
                // Each set resizes the owner's list to the new count, even when the value is
                // unchanged.
                this.ShowBasicOrAdvancedView();
            }
        }

        public int OnlineBackupRetention
        {
            get
            {
                // A missing key reads as 0; the setter stores value.ToString(), which int.Parse
                // reads back.
                if (!this.applicationSpecificRequirements.ContainsKey("OnlineBackupRetention"))
                {
                    return 0;
                }
                else
                {
                    return int.Parse(this.applicationSpecificRequirements["OnlineBackupRetention"]);
                }
            }

            set
            {
                this.applicationSpecificRequirements["OnlineBackupRetention"] = value.ToString();
                this.exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int BackupFailureRetention
        {
            get
            {
                if (!this.applicationSpecificRequirements.ContainsKey("BackupFailureRetention"))
                {
                    return 0;
                }
                else
                {
                    return int.Parse(this.applicationSpecificRequirements["BackupFailureRetention"]);
                }
            }

            set
            {
                this.applicationSpecificRequirements["BackupFailureRetention"] = value.ToString();
                this.exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public bool SnapMirrored
        {
            get
            {
                if (!this.applicationSpecificRequirements.ContainsKey("SnapMirrored"))
                {
                    return false;
                }
                else
                {
                    // The setter stores "True" or "False", which bool.Parse accepts; a missing key
                    // reads as false.
                    return bool.Parse(this.applicationSpecificRequirements["SnapMirrored"]);
                }
            }

            set
            {
                this.applicationSpecificRequirements["SnapMirrored"] = value.ToString();
                this.exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        private void CheckBasicOrAdvancedSelecteAndDisplayView()
        {
            // A missing key means basic; any stored text other than the Basic name, including
            // "Advanced", means advanced.
            this.isBasicMode = this.applicationSpecificRequirements.ContainsKey("ExchangeDetails") ? this.applicationSpecificRequirements["ExchangeDetails"].Equals(ExchangeDetails.Basic.ToString()) : true;
            this.IsAdvanced = this.isBasicMode ? Visibility.Collapsed : Visibility.Visible;
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsAdvanced");
        }

        private void ShowBasicOrAdvancedView()
        {
            // In basic mode with several entries, the list is reduced to the first entry of the
            // temporary collection, not the owner's current first entry; First throws if that
            // collection is empty.
            if (isBasicMode && this.exchangeViewModel.ExchangeApplicationParametersViewModels.Count > 1)
            {
                this.exchangeViewModel.ExchangeApplicationParametersViewModels.Clear();
                this.exchangeViewModel.ExchangeApplicationParametersViewModels.Add(this.tempExchangeAppParametersViewModels.First());
                this.exchangeViewModel.ExchangeApplicationParametersViewModels.First().ShowHideControls(!isBasicMode, this.application, 1);
            }

            // The list is then grown or shrunk to NumberofMailboxProfiles; example: count 2 and 4
            // profiles create entries numbered 3 and 4.
            int count = this.exchangeViewModel.ExchangeApplicationParametersViewModels.Count;
            if (this.NumberofMailboxProfiles > count)
            {
                do
                {
                    // Incrementing before construction gives each new entry the next 1-based
                    // number and lets the loop condition see the updated count.
                    var viewmodel = new ExchangeApplicationParametersViewModel(this.applicationSpecificRequirements, ++count, this.exchangeViewModel);
                    viewmodel.ShowHideControls(!isBasicMode, this.application, count);
                    this.exchangeViewModel.ExchangeApplicationParametersViewModels.Add(viewmodel);
                }
                while (count < this.NumberofMailboxProfiles);
            }
            else if (this.NumberofMailboxProfiles < count)
            {
                do
                {
                    // Removes from the end and re-reads the count; example: 5 entries and 2
                    // profiles remove indexes 4, 3 and 2, and the count > 0 test stops at an empty
                    // list.
                    this.exchangeViewModel.ExchangeApplicationParametersViewModels.RemoveAt(count - 1);
                    count = this.exchangeViewModel.ExchangeApplicationParametersViewModels.Count;
                }
                while (count > this.NumberofMailboxProfiles && count > 0);
            }
            else if (count > 0)
            {
                // The counts are equal here, so only the first entry is refreshed. This branch
                // runs only when the list has at least one entry.
                var vm = this.exchangeViewModel.ExchangeApplicationParametersViewModels[0];
                vm.ShowHideControls(!isBasicMode, this.application, 1);
            }

            // The first time basic mode holds a single entry, it is kept so a later switch to
            // advanced, or the trimming above, has an entry to take.
            if (isBasicMode && this.exchangeViewModel.ExchangeApplicationParametersViewModels.Count == 1 && this.tempExchangeAppParametersViewModels.Count == 0)
            {
                this.tempExchangeAppParametersViewModels.Add(this.exchangeViewModel.ExchangeApplicationParametersViewModels.ElementAt(0));
            }
        }

        private void ChangeExchangeVersion()
        {
            // Works on a copy of the owner's list and passes each index incremented by one as the
            // entry number.
            this.exchangeViewModel.ExchangeApplicationParametersViewModels.ToList().ForEachWithIndex((exchangeApplicationParametersViewModels, index) => { exchangeApplicationParametersViewModels.ShowHideControls(!isBasicMode, this.application, ++index); });
        }

        /// <summary>
        /// ToString of these members is the text stored under "ExchangeDetails"; the Description
        /// attributes are not read in this class.
        /// </summary>
        private enum ExchangeDetails
        {
            [Description("Basic")]
            Basic,
            [Description("Advanced")]
            Advanced
        }
    }
}
