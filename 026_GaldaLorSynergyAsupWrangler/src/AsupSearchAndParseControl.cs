/*
 * A step-by-step wizard hosted in one panel: each Switch method places a child control in
 * MainPanel, sets button visibility, and stores the Back, Next and Cancel actions in delegate
 * fields that the three click handlers run. The user picks a fetch method, then a system, folders
 * or a repository search; that choice fills downloadFromTheseProviders. A BackgroundWorker loads
 * the ASUP sections through those providers, and the review step parses them on the UI thread and
 * raises ResultsAccepted. SearchAsupData skips the wizard screens by setting
 * isInitializeNewSearch, which makes the worker handlers parse and raise their events directly.
 * TypeOfParser decides whether AsupParser or AsupToSMParser runs, and so which of ParsedModel and
 * ParsedScenarioModel gets filled.
 */
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    [Guid("07252096-B7D2-459E-9C64-A048E87575FC")]
    public partial class AsupSearchAndParseControl : UserControl
    {
        #region Public Properties
        private bool searchEnabled;
        /// <summary>
        /// The setter pushes the value down to the choice control and the search control. The
        /// getter only returns the last value set here, not the children's current state.
        /// </summary>
        public bool SearchEnabled
        {
            get { return searchEnabled; }
            set
            {
                searchEnabled = value;
                fetchMethodChoiceControl.SearchEnabled = value;
                searchControl.SearchEnabled = value;
            }
        }

        private PortableModel parsedModel = null;
        /// <summary>
        /// Assignments from outside are discarded. The value is null until a parse runs with
        /// TypeOfParser set to ParseToPortableModel, and the review step resets it to null before
        /// each new parse.
        /// </summary>
        public PortableModel ParsedModel
        {
            set { }
            get { return parsedModel; }
        }

        /// <summary>
        /// The constructor sets ParseToPortableModel. Any other value selects AsupToSMParser and
        /// fills ParsedScenarioModel instead, so set it before a download or search starts.
        /// </summary>
        public ParserType TypeOfParser { get; set; }

        private ScenarioModel parsedScenarioModel = null;
        public ScenarioModel ParsedScenarioModel
        {
            get { return parsedScenarioModel; }
        }
        #endregion
        #region Internal State

        /// <summary>
        /// Set by the search control's selection and choice events. Its Date is the reference point
        /// for picking each system's ASUP, and its serial number goes into the metrics line when
        /// the fetch method is SearchRepository.
        /// </summary>
        private AsupSearchResults.FoundAsupRow selectedAsup;
        /// <summary>
        /// Filled in by ProgressChanged on the SearchAsupData path and carried to subscribers by
        /// ImportSystemAccepted.
        /// </summary>
        private string importSystemHostName = string.Empty;

        /// <summary>
        /// A running search is stopped before the panel is cleared, so the search control does not
        /// keep working behind an empty display.
        /// </summary>
        void CancelSearch()
        {
            if (searchControl.IsBusy)
            {
                searchControl.CancelTheCurrentSearch();
            }

            DisableButtonsAndFireCancelRequestedEvent();
        }

        /// <summary>
        /// All three buttons stay disabled until some Switch method enables them again; the host
        /// learns of the cancel through CancelRequested.
        /// </summary>
        void DisableButtonsAndFireCancelRequestedEvent()
        {
            ChangeDisplayedControl(null);
            this.BackButton.Enabled = false;
            this.NextButton.Enabled = false;
            this.CancelButton.Enabled = false;
            OnCancelRequested();
        }
        /// <summary>
        /// Emptied and refilled on every parse run, then handed to the review control as its list
        /// of parsed ASUPs.
        /// </summary>
        private List<AsupDetails> asupDetails = new List<AsupDetails>();

        #endregion Internal State

        /// <summary>
        /// Each child control is created once and reused, so a control keeps its state when the
        /// user goes Back to it. The first screen is shown from the Load handler, not from here.
        /// </summary>
        public AsupSearchAndParseControl()
        {
            InitializeComponent();
            this.TypeOfParser = ParserType.ParseToPortableModel;

            fetchMethodChoiceControl = new AsupFetchMethodChoiceControl();

            selectFoldersControl = new AsupSelectFoldersControl();
            selectFoldersControl.ProvidersChanged += new EventHandler<EventArgs>(SelectedFoldersChanged);

            selectSystemControl = new AsupSelectSystemControl();
            selectSystemControl.StorageSystemConfigured += new EventHandler<EventArgs>(StorageSystemConfigured);
            selectSystemControl.IsBusyInSystemTesting += new Action<bool>(SetIsBusyInSystemTesting);

            searchControl = new AsupSearchControl();
            searchControl.SelectionAvailable += new EventHandler<SelectionAvailableEventArgs>(SearchControl_SelectionAvailable);
            searchControl.AsupChosen += new EventHandler<AsupChosenEventArgs>(SearchControl_AsupChosen);
            searchControl.ProgressReported += new EventHandler<ProgressReportedEventArgs>(SearchControl_ProgressReported);

            progressControl = new SimpleProgressDisplayControl();

            reviewControl = new AsupParsingResultReviewControl();
            // With this hook left null, a successful wizard download goes straight to the review
            // step.
            whatToDoAfterDownload = null;
        }


        #region Event Handling

        /// <summary>
        /// Besides notifying the host, whether this event has subscribers decides if the Cancel
        /// button is shown at all (see AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<EventArgs> CancelRequested;


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<ResultsAcceptedEventArgs> ResultsAccepted;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemResultsAcceptedEventArgs> SystemResultsAccepted;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<ImportSystemResultsEventArgs> ImportSystemAccepted;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<EventArgs> SystemSearchCancelSucceeded;

        /// <summary>
        /// Wraps the given results in SystemResultsAcceptedEventArgs and raises the event only when
        /// a handler is attached.
        /// </summary>
        public void OnSystemResultsAccepted(AsupSearchResults asupSearchResults)
        {
            if (SystemResultsAccepted != null)
            {
                var args = new SystemResultsAcceptedEventArgs(asupSearchResults);
                SystemResultsAccepted(this, args);
            }
        }

        protected virtual void OnCancelRequested()
        {
            if (this.CancelRequested != null)
            {
                this.CancelRequested(this, new EventArgs());
            }
        }
        /// <summary>
        /// Picks the model that matches TypeOfParser. The metadata is a lazy Select over the
        /// current provider collection, so subscribers read each provider's AsupMetaData when they
        /// enumerate it.
        /// </summary>
        protected virtual void OnResultsAccepted()
        {
            if (this.ResultsAccepted != null)
            {
                ResultsAcceptedEventArgs e = null;
                if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                    e = new ResultsAcceptedEventArgs(parsedModel, downloadFromTheseProviders.Select(p => p.AsupMetaData));
                else
                    e = new ResultsAcceptedEventArgs(parsedScenarioModel, downloadFromTheseProviders.Select(p => p.AsupMetaData));

                this.ResultsAccepted(this, e);
            }
        }

        /// <summary>
        /// Sends the host name recorded during the SearchAsupData download.
        /// </summary>
        protected virtual void OnImportSystemAccepted()
        {
            if (this.ImportSystemAccepted != null)
            {
                var args = new ImportSystemResultsEventArgs(importSystemHostName);
                ImportSystemAccepted(this, args);
            }
        }

        public virtual void OnSystemSearchCancelSucceeded(EventArgs e)
        {
            if (this.SystemSearchCancelSucceeded != null)
                this.SystemSearchCancelSucceeded(this, e);
        }

        /// <summary>
        /// Resets cancelButtonClicked on every step change. Without a CancelRequested subscriber
        /// the button is hidden and has no action, because each action wired through here ends by
        /// raising that event.
        /// </summary>
        private void AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(bool visible, bool enabled, Action whenClicked)
        {
            cancelButtonClicked = false;
            if (CancelRequested != null)
            {
                CancelButton.Visible = visible;
                CancelButton.Enabled = enabled;
                whenCancelButtonClicked = whenClicked;
            }
            else
            {
                CancelButton.Visible = false;
                CancelButton.Enabled = false;
                whenCancelButtonClicked = null;
            }
        }
        #endregion Event Handling

        #region Flow of Control: Choice
        
        /// <summary>
        /// The first wizard step. Back is hidden because there is nothing before it, and Next
        /// dispatches on the fetch method the user picked.
        /// </summary>
        void SwitchToChoiceControl()
        {
            ChangeDisplayedControl(fetchMethodChoiceControl);

            EmptyStatusLine();

            this.BackButton.Enabled = false;
            this.BackButton.Visible = false;
            this.whenBackButtonClicked = null;

            this.NextButton.Visible = true;
            this.NextButton.Enabled = true;
            this.whenNextButtonClicked = SwitchToChosenControl;

            AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(true, true, this.CancelSearch);
        }

        /// <summary>
        /// For NothingChosen, and for any enum value not listed, the display stays as it is, so
        /// Next appears to do nothing.
        /// </summary>
        void SwitchToChosenControl()
        {
            switch (fetchMethodChoiceControl.ChosenFetchMethod)
            {
                case FetchMethod.NothingChosen:
                    {
                        break;
                    }
                case FetchMethod.GenerateFromSystem:
                    {
                        this.SwitchToSelectSystemControl();
                        break;
                    }
                case FetchMethod.LoadFromFile:
                    {
                        this.SwitchToSelectFoldersControl();
                        break;
                    }
                case FetchMethod.SearchRepository:
                    {
                        this.SwitchToSearchControl();
                        break;
                    }
            }
        }

        #endregion Flow of Control: Choice

        /// <summary>
        /// Passes this control along with the query so the search control can call back into it.
        /// </summary>
        public void SearchData(string queryText, string querytype)
        {
            this.searchControl.StartSearch(queryText, querytype, this);

        }

        public void CancelSearchData()
        {
            this.searchControl.CancelSearch();
        }

        /// <summary>
        /// Builds one repository provider per row, plus one for each row's PartnerAsup; two rows,
        /// one of them with a partner, give three providers. Setting isInitializeNewSearch makes
        /// the worker handlers skip the wizard screens and parse as soon as the download completes.
        /// </summary>
        public void SearchAsupData(ObservableCollection<AsupSearchResults.FoundAsupRow> asupRows)
        {
            this.asupRows = asupRows;
            var workingAsupDetails = new List<ProvidesAsupSectionContent>();
            foreach (var asup in asupRows)
            {
                workingAsupDetails.Add(BuildProviderForFoundAsupRow(asup));
                if (asup.PartnerAsup != null)
                {
                    workingAsupDetails.Add(BuildProviderForFoundAsupRow(asup.PartnerAsup));
                }
            }
            downloadFromTheseProviders = workingAsupDetails;
            isInitializeNewSearch = true;
            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker is
            // still busy, so a new search must wait for the previous one to finish.
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation. DoWork checks the flag before and after loading, the loader
        /// polls it, and on the SearchAsupData path the completion handler raises CancelRequested.
        /// </summary>
        public void CancelSearchAsupData()
        {
            this.backgroundWorker.CancelAsync();
        }

        #region Flow of Control: Downloading from files, and searching

        #region Downloading from Files

        /// <summary>
        /// Next is enabled only once the folder selection reports OK; SelectedFoldersChanged keeps
        /// that in step afterwards.
        /// </summary>
        void SwitchToSelectFoldersControl()
        {
            ChangeDisplayedControl(selectFoldersControl);

            EmptyStatusLine();

            this.BackButton.Visible = true;
            this.BackButton.Enabled = true;
            this.whenBackButtonClicked = SwitchToChoiceControl;
            this.NextButton.Visible = true;
            this.NextButton.Enabled = this.selectFoldersControl.OK;
            this.whenNextButtonClicked = SwitchFromSelectFoldersControlToDownloadProgressControl;

            AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(true, true, this.CancelSearch);
        }

        void SelectedFoldersChanged(object sender, EventArgs e)
        {
            NextButton.Enabled = selectFoldersControl.OK;
        }

        /// <summary>
        /// Records the folder providers and the way back before the download starts. While
        /// downloading, Back stays disabled until the download is cancelled or fails.
        /// </summary>
        void SwitchFromSelectFoldersControlToDownloadProgressControl()
        {
            this.downloadFromTheseProviders = selectFoldersControl.Providers;
            this.whenBackButtonClicked = () => { this.SwitchToSelectFoldersControl(); };
            this.howToGoBackFromReviewControl = this.SwitchToSelectFoldersControl;
            this.SwitchToDownloadProgressControl();
        }

        void SwitchToSelectSystemControl()
        {
            ChangeDisplayedControl(selectSystemControl);

            EmptyStatusLine();

            this.BackButton.Visible = true;
            this.BackButton.Enabled = true;
            this.whenBackButtonClicked = SwitchToChoiceControl;
            this.NextButton.Visible = true;
            this.NextButton.Enabled = selectSystemControl.ConfiguredSuccessfully;
            this.whenNextButtonClicked = SwitchFromSystemSelectionControlToDownloadControl;

            AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(true, true, this.CancelSearch);
        }

        void StorageSystemConfigured(object sender, EventArgs e)
        {
            NextButton.Enabled = selectSystemControl.ConfiguredSuccessfully;
        }

        /// <summary>
        /// The flag is read in reverse: false means a connectivity test is running, which shows the
        /// message and disables Back and Cancel; true clears the message and enables both again.
        /// </summary>
        void SetIsBusyInSystemTesting(bool enable)
        {
            if (!enable)
            {
                statusLabel.Text = String.Format("Testing system connectivity.");
            }
            else
            {
                statusLabel.Text = String.Empty;
            }
            BackButton.Enabled = enable;
            CancelButton.Enabled = enable;
        }

        /// <summary>
        /// This query is lazy, so each enumeration would create new provider objects. DoWork turns
        /// it into a list so the download and the later parse use the same instances.
        /// </summary>
        void SwitchFromSystemSelectionControlToDownloadControl()
        {
            downloadFromTheseProviders = from storageSystem in selectSystemControl.StorageSystems
                                         select (ProvidesAsupSectionContent)new ProvidesAsupSectionContentFromStorageSystem(storageSystem);
            
            this.whenBackButtonClicked = () => { this.SwitchToSelectSystemControl(); };
            this.howToGoBackFromReviewControl = () => { this.SwitchToSelectSystemControl(); };
            this.SwitchToDownloadProgressControl();
        }

        #endregion Downloading from Files

        #region Searching: 2 of 2, Success

        /// <summary>
        /// Next reflects whether the search control already holds a result, so coming Back to this
        /// screen keeps an earlier search usable.
        /// </summary>
        void SwitchToSearchControl()
        {
            ChangeDisplayedControl(searchControl);
            searchControl.SearchEnabled = true;

            EmptyStatusLine();

            this.BackButton.Visible = true;
            this.BackButton.Enabled = true;            

            this.whenBackButtonClicked = SwitchToChoiceControl;
            AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(true, true, this.CancelSearch);
            this.NextButton.Visible = true;
            this.NextButton.Enabled = this.searchControl.SearchResultAvailable;
            this.whenNextButtonClicked = SwitchFromSearchControlToDownloadProgressControl;
        }

        /// <summary>
        /// Makes one provider per found system, each for the ASUP of that system closest in date to
        /// the one the user selected.
        /// </summary>
        void SwitchFromSearchControlToDownloadProgressControl()
        {
            var selectedAsups = new List<ProvidesAsupSectionContent>() {};
            var searchResults  = searchControl.GetAsupSearchResults();
            foreach(var system in searchResults.FoundSystem)
            {
                var systemAsup = GetSystemAsupBasedOnUserSelection(system);
                selectedAsups.Add(BuildProviderForFoundAsupRow(systemAsup));

            }
            this.whenBackButtonClicked = () => { this.SwitchToSearchControl(); };
            this.downloadFromTheseProviders = selectedAsups;
            this.howToGoBackFromReviewControl = () => { this.SwitchToSearchControl(); };
            this.SwitchToDownloadProgressControl();
        }

        /// <summary>
        /// Takes the latest ASUP dated on or before the selected one; if there is none, it takes
        /// the earliest dated after it. For rows dated 1, 5 and 9 and a selected date of 6 the
        /// result is 5; for a selected date of 0 it is 1. First throws InvalidOperationException if
        /// the system has no rows, and selectedAsup must already be set.
        /// </summary>
        AsupSearchResults.FoundAsupRow GetSystemAsupBasedOnUserSelection(AsupSearchResults.FoundSystemRow system)
        {
            var selectedDate = selectedAsup.Date;
            var foundSystemAsup = system.GetFoundAsupRows().Where(asup => asup.Date <= selectedDate).OrderByDescending(row => row.Date).FirstOrDefault();
            if(foundSystemAsup == null)
            {
                foundSystemAsup = system.GetFoundAsupRows().Where(asup => asup.Date >= selectedDate).OrderBy(row => row.Date).First();
            }
            return foundSystemAsup;
        }


        /// <summary>
        /// The fetch URL is the REST base URL, then "fetch", then the row's AsupIdentifier, joined
        /// with slashes. The row's subject and date are passed along as the provider's metadata.
        /// </summary>
        static ProvidesAsupSectionContentFromRepository BuildProviderForFoundAsupRow(AsupSearchResults.FoundAsupRow asup)
        {
            var rawApi = new MakesRawRequestsToTheAsupRestApi();
            var provider = new ProvidesAsupSectionContentFromRepository(restClientUrlFormat: string.Format("{0}/{1}/{2}", rawApi.AsupRestApiBaseUrl, "fetch", asup.AsupIdentifier),
                subject: asup.Subject, asupGenerationDate: asup.Date);
            return provider;
        }

        /// <summary>
        /// The search control reports whether a usable selection exists; Next follows that and the
        /// selection is kept for the date lookup.
        /// </summary>
        void SearchControl_SelectionAvailable(object sender, SelectionAvailableEventArgs args)
        {
            this.NextButton.Enabled = args.Available;
            this.selectedAsup = args.SelectedAsup;
        }

        /// <summary>
        /// A direct choice in the search control behaves like pressing Next, which on the search
        /// screen starts the download.
        /// </summary>
        void SearchControl_AsupChosen(object sender, AsupChosenEventArgs e)
        {
            this.selectedAsup = e.ChosenAsup;
            whenNextButtonClicked();
        }

        void SearchControl_ProgressReported(object sender, ProgressReportedEventArgs e)
        {
            this.UpdateStatusBarFromSearchProgressReport(e);
        }
        #endregion Searching: 2 of 2, Success

        #endregion Flow of Control: Downloading from files, and searching

        #region Flow of Control: Downloading and Parsing

        /// <summary>
        /// Back is shown but disabled and Next disabled while loading. The Cancel action is
        /// assigned after RunWorkerAsync; that is fine because the worker's completion event runs
        /// on the UI thread only after this method returns.
        /// </summary>
        void SwitchToDownloadProgressControl()
        {
            ChangeDisplayedControl(progressControl);

            EmptyStatusLine();
            progressControl.ClearDisplay();
            progressControl.AddLine("Starting download...");

            this.BackButton.Visible = true;
            this.BackButton.Enabled = false;
            this.NextButton.Visible = true;
            this.NextButton.Enabled = false;
            this.whenNextButtonClicked = SwitchToReviewControl;
            this.backgroundWorker.RunWorkerAsync();

            this.CancelButton.Visible = true;
            this.CancelButton.Enabled = true;
            // The flag, not e.Cancelled, is what the completion handler checks to report a user
            // cancel on the wizard path.
            this.whenCancelButtonClicked = () => {cancelButtonClicked = true; this.CancelButton.Enabled = false; this.backgroundWorker.CancelAsync(); statusLabel.Text = "Cancelling ..."; };
        }

        // Background Worker to give download responsiveness

        System.ComponentModel.DoWorkEventArgs backgroundParameter;

        /// <summary>
        /// Runs on a worker thread. The event args are kept in a field so CancelBackgroundWorker
        /// can mark the run as cancelled from either thread.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            backgroundParameter = e;
            // We need to remove any laziness from the enumerable we hand to Load
            // method, that will be enumerated multiple times, because
            // search results will not be preserved in the providers.
            // Consequently, attempting to search again (or use cancel search
            // to go back to it)
            // will cause a crash at the creation of the
            // ProvidesAsupSectionContentFromRepository objects.
            MakeProviderSequenceConcreteSoItIsNotReCreatedWhenEnumerated();

            // Setting Cancel does not stop this method; the download is stopped by the loader's
            // own polling of CancellationPending.
            CancelBackgroundWorker();
            var loader = new LoadsAsupSectionsViaProvidersAndReportsProgress();
            foreach (var provider in downloadFromTheseProviders)
            {
                loader.AddConfiguredProvider(provider);
            }

            // when the user has indicated that we are to cancel
            // the background worker should inform us that we are to do that
            // and this is the function in this class it should call to do that

            loader.TellsMeWhetherToCancel = () => { return backgroundWorker.CancellationPending; };
            // Loader progress arrives on this worker thread and is forwarded through
            // ReportProgress, so ProgressChanged runs on the UI thread where the controls may be
            // touched.
            loader.ProgressReported += DownloaderProgressReported;
            // Only the sections that parsing needs are requested, and event log detail is skipped.
            var filter = new AsupSectionFilterOptions() { SkipOptions = SectionSkipOptions.SkipEventLogDetail, SpecifiedSections = KnowsWhichAsupSectionsWeNeedForParsing.DefaultRequiredSections };

            var rawResult = loader.Load(filter);
            
            // yes, I know it looks wacko to check twice in a row, but if
            // cancellation has happened, it is at least the case that we will notice it
            // in the previous routine, and so we will avoid wasting time on
            // ConvertLoaderResults
            CancelBackgroundWorker();

            // The parse steps later read sections from each provider's cache, not from this
            // converted result.
            e.Result = ConvertLoaderResults(rawResult);
        }

        /// <summary>
        /// Called from DoWork and from ProgressChanged; it works only while backgroundParameter
        /// holds the current run's args.
        /// </summary>
        void CancelBackgroundWorker()
        {
            if (backgroundWorker.CancellationPending)
            {
                this.backgroundParameter.Cancel = true;
            }
        }

        /// <summary>
        /// On the wizard path, each loaded section name is added to the progress display. On the
        /// SearchAsupData path, every row whose AsupIdentifier equals the provider's
        /// ShortIdentifier updates the host name and raises ImportSystemAccepted, so that event can
        /// fire once per loaded section.
        /// </summary>
        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CancelBackgroundWorker();
            var progress = e.UserState as LoadsAsupSectionsViaProvidersAndReportsProgress.ProgressEventArgs;
            UpdateStatusBarFromDownloadProgressReport(progress);
            if (!isInitializeNewSearch)
            {
                progressControl.AddLine(progress.RecentlyLoadedSection.Section);
            }
            else 
            {
                var asups = asupRows.ToList();
                asups.ForEach(arow=> {
                    if (arow.AsupIdentifier == progress.RecentlyLoadedSection.Provider.AsupMetaData.ShortIdentifier)
                    {
                        importSystemHostName = arow.FoundSystemRow.HostName;
                        this.OnImportSystemAccepted();
                    }
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread. The wizard path separates a user cancel, an error and success;
        /// after a cancel or error only Back stays usable. The SearchAsupData path clears its flag
        /// first so later wizard downloads take the wizard branch, raises CancelRequested on cancel
        /// or error, and otherwise parses and raises ResultsAccepted with no review step.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!isInitializeNewSearch)
            {
                if (cancelButtonClicked)
                {
                    statusLabel.Text = "Download process cancelled";
                    AllowBackOnlyInCaseOfDownloadCancelledOrException();  
                }
                else if (e.Error != null)
                {
                    progressControl.AddLine(e.Error.Message);
                    statusLabel.Text = e.Error.Message;
                    AllowBackOnlyInCaseOfDownloadCancelledOrException();
                }
                else
                {
                    // this hook only fires once, and its purpose
                    // is to allow something else to run after the download
                    // has completed
                    if (this.whatToDoAfterDownload != null)
                    {
                        this.whatToDoAfterDownload();
                    }

                    SwitchToReviewControl();
                }

            }
            else
            {
                isInitializeNewSearch = false;
                if (e.Cancelled)
                {
                    OnCancelRequested();
                }
                else if (e.Error != null)
                {
                    statusLabel.Text = e.Error.Message;
                    OnCancelRequested();
                }
                else
                {
                    BaseAsupParser parser;
                    if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                    {
                        parser = new AsupParser();
                    }
                    else
                    {
                        parser = new AsupToSMParser();
                    }
                    // Fills asupDetails and the review control the same way the wizard does, then
                    // copies the model matching TypeOfParser into the field that OnResultsAccepted
                    // reads.
                    this.RunParserAndUpdateInterface(parser);

                    if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                        this.parsedModel = (parser as AsupParser).Model;
                    else
                        this.parsedScenarioModel = (parser as AsupToSMParser).ScenarioModel;
                    OnResultsAccepted();
                }
            }
        }


        /// <summary>
        /// Groups the flat section list by provider. Entries for providers A, A and B give two
        /// AsupContents, with A holding two sections; a repeated section for the same provider
        /// overwrites the earlier content.
        /// </summary>
        public static IEnumerable<AsupContents> ConvertLoaderResults(IEnumerable<LoadsAsupSectionsViaProvidersAndReportsProgress.FetchedAsupSectionDetail> fetchedAsupSectionDetails)
        {
            // The AsupDownloader returns info in a format that is not very readable, so, we will
            // convert its results to a more readable format for further mucking about with.
            var results = new Dictionary<ProvidesAsupSectionContent, AsupContents>();
            // An exception while enumerating ends the loop, and the groups built so far are still
            // returned.
            try
            {
                foreach (var fetched in fetchedAsupSectionDetails)
                {
                    if (!results.ContainsKey(fetched.Provider))
                    {
                        results[fetched.Provider] = new AsupContents(fetched.Provider.AsupMetaData.Identifier);
                    }

                    var forThisProvider = results[fetched.Provider];
                    forThisProvider.SectionContents[fetched.Section] = fetched.Content;
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
            return results.Values.AsEnumerable();
        }

        private void DownloaderProgressReported(object sender, LoadsAsupSectionsViaProvidersAndReportsProgress.ProgressEventArgs e)
        {
            // The percentage is left at 0 because the status bar takes its range and position from
            // the section counts inside the args.
            backgroundWorker.ReportProgress(percentProgress: 0, userState: e);
        }

        /// <summary>
        /// Minimum and Maximum are set before Value so the new value is checked against the new
        /// range. The catch covers a missing progress object or a missing RecentlyLoadedSection.
        /// </summary>
        void UpdateStatusBarFromDownloadProgressReport(LoadsAsupSectionsViaProvidersAndReportsProgress.ProgressEventArgs progress)
        {
            try
            {
                progressBar.Minimum = 0;
                progressBar.Maximum = progress.ExpectedNumberOfSections;
                progressBar.Value = progress.NumberOfSectionsLoaded;
                statusLabel.Text = progress.RecentlyLoadedSection.Section;
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Same order as the download version: the range first, then the value, then the message.
        /// </summary>
        private void UpdateStatusBarFromSearchProgressReport(ProgressReportedEventArgs progress)
        {
            try
            {
                progressBar.Minimum = progress.Minimum;
                progressBar.Maximum = progress.Maximum;
                progressBar.Value = progress.Value;
                statusLabel.Text = progress.Message;
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Back goes to the step that started the download, because that step assigned
        /// whenBackButtonClicked before switching here.
        /// </summary>
        private void AllowBackOnlyInCaseOfDownloadCancelledOrException()
        {
            this.NextButton.Enabled = false;
            this.BackButton.Enabled = true;
            this.CancelButton.Enabled = false;

        }

        #endregion Flow of Control: Downloading and Parsing

        /// <summary>
        /// Parsing runs synchronously on the UI thread. Next stays disabled unless
        /// RunParserAndUpdateInterface completes without an exception and finds at least one ASUP
        /// with a host name; Cancel here raises CancelRequested without touching the search.
        /// </summary>
        void SwitchToReviewControl()
        {
            ChangeDisplayedControl(reviewControl);

            EmptyStatusLine();

            reviewControl.Clear();
            this.BackButton.Visible = true;
            this.BackButton.Enabled = true;
            this.NextButton.Visible = true;
            this.NextButton.Enabled = false;
            this.whenNextButtonClicked = AcceptReview;
            AdjustCancelButtonOnlyIfCancelRequestedEventIsHookedUp(true, true, this.DisableButtonsAndFireCancelRequestedEvent);
            parsedModel = null;
            BaseAsupParser worker = null;
            if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
            {
                worker = new AsupParser();
            }
            else
            {
                worker = new AsupToSMParser();
            }
            RunParserAndUpdateInterface(worker);
            reviewControl.Messages = worker.Messenger.Messages;
            if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                parsedModel = (worker as AsupParser).Model;
            else
                parsedScenarioModel = (worker as AsupToSMParser).ScenarioModel;

        }

        /// <summary>
        /// An ASUP is listed only if its parse gives a non-empty host name. The short details added
        /// before parsing have an empty host name and are filtered out, so E-Series or failed ASUPs
        /// do not appear. When none qualify, the early return leaves Next disabled but the finally
        /// block still logs metrics.
        /// </summary>
        void RunParserAndUpdateInterface(BaseAsupParser parser)
        {

            try
            {
                asupDetails.Clear();
                foreach (var thisProvider in this.downloadFromTheseProviders)
                {
                    ParseAndSetVisibleDetails(parser, thisProvider, details => {
                        if(!string.IsNullOrEmpty(details.HostName))
                        {
                            asupDetails.Add(details);
                        }
                    });
                }
                if (asupDetails.Count() == 0)
                {
                    return;
                }
                this.reviewControl.AsupDetails = asupDetails.AsEnumerable();
                if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                    new GaldaLor.Synergy.Asup.Parsing.SanityChecks.SanityChecksAsupParsingResults(parser as AsupParser).Check();
                else
                    new RectifyScenarioModelConfiguration(parser as AsupToSMParser);
                this.NextButton.Enabled = true;
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Info, "Sanity check: Passed.");
                this.statusLabel.Text = "Parsing complete.";
            }
            catch (ParsingFailureException pfe)
            {
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Error, "Parsing failed: {0}", pfe.ShortMessage ?? pfe.Message);
                this.statusLabel.Text = "Parsing failed.";
            }
            catch (ParsingRefusalException pre)
            {
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Refusal, "Parsing refused: {0}", pre.ShortMessage ?? pre.Message);
                this.statusLabel.Text = "Parsing was refused.";
            }
            catch (Exception e)
            {
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Crash, "Parser crashed: {0}", e.Message);
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Crash, "Stack trace: {0}", e.StackTrace);
                this.statusLabel.Text = "Parsing crashed.";
            }
            finally
            {
                // The metrics text is the fetch method name, an identifier in parentheses, then
                // every parser message followed by ";". For a repository search with two messages
                // this gives SearchRepository(serial) :first;second;.
                var fetchType = GetNameofFetchMethod(fetchMethodChoiceControl.ChosenFetchMethod);
                if (fetchMethodChoiceControl.ChosenFetchMethod == FetchMethod.SearchRepository)
                {
                    fetchType += "("+selectedAsup.FoundSystemRow.SerialNumber+ ") :";
                }
                else
                {
                    fetchType += "(" + parser.CurrentAsup.AsupIdentifier + ") :";
                }
                foreach (var message in parser.Messenger.Messages)
                {
                    fetchType += message.Message + ";";
                }
                SynergyMetricsLog.Instance.Log("YOUR_METRICS_APP_ID", 401, 0, fetchType);
            }
        }

        /// <summary>
        /// The E-Series test lowercases the ASUP comment, so any casing matches; such ASUPs get an
        /// info message and no details. Update forces a repaint, since the UI thread is blocked
        /// while parsing.
        /// </summary>
        void ParseAndSetVisibleDetails(BaseAsupParser parser, ProvidesAsupSectionContent provider, Action<AsupDetails>  setAsupDetails)
        {
            if (provider.AsupMetaData.Comment.ToLower().Contains("e-series"))
            {
                parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Info, "Parsing of E-Series system is not supported for now. Will add this feature in future.");
                return;
            }
            setAsupDetails(MakeShortAsupDetails(provider.AsupMetaData));
            statusLabel.Text = string.Format("Parsing {0}...", provider.AsupMetaData.ShortIdentifier);
            this.Update();
            parser.Parse(MakeAsupContentsFromProviderCache(provider));
            setAsupDetails(MakeLongAsupDetails(parser, provider.AsupMetaData));
            parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Info, "Parsing complete.");
            statusLabel.Text = provider.AsupMetaData.ShortIdentifier + ": Parsing complete.";
        }

        /// <summary>
        /// Only sections the provider already holds in its cache are copied, keyed by the same
        /// section names and labelled with the provider's Identifier.
        /// </summary>
        public static AsupContents MakeAsupContentsFromProviderCache(ProvidesAsupSectionContent provider)
        {
            var result = new AsupContents(provider.AsupMetaData.Identifier);
            foreach (var keySection in provider.CachedKeys)
            {
                result.SectionContents[keySection] = provider[keySection];
            }
            return result;
        }

        /// <summary>
        /// The host name and serial come from the parser's SendingController, which reflects the
        /// ASUP it parsed most recently.
        /// </summary>
        AsupDetails MakeLongAsupDetails(BaseAsupParser parser, AsupMetaData metadata)
        {
            var result = new AsupDetails()
            {
                AsupID = metadata.ShortIdentifier,
                Subject = metadata.Comment,
                Date = metadata.GenerationDate,      
            };
            if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
            {
                result.HostName = (parser as AsupParser).SendingController.Name;
                result.HostSerial = (parser as AsupParser).SendingController.ImportedSerialNumber;
            }
            else
            {
                result.HostName = (parser as AsupToSMParser).SendingController.Name;
                result.HostSerial = (parser as AsupToSMParser).SendingController.ImportedSerialNumber;
            }
            return result;
        }

        /// <summary>
        /// HostName is left empty so the filter in RunParserAndUpdateInterface drops this
        /// placeholder.
        /// </summary>
        AsupDetails MakeShortAsupDetails(AsupMetaData metadata)
        {
            var result = new AsupDetails()
            {
                AsupID = metadata.ShortIdentifier,
                Subject = metadata.Comment,
                Date = metadata.GenerationDate,
                HostName = string.Empty,
                HostSerial = string.Empty
            };
            return result;
        }

        /// <summary>
        /// Warns when the product database has no platform mapping, then disables and hides the
        /// buttons before raising ResultsAccepted, so the results can be accepted only once from
        /// this screen.
        /// </summary>
        private void AcceptReview()
        {
            if(!IsMappingFoundForSystemInDM())
            {
                string unknownPlatformMessage = "Product database lacks details for platform {0} running {1}; some Synergy features might not work.";
                if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
                {
                    unknownPlatformMessage = string.Format(unknownPlatformMessage, this.parsedModel.StorageSystem.First().ImportedModel, this.parsedModel.StorageSystem.First().ImportedOperatingSystemVersion);
                }
                else
                {
                    
                    // IsMappingFoundForSystemInDM returned false here, so at least one system has
                    // no bound platform and First finds one.
                    var unmappedSystem = this.parsedScenarioModel.StorageSystems.First(s => s.BoundPlatformIfKnown == null);
                    unknownPlatformMessage = string.Format(unknownPlatformMessage, unmappedSystem.ImportedModel, unmappedSystem.ImportedOperatingSystemVersion);
                }
               
                MessageBox.Show(unknownPlatformMessage, "Unknown Platform",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            this.NextButton.Enabled = false;
            this.CancelButton.Enabled = false;
            this.BackButton.Enabled = false;
            this.NextButton.Visible = false;
            this.BackButton.Visible = false;
            OnResultsAccepted();
        }

        /// <summary>
        /// The portable branch checks only the first storage system, and when a mapping exists it
        /// overwrites that system's ImportedOperatingSystemVersion with the mapped version. The
        /// scenario branch returns false if any system lacks BoundPlatformIfKnown, and true for an
        /// empty list.
        /// </summary>
        private bool IsMappingFoundForSystemInDM()
        {
            if (this.TypeOfParser.Equals(ParserType.ParseToPortableModel))
            {
                var mappedPlatform = (this.ParsedModel.StorageSystem.First()).GetRespectiveBoundPlatformOSRow();
                if (mappedPlatform == null)
                {
                    return false;
                }
                else
                {
                    parsedModel.StorageSystem.First().ImportedOperatingSystemVersion = mappedPlatform.Version;
                }
            }
            else
            {
                bool mappingFound = true;
                foreach (var system in this.ParsedScenarioModel.StorageSystems)
                {
                    if(system.BoundPlatformIfKnown == null)
                    {
                        mappingFound = false;
                        break;
                    }
                    
                }
                return mappingFound;
            }

            return true;
        }

        #region Flow of Control: Utility functions

        // Clears out the existing control from the display panel inside the outer tableLayoutPanel,
        // and replaces it with the given new control
        void ChangeDisplayedControl(Control newControl)
        {
            this.SuspendLayout();
            MainPanel.SuspendLayout();
            // Controls.Clear removes the old child without disposing it, which lets the same
            // instance be shown again when the user goes Back.
            MainPanel.Controls.Clear();
            if (newControl != null)
            {
                MainPanel.Controls.Add(newControl);
                newControl.Dock = DockStyle.Fill;
                newControl.PerformLayout();
            }
            MainPanel.ResumeLayout();
            this.ResumeLayout();
        }

        #endregion Flow of Control: Utility functions

        #region Event Handlers for Various Buttons

        /// <summary>
        /// Each button runs whatever action the current step stored, and does nothing when that
        /// action is null.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if(this.whenCancelButtonClicked!=null)
            {
                this.whenCancelButtonClicked();
            }
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            if(this.whenBackButtonClicked != null)
            {
                this.whenBackButtonClicked();
            }
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if(this.whenNextButtonClicked != null)
            {
                this.whenNextButtonClicked();
            }
        }
        
        private void MakeProviderSequenceConcreteSoItIsNotReCreatedWhenEnumerated()
        {
            // ToList on an already built list makes a new list of the same provider instances, so
            // repeated runs keep the same objects.
            this.downloadFromTheseProviders = downloadFromTheseProviders.ToList();
        }


        /// <summary>
        /// Value is zeroed before Maximum changes, so it always lies inside the new 0 to 10 range.
        /// </summary>
        void EmptyStatusLine()
        {
            statusLabel.Text = string.Empty;
            progressBar.Minimum = 0;
            progressBar.Value = 0;
            progressBar.Maximum = 10;
        }


        

        #endregion Event Handlers for Various Buttons

        #region Control Instances

        AsupFetchMethodChoiceControl fetchMethodChoiceControl;
        AsupSelectFoldersControl selectFoldersControl;
        AsupSelectSystemControl selectSystemControl;
        AsupSearchControl searchControl;
        /// <summary>
        /// Set by the step that starts a download, or by SearchAsupData, and read by DoWork, the
        /// parse steps and OnResultsAccepted.
        /// </summary>
        IEnumerable<ProvidesAsupSectionContent> downloadFromTheseProviders = null;
        Action whatToDoAfterDownload = null;
        Action howToGoBackFromReviewControl = null;
        SimpleProgressDisplayControl progressControl = null;
        AsupParsingResultReviewControl reviewControl = null;
        /// <summary>
        /// These three actions are replaced by each Switch method, which is how one set of buttons
        /// drives every step.
        /// </summary>
        Action whenCancelButtonClicked = null;
        Action whenNextButtonClicked = null;
        Action whenBackButtonClicked = null;
        /// <summary>
        /// Set only by the download step's Cancel action and cleared whenever the Cancel button is
        /// reconfigured.
        /// </summary>
        bool cancelButtonClicked;
        /// <summary>
        /// True from SearchAsupData until its download completes; it sends the worker handlers down
        /// the path with no wizard screens.
        /// </summary>
        private bool isInitializeNewSearch;
        private ObservableCollection<AsupSearchResults.FoundAsupRow> asupRows;

        /// <summary>
        /// Each load shows the first step and resets the button actions.
        /// </summary>
        private void AsupSearchAndParseControl_Load(object sender, EventArgs e)
        {
            SwitchToChoiceControl();
        }

        /// <summary>
        /// Gives the enum member's name for the metrics line; an undefined value yields null, which
        /// adds nothing when concatenated.
        /// </summary>
        private string GetNameofFetchMethod(FetchMethod method)
        {
            return System.Enum.GetName(typeof(FetchMethod), method);
        }


        #endregion Control Instances

        #region Resultset Passthrough

        /// <summary>
        /// Each constructor fills only one of Model and ScenarioModel, so subscribers find the
        /// other one null and should read the one that matches TypeOfParser.
        /// </summary>
        public class ResultsAcceptedEventArgs : EventArgs
        {
            public ResultsAcceptedEventArgs(PortableModel model, IEnumerable<AsupMetaData> asupMetaData)
            {
                this.Model = model;
                this.AsupMetaData = asupMetaData;
            }

            public ResultsAcceptedEventArgs(ScenarioModel scenarioModel, IEnumerable<AsupMetaData> asupMetaData)
            {
                this.ScenarioModel = scenarioModel;
                this.AsupMetaData = asupMetaData;
            }

            public PortableModel Model { get; private set; }           
            public ScenarioModel ScenarioModel { get; private set; }
            public IEnumerable<AsupMetaData> AsupMetaData { get; private set; }
        }

        public class SystemResultsAcceptedEventArgs : EventArgs
        {
            public SystemResultsAcceptedEventArgs(AsupSearchResults result)
            {
                this.Result = result;
            }
            public AsupSearchResults Result { get; private set; }
        }

        /// <summary>
        /// Result holds the host name of the imported system.
        /// </summary>
        public class ImportSystemResultsEventArgs : EventArgs
        {
            public ImportSystemResultsEventArgs(String result)
            {
                this.Result = result;
            }
            public String Result { get; private set; }
        }
        #endregion Resultset Passthrough
    }
}
