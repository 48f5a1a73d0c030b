/*
 * Exposes one Exchange profile's sizing inputs as bindable properties that read and write string
 * entries of a shared option dictionary, falling back to fixed defaults when an entry is absent.
 * Per-profile entries are keyed by a name plus the profile count given at construction, while
 * database and log sizes use bare keys. Each setter stores the value as a string and then asks the
 * owning exchange view model to check the dictionary for changes. ShowHideControls switches
 * between the basic and advanced panels and rebuilds the heading.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class ExchangeApplicationParametersViewModel
    {
        /// <summary>
        /// Backing store for every parameter; values are kept as strings, so the numeric getters
        /// parse on each read and throw if a stored entry is not an integer.
        /// </summary>
        private OptionDictionary applicationSpecificRequirements;
        /// <summary>
        /// Suffix appended to per-profile keys; for example, 2 turns NumberofMailbox into the key
        /// NumberofMailbox2, keeping each profile's values apart in the one dictionary.
        /// </summary>
        private int profileCount;
        /// <summary>
        /// Notified after every setter writes, so it can react to the edited dictionary.
        /// </summary>
        private ExchangeViewModel exchangeViewModel;

        /// <summary>
        /// View Model Constructor
        /// </summary>
        /// <param name="applicationSpecificRequirements">Option Dictionary</param>
        /// <param name="profileCount">number of profiles</param>
        /// <param name="exchangeViewModel">Exchange View Model</param>
        public ExchangeApplicationParametersViewModel(OptionDictionary applicationSpecificRequirements, int profileCount, 
            ExchangeViewModel exchangeViewModel)
        {
            this.applicationSpecificRequirements = applicationSpecificRequirements;
            // Field initializers run before the constructor body, so outlookModes and
            // mailboxActivities are already filled here; new List copies their entries into the
            // collections the view binds to.
            OutlookModes = new List<string>(outlookModes.ToList());
            MailboxActivities = new List<string>(mailboxActivities.ToList());
            this.profileCount = profileCount;
            this.exchangeViewModel = exchangeViewModel;
        }

        /// <summary>
        /// Holds Outlook Mode Options
        /// Default :Cached
        /// </summary>
        private string[] outlookModes = new string[] { "Cached", "Online" };
        /// <summary>
        /// Its first entry, Cached, is what OutlookMode returns when no mode is stored.
        /// </summary>
        public List<string> OutlookModes { get; private set; }

        /// <summary>
        /// Holds Mail Box Activity Options
        /// Default : Light
        /// </summary>
        private string[] mailboxActivities = new string[] { "Light (5sent/20recieved)", "Average (10 sent/40 received)", 
            "Heavy (20 sent/80 received)", "Very Heavy (30 sent/120 received)", "Extra Heavy (40 sent/160 received)" };
        /// <summary>
        /// Its first entry, the light activity level, is what MailBoxActivityPerDay returns when
        /// nothing is stored.
        /// </summary>
        public List<string> MailboxActivities { get; private set; }

        /// <summary>
        /// Application Parameters Heading
        /// </summary>
        public string ApplicationParameterHeading { get; private set; }

        /// <summary>
        /// Current Number of Mailboxes required for this profile
        /// </summary>
        public int NumberofMailbox
        {
            get
            {
                // A missing entry yields the default 1 without writing it, so the key stays absent
                // until the setter runs.
                if (!applicationSpecificRequirements.ContainsKey("NumberofMailbox" + profileCount))
                    return 1;
                return int.Parse(applicationSpecificRequirements["NumberofMailbox" + profileCount]);
            }
            set
            {
                applicationSpecificRequirements["NumberofMailbox" + profileCount] = value.ToString();  
                // Called only after the dictionary is updated, so the check sees the new value.
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Average Mail Box Size for this profile
        /// </summary>
        public int AverageMailboxSize
        {
            get
            {
                // Same pattern as the mailbox count: default 1 when absent, parsed from the stored
                // string otherwise.
                if (!applicationSpecificRequirements.ContainsKey("AverageMailboxSize" + profileCount))
                    return 1;
                return int.Parse(applicationSpecificRequirements["AverageMailboxSize" + profileCount]);
            }
            set
            {
                applicationSpecificRequirements["AverageMailboxSize" + profileCount] = value.ToString();
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Outlook Mode for this profile
        /// </summary>
        public string OutlookMode
        {
            get
            {
                // With no stored mode, the first list entry is returned, so Cached is the default.
                if (!applicationSpecificRequirements.ContainsKey("OutlookMode" + profileCount))
                    return OutlookModes[0];
                return applicationSpecificRequirements["OutlookMode" + profileCount];
            }
            set
            {
                applicationSpecificRequirements["OutlookMode" + profileCount] = value;
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Size of the Exchange Database
        /// </summary>
        public int SizeofExchangeDB
        {
            get
            {
                // No profile suffix here, so every instance built over this dictionary reads and
                // writes one shared database size, defaulting to 0.
                if (!applicationSpecificRequirements.ContainsKey("SizeofExchangeDB"))
                    return 0;
                return int.Parse(applicationSpecificRequirements["SizeofExchangeDB"]);
            }
            set
            {
                applicationSpecificRequirements["SizeofExchangeDB"] = value.ToString();
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Size of the Transaction Log
        /// </summary>
        public int SizeofExchangeLogs
        {
            get
            {
                // Like the database size, a single entry without a profile suffix, shared across
                // profiles and defaulting to 0.
                if (!applicationSpecificRequirements.ContainsKey("SizeofExchangeLogs"))
                    return 0;
                return int.Parse(applicationSpecificRequirements["SizeofExchangeLogs"]);
            }
            set
            {
                applicationSpecificRequirements["SizeofExchangeLogs"] = value.ToString();
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Average Message Size for this profile
        /// </summary>
        public int AverageMessageSize
        {
            get
            {
                // Unlike the other numeric profile values, the default here is 50 when nothing is
                // stored.
                if (!applicationSpecificRequirements.ContainsKey("AverageMessageSize" + profileCount))
                    return 50;
                return int.Parse(applicationSpecificRequirements["AverageMessageSize" + profileCount]);
            }
            set
            {
                applicationSpecificRequirements["AverageMessageSize" + profileCount] = value.ToString();
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Current Mail Box Activity for this profile
        /// </summary>
        public string MailBoxActivityPerDay
        {
            get
            {
                if (!applicationSpecificRequirements.ContainsKey("MailBoxActivityPerDay" + profileCount))
                    return MailboxActivities[0];
                return applicationSpecificRequirements["MailBoxActivityPerDay" + profileCount];
            }
            set
            {
                // The selected text is stored as given, with no check that it is one of
                // MailboxActivities.
                applicationSpecificRequirements["MailBoxActivityPerDay" + profileCount] = value;
                exchangeViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Advanced controls are shown
        /// </summary>
        public Visibility IsAdvanced { get; private set; }

        /// <summary>
        /// Basic controls are shown
        /// </summary>
        public Visibility IsBasic { get; private set; }

        /// <summary>
        /// shows the advanced or basic control
        /// </summary>
        public void ShowHideControls(bool isAdvanced, string exchangeVersion, int profileNumber)
        {
            // Exactly one of the two visibilities is Visible; Collapsed also removes the other
            // panel from layout.
            IsAdvanced = isAdvanced ? Visibility.Visible : Visibility.Collapsed;
            IsBasic = !isAdvanced ? Visibility.Visible : Visibility.Collapsed;
            // Uses the profileNumber argument, not the stored profileCount; with version "E1" and
            // profile 3, advanced mode gives "Application Parameters (E1 - Profile 3)" and basic
            // mode gives "Application Parameters (E1 - Basic)".
            ApplicationParameterHeading = "Application Parameters (" + exchangeVersion + " - " + (isAdvanced ? 
                "Profile " + profileNumber : "Basic") + ")";
            // Raised by hand because this build does not weave the aspect: a switch between basic
            // and advanced changes the panels already shown.
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsAdvanced");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsBasic");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("ApplicationParameterHeading");
        }
    }
}
