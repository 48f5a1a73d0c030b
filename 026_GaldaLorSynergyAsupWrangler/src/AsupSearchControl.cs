/*
 * A Windows Forms control that searches for systems and their ASUPs on a BackgroundWorker and
 * shows the results in two linked grids. The typed or picked search text goes to RunWorkerAsync,
 * and DoWork passes it to CoordinatesOverallAsupSearchProcess.SearchForSystemAndAsups. Progress
 * and partial results are relayed through the worker to the UI thread and merged into one shared
 * AsupSearchResults dataset, to which all three binding sources are bound. The search button's
 * text holds the run state: Search, Cancel or Cancelling. Choosing a system row filters the ASUP
 * grid by SYS_ID, and a double-click or the context menu raises AsupChosen with the current ASUP
 * row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GaldaLor.Synergy.Asup.Wrangler {
    // Inside the namespace, so Resources means these resources and not the GaldaLor.Synergy.Resources namespace.
    using GaldaLor.Synergy.Asup.Wrangler.Properties;

    public class AsupSearchControl : UserControl {
        /// <summary>
        /// Passed as the query type to SearchForSystemAndAsups; it stays empty unless the public
        /// StartSearch overload sets it.
        /// </summary>
        private string querytype = string.Empty;
        private bool searchEnabled;
        /// <summary>
        /// True while a search started through the public StartSearch overload is running. It
        /// blocks button-driven searches and makes completion hand the results to
        /// asupSearchAndParseControl.
        /// </summary>
        private bool isInitializeNewSearch;
        private AsupSearchAndParseControl asupSearchAndParseControl;
        /// <summary>
        /// The DoWorkEventArgs of the current run, kept so CancelBackgroundSearcher can mark it
        /// cancelled from both DoWork and ProgressChanged.
        /// </summary>
        private DoWorkEventArgs backgroundParameter;

        private IContainer components;
        private SplitContainer splitSearch;
        private TableLayoutPanel layoutSearch;
        private Button buttonSearch;
        private SplitContainer splitContainer1;
        private DataGridView gridFoundSystems;
        private BindingSource queryBindingSource;
        private BackgroundWorker backgroundSearcher;
        private BindingSource foundSystemBindingSource;
        /// <summary>
        /// The single dataset behind the query history, found systems and found ASUPs; searches
        /// merge into it instead of replacing it.
        /// </summary>
        private AsupSearchResults asupSearchControlResults;
        private ContextMenuStrip AsupContextMenu;
        private ToolStripMenuItem AsupContextMenu_Import;
        private ToolStripMenuItem AsupContextMenu_Browse;
        private BindingSource asupBindingSource;
        private DataGridView gridAsups;
        private ComboBox comboSearch;
        private DataGridViewTextBoxColumn HostName;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn sYSIDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn LastSeenColumn;
        private DataGridViewTextBoxColumn DateColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private CheckBox WeeklyOnly;

        public AsupSearchControl() {
            searchEnabled = false;
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<AsupChosenEventArgs> AsupChosen;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<ProgressReportedEventArgs> ProgressReported;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SelectionAvailableEventArgs> SelectionAvailable;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<EventArgs> CancelSucceeded;

        public bool IsBusy {
            get { return backgroundSearcher.IsBusy; }
        }

        public bool SearchResultAvailable {
            // True only when the control is idle, meaning the button is enabled and reads Search,
            // and at least one ASUP row passes the current SYS_ID filter.
            get { return buttonSearch.Enabled && buttonSearch.Text == Resources.Search && asupBindingSource.Count > 0; }
        }

        public bool SearchEnabled {
            get { return searchEnabled; } 
            // Enabling also re-checks the search text, so the button stays disabled while the text
            // is blank even when value is true.
            set { searchEnabled = value; buttonSearch.Enabled = value; comboSearch.Enabled = value; WeeklyOnly.Enabled = value; DisableSearchIfNoSearchStringAvailable();}
        }

        /// <summary>Coordinates the asynchronous search tasks</summary>
        /// <remarks>This class is set in the UI thread and read in the background thread.</remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CoordinatesOverallAsupSearchProcess SearchCoordinator { get; set; }

        public void SelectSearchBox() {
            comboSearch.Select();
        }

        /// <summary>
        /// Only requests cancellation. The button stays disabled and reads Cancelling until
        /// RunWorkerCompleted resets it, and that text selects the cancelled status message.
        /// </summary>
        public void CancelTheCurrentSearch() {
            backgroundSearcher.CancelAsync();
            buttonSearch.Text = Resources.Cancelling;
            buttonSearch.Enabled = false;
        }

        protected virtual void OnAsupChoice(AsupChosenEventArgs e) {
            EventHandler<AsupChosenEventArgs> handler = AsupChosen;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnProgressReport(ProgressReportedEventArgs e) {
            EventHandler<ProgressReportedEventArgs> handler = ProgressReported;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnChoiceAvailable(SelectionAvailableEventArgs e) {
            EventHandler<SelectionAvailableEventArgs> handler = SelectionAvailable;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnCancelSucceeded(EventArgs e) {
            EventHandler<EventArgs> handler = CancelSucceeded;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// The coordinator is created here, so ButtonSearch_Click does nothing until the control
        /// has loaded. Both grids sort newest first.
        /// </summary>
        private void AsupSearchForm_Load(object sender, EventArgs e) {
            SearchCoordinator = new CoordinatesOverallAsupSearchProcess();
            SearchCoordinator.ProgressReported += Searcher_ProgressReported;
            buttonSearch.Enabled = SearchEnabled;
            comboSearch.Enabled = SearchEnabled;
            gridFoundSystems.Sort(LastSeenColumn, ListSortDirection.Descending);
            gridAsups.Sort(DateColumn, ListSortDirection.Descending);
            WeeklyOnly.Checked = SearchCoordinator.ShowOnlyWeeklyAsups;
            comboSearch.Select();
        }

        /// <summary>
        /// Clears both result tables but leaves the SearchQuery history, so earlier queries stay in
        /// the combo box.
        /// </summary>
        public void Reset() {
            comboSearch.Text = string.Empty;
            asupSearchControlResults.FoundSystem.Clear();
            asupSearchControlResults.FoundAsup.Clear();
            comboSearch.Select();
        }

        /// <summary>
        /// The same button starts and cancels a search, and its text decides which.
        /// </summary>
        private void ButtonSearch_Click(object sender, EventArgs e) {
            if (SearchCoordinator == null) {
                return;
            }
            if (TheSearchButtonIsCalledCancel()) {
                CancelTheCurrentSearch();
                return;
            }
            StartSearch();
        }

        private bool TheSearchButtonIsCalledCancel() {
            return buttonSearch.Text.Equals(Resources.Cancel);
        }

        /// <summary>
        /// Skipped while an externally started search runs. The combo box is disabled first, so
        /// setting SelectedValue below cannot re-enter a search through
        /// ComboBox1_SelectedValueChanged.
        /// </summary>
        private void StartSearch() {
            if (!isInitializeNewSearch) {
                comboSearch.Enabled = false;
                buttonSearch.Text = Resources.Cancel;
                asupSearchControlResults.FoundSystem.Clear();
                asupSearchControlResults.FoundAsup.Clear();
                // Removing the SYS_ID filter keeps it from hiding rows of the new search.
                asupBindingSource.Filter = null;
                string searchText = comboSearch.Text;
                ReportProgress(string.Format(Resources.StatusLineSearchingFor, searchText), 0, 0, 10, null);
                // Adds the query to the history table that feeds the combo box.
                asupSearchControlResults.SearchQuery.FindOrCreateSearchQueryRow(searchText);
                comboSearch.SelectedValue = searchText;
                IndicateChoiceAvailability();
                // The grids stay disabled while results are merged, and RunWorkerCompleted enables
                // them again.
                gridAsups.Enabled = false;
                gridFoundSystems.Enabled = false;
                backgroundSearcher.RunWorkerAsync(searchText);
            }
        }

        /// <summary>
        /// Starts a search for another control with a fresh coordinator. It leaves the button, the
        /// grids and the existing results as they are. BackgroundWorker.RunWorkerAsync throws
        /// InvalidOperationException if a run is already active.
        /// </summary>
        public void StartSearch(string queryText, string querytype, AsupSearchAndParseControl asupSearchAndParseControl) {
            isInitializeNewSearch = true;
            SearchCoordinator = new CoordinatesOverallAsupSearchProcess();
            this.querytype = querytype;
            this.asupSearchAndParseControl = asupSearchAndParseControl; 
            asupSearchControlResults.SearchQuery.FindOrCreateSearchQueryRow(queryText);
            backgroundSearcher.RunWorkerAsync(queryText);
        }

        /// <summary>
        /// Requests cancellation without changing the button, so a cancelled external search ends
        /// with the blank status.
        /// </summary>
        public void CancelSearch() {
            backgroundSearcher.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread and checks for cancellation before and after the long call. On
        /// an exception, the message is sent as progress and the searchEnabled field, not the
        /// property, is cleared. RunWorkerCompleted then skips its status report, leaving the error
        /// message visible.
        /// </summary>
        private void BackgroundSearcher_DoWork(object sender, DoWorkEventArgs e) {
            try {
                string queryText = (string) e.Argument;
                // Lets the coordinator poll for cancellation while it searches.
                CancelWantedDelegate isCanceled = () => backgroundSearcher.CancellationPending;
                backgroundParameter = e;
                CancelBackgroundSearcher();
                e.Result = SearchCoordinator.SearchForSystemAndAsups(queryText,  querytype, isCanceled);
                CancelBackgroundSearcher();
            } catch (Exception exception) {
                searchEnabled = false;
                backgroundSearcher.ReportProgress(1, new ProgressReportedEventArgs(exception.Message, 0, 0, 10, null));
            }
        }

        /// <summary>
        /// Setting DoWorkEventArgs.Cancel makes RunWorkerCompleted see Cancelled as true. It is
        /// called on both the worker and the UI thread.
        /// </summary>
        private void CancelBackgroundSearcher() {
            if (backgroundSearcher.CancellationPending) {
                backgroundParameter.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread. Both senders, Searcher_ProgressReported and the DoWork catch
        /// block, pass a ProgressReportedEventArgs as UserState.
        /// </summary>
        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            CancelBackgroundSearcher();
            var progress = e.UserState as ProgressReportedEventArgs;
            ReportProgress(progress.Message, progress.Minimum, progress.Value, progress.Maximum, progress.PartialResults);
            if (progress.PartialResults != null) {
                // Merging partial results fills the grids while the search is still running, and
                // de-duplication keeps rows that arrive again from doubling.
                asupSearchControlResults.ImportOtherResultsWithoutDuplication(progress.PartialResults);
            }
        }

        private void BackgroundSearcher_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Cancelled is checked first because reading Result on a cancelled
            // RunWorkerCompletedEventArgs throws.
            if (e.Cancelled) {
                OnCancelSucceeded(new EventArgs());
                if(asupSearchAndParseControl != null){
                    asupSearchAndParseControl.OnSystemSearchCancelSucceeded(new EventArgs());
                    // Clearing the flag here means a cancelled external search never reaches
                    // OnSystemResultsAccepted below.
                    isInitializeNewSearch = false;
                } 
            } else if (e.Result != null) {
                asupSearchControlResults.ImportOtherResultsWithoutDuplication((AsupSearchResults)e.Result);
            }
            // The button text tells the cases apart: Cancel means a normal finish, Cancelling
            // means a user cancel, and Search means a run started through the public overload.
            if (SearchEnabled) { 
                if (buttonSearch.Text == Resources.Cancel) {
                    ReportProgress(Resources.StatusLineSearchComplete, 0, 0, 10, asupSearchControlResults);
                } else if (buttonSearch.Text == Resources.Cancelling) {
                    ReportProgress(Resources.StatusLineSearchCancelled, 0, 0, 10, asupSearchControlResults);
                } else {
                    ReportProgress(Resources.StatusLineBlank, 0, 0, 10, asupSearchControlResults);
                }
            }
            buttonSearch.Text = Resources.Search;
            // Setting the field first lets the next two lines re-enable the controls after a
            // failed run.
            searchEnabled = true;
            buttonSearch.Enabled = SearchEnabled;
            comboSearch.Enabled = SearchEnabled;
            gridAsups.Enabled = true;
            gridFoundSystems.Enabled = true;
            gridFoundSystems.Select();
            // Reports the current ASUP only when systems were found.
            if (gridFoundSystems.Rows.Count > 0) { IndicateChoiceAvailability(); }
            if (isInitializeNewSearch) {
                isInitializeNewSearch = false;
                // Hands the merged dataset to the control that started the search through the
                // public overload.
                asupSearchAndParseControl.OnSystemResultsAccepted(asupSearchControlResults);
            }
        }

        private void Searcher_ProgressReported(object sender, ProgressReportedEventArgs e) {
            // Relays coordinator progress through the worker, which raises ProgressChanged on the
            // thread that started it.
            backgroundSearcher.ReportProgress(1, e);
        }

        private void ComboBox1_SelectedValueChanged(object sender, EventArgs e) {
            // Picking a history entry starts a search, but not during a run or while StartSearch
            // has the combo box disabled.
            if (Enabled && comboSearch.Enabled && !backgroundSearcher.IsBusy) {
                ButtonSearch_Click(sender, e);
            }
        }

        private void ComboBox1_KeyDown(object sender, KeyEventArgs e) {
            // Enter is marked handled only when idle, and it searches only if the button is
            // enabled, meaning the text is non-blank.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
                if (!backgroundSearcher.IsBusy) {
                    e.Handled = true;
                    if (buttonSearch.Enabled) {
                        ButtonSearch_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the ASUP grid limited to the current system. When the system table is empty,
        /// Current is null, the filter is dropped and a null choice is reported.
        /// </summary>
        private void FoundSystemBindingSource_CurrentChanged(object sender, EventArgs e) {
            var drv = (DataRowView) foundSystemBindingSource.Current;
            if (drv == null) { asupBindingSource.Filter = null; IndicateChoiceAvailability(); return; }
            AsupSearchResults.FoundSystemRow foundSystemRow = (AsupSearchResults.FoundSystemRow)drv.Row;
            // For example, a system row with SYS_ID 42 yields the filter SYS_ID = '42'.
            asupBindingSource.Filter = String.Format("SYS_ID = '{0}'", foundSystemRow.SYS_ID);
            // During a run, rows change often and the grids are disabled, so choice availability
            // is reported only when idle.
            if (!backgroundSearcher.IsBusy) { IndicateChoiceAvailability(); }
        }

        /// <summary>
        /// Deal with selecting the appropriate context menu
        /// </summary>
        private void GridAsups_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e) {
            // Moving the current cell to the clicked row makes Import and Browse act on that row
            // through asupBindingSource.Current.
            DataGridViewRow row = gridAsups.Rows[e.RowIndex];
            gridAsups.CurrentCell = gridAsups.Rows[e.RowIndex].Cells[0];
            row.ContextMenuStrip = AsupContextMenu;  
        }

        // Callbacks for selecting ASUP row and browsing (using the context menus)
        private void AsupContextMenu_Import_Click(object sender, EventArgs e) {
            SendAsupChosenEventWithCurrentRowFromAsupList();
        }

        private void AsupContextMenu_Browse_Click(object sender, EventArgs e) {
            // Opens the row's AsupBrowseUrl with Process.Start.
            var drv = (DataRowView)this.asupBindingSource.Current;
            var asup = (AsupSearchResults.FoundAsupRow)drv.Row;
            var psi = new System.Diagnostics.ProcessStartInfo(asup.AsupBrowseUrl);
            System.Diagnostics.Process.Start(psi);
            return;
        }

        // The rest of the handlers deal with double click, which can effectuate CHOOSE a specific asup in the list
        private void GridAsups_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // A negative RowIndex is a header double-click and is ignored.
            if (e.RowIndex >= 0) {
                DataGridViewRow row = gridAsups.Rows[e.RowIndex];
                gridAsups.CurrentCell = row.Cells[0];
                SendAsupChosenEventWithCurrentRowFromAsupList();
            }
        }

        private void GridFoundSystems_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex >= 0) {
                // This tests the ASUP rows that pass the filter before the clicked row becomes
                // current.
                if (gridAsups.Rows.Count == 0) {
                    ReportProgress(Resources.StatusNoAsupInformationAvailable, 0, 0, 10, asupSearchControlResults);
                    return;
                }
                DataGridViewRow row = gridFoundSystems.Rows[e.RowIndex];
                // Making the clicked system current first triggers
                // FoundSystemBindingSource_CurrentChanged, so the next line's row 0 belongs to
                // that system.
                gridFoundSystems.CurrentCell = row.Cells[0];
                gridAsups.CurrentCell = gridAsups.Rows[0].Cells[0];
                SendAsupChosenEventWithCurrentRowFromAsupList();
            }
        }

        private void SendAsupChosenEventWithCurrentRowFromAsupList() {
            // Sends whichever ASUP row the binding source has as current.
            var drv = (DataRowView) asupBindingSource.Current;
            FireAsupChoice(drv.Row as AsupSearchResults.FoundAsupRow);
        }

        private void FireAsupChoice(AsupSearchResults.FoundAsupRow asup) {
            OnAsupChoice(new AsupChosenEventArgs(asup));
        }

        private void ReportProgress(string message, int minimum, int value, int maximum, AsupSearchResults partialSearchResults) {
            OnProgressReport(new ProgressReportedEventArgs(message, minimum, value, maximum, partialSearchResults));
        }

        private void IndicateChoiceAvailability() {
            var drv = (DataRowView) asupBindingSource.Current;
            // A null ASUP tells listeners that no choice is available.
            AsupSearchResults.FoundAsupRow asup = drv != null ? (AsupSearchResults.FoundAsupRow)drv.Row : null;
            OnChoiceAvailable(new SelectionAvailableEventArgs(asup));
        }

        private void WeeklyOnly_CheckedChanged(object sender, EventArgs e) {
            // Stores the checkbox state on the coordinator, which owns the weekly-only setting.
            SearchCoordinator.ShowOnlyWeeklyAsups = WeeklyOnly.Checked;
        }

        private void ComboSearch_TextChanged(object sender, EventArgs e) {
            DisableSearchIfNoSearchStringAvailable();
        }

        private void DisableSearchIfNoSearchStringAvailable() {
            // Whitespace-only text counts as empty and disables the button.
            buttonSearch.Enabled = SearchEnabled && !string.IsNullOrEmpty(comboSearch.Text.Trim());
        }

        public AsupSearchResults GetAsupSearchResults() {
            // Returns the same dataset instance the grids are bound to, so later searches change
            // what the caller holds.
            return asupSearchControlResults;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds every binding source to asupSearchControlResults through a table name. The
        /// WeeklyOnly checkbox is hidden, and the worker is set up to report progress and support
        /// cancellation. Handlers are attached after the initial values are set, so setting Checked
        /// to true here does not call WeeklyOnly_CheckedChanged before a coordinator exists.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.queryBindingSource = new BindingSource(this.components);
            this.asupSearchControlResults = new AsupSearchResults();
            this.splitSearch = new SplitContainer();
            this.layoutSearch = new TableLayoutPanel();
            this.splitContainer1 = new SplitContainer();
            this.gridFoundSystems = new DataGridView();
            this.HostName = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.sYSIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.LastSeenColumn = new DataGridViewTextBoxColumn();
            this.foundSystemBindingSource = new BindingSource(this.components);
            this.gridAsups = new DataGridView();
            this.DateColumn = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.asupBindingSource = new BindingSource(this.components);
            this.AsupContextMenu = new ContextMenuStrip(this.components);
            this.AsupContextMenu_Import = new ToolStripMenuItem();
            this.AsupContextMenu_Browse = new ToolStripMenuItem();
            this.comboSearch = new ComboBox();
            this.buttonSearch = new Button();
            this.WeeklyOnly = new CheckBox();
            this.backgroundSearcher = new BackgroundWorker();
            ((ISupportInitialize)(this.queryBindingSource)).BeginInit();
            ((ISupportInitialize)(this.asupSearchControlResults)).BeginInit();
            ((ISupportInitialize)(this.splitSearch)).BeginInit();
            this.splitSearch.SuspendLayout();
            this.layoutSearch.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.gridFoundSystems)).BeginInit();
            ((ISupportInitialize)(this.foundSystemBindingSource)).BeginInit();
            ((ISupportInitialize)(this.gridAsups)).BeginInit();
            ((ISupportInitialize)(this.asupBindingSource)).BeginInit();
            this.AsupContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // queryBindingSource
            // 
            this.queryBindingSource.DataMember = "SearchQuery";
            this.queryBindingSource.DataSource = this.asupSearchControlResults;
            // 
            // asupSearchControlResults
            // 
            this.asupSearchControlResults.DataSetName = "AsupSearchResults";
            this.asupSearchControlResults.EnforceConstraints = false;
            this.asupSearchControlResults.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // splitSearch
            // 
            this.splitSearch.Dock = DockStyle.Fill;
            this.splitSearch.Location = new Point(3, 30);
            this.splitSearch.Name = "splitSearch";
            this.splitSearch.Orientation = Orientation.Horizontal;
            this.splitSearch.Size = new Size(808, 369);
            this.splitSearch.SplitterDistance = 82;
            this.splitSearch.TabIndex = 4;
            // 
            // layoutSearch
            // 
            this.layoutSearch.ColumnCount = 5;
            this.layoutSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutSearch.ColumnStyles.Add(new ColumnStyle());
            this.layoutSearch.ColumnStyles.Add(new ColumnStyle());
            this.layoutSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.layoutSearch.ColumnStyles.Add(new ColumnStyle());
            this.layoutSearch.Controls.Add(this.splitContainer1, 0, 1);
            this.layoutSearch.Controls.Add(this.comboSearch, 0, 0);
            this.layoutSearch.Controls.Add(this.buttonSearch, 1, 0);
            this.layoutSearch.Controls.Add(this.WeeklyOnly, 2, 0);
            this.layoutSearch.Dock = DockStyle.Fill;
            this.layoutSearch.Location = new Point(0, 0);
            this.layoutSearch.Name = "layoutSearch";
            this.layoutSearch.RowCount = 2;
            this.layoutSearch.RowStyles.Add(new RowStyle());
            this.layoutSearch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layoutSearch.Size = new Size(717, 387);
            this.layoutSearch.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.layoutSearch.SetColumnSpan(this.splitContainer1, 5);
            this.splitContainer1.Location = new Point(3, 35);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.gridFoundSystems);
            this.splitContainer1.Panel2.Controls.Add(this.gridAsups);
            this.splitContainer1.Size = new Size(711, 349);
            this.splitContainer1.SplitterDistance = 77;
            this.splitContainer1.TabIndex = 5;
            // 
            // gridFoundSystems
            // 
            this.gridFoundSystems.AllowUserToAddRows = false;
            this.gridFoundSystems.AllowUserToDeleteRows = false;
            this.gridFoundSystems.AllowUserToResizeRows = false;
            this.gridFoundSystems.AutoGenerateColumns = false;
            this.gridFoundSystems.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridFoundSystems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFoundSystems.Columns.AddRange(new DataGridViewColumn[] {
                this.HostName,
                this.dataGridViewTextBoxColumn2,
                this.dataGridViewTextBoxColumn3,
                this.sYSIDDataGridViewTextBoxColumn,
                this.LastSeenColumn});
            this.gridFoundSystems.DataSource = this.foundSystemBindingSource;
            this.gridFoundSystems.Dock = DockStyle.Fill;
            this.gridFoundSystems.Location = new Point(0, 0);
            this.gridFoundSystems.MultiSelect = false;
            this.gridFoundSystems.Name = "gridFoundSystems";
            this.gridFoundSystems.ReadOnly = true;
            this.gridFoundSystems.RowTemplate.ReadOnly = true;
            this.gridFoundSystems.RowTemplate.Resizable = DataGridViewTriState.False;
            this.gridFoundSystems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridFoundSystems.Size = new Size(711, 77);
            this.gridFoundSystems.StandardTab = true;
            this.gridFoundSystems.TabIndex = 0;
            this.gridFoundSystems.CellDoubleClick += new DataGridViewCellEventHandler(this.GridFoundSystems_CellDoubleClick);
            // 
            // HostName
            // 
            this.HostName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.HostName.DataPropertyName = "HostName";
            this.HostName.HeaderText = "HostName";
            this.HostName.Name = "HostName";
            this.HostName.ReadOnly = true;
            this.HostName.Width = 94;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Domain";
            this.dataGridViewTextBoxColumn2.HeaderText = "Domain";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "TopDomain";
            this.dataGridViewTextBoxColumn3.HeaderText = "TopDomain";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 97;
            // 
            // sYSIDDataGridViewTextBoxColumn
            // 
            this.sYSIDDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.sYSIDDataGridViewTextBoxColumn.DataPropertyName = "SYS_ID";
            this.sYSIDDataGridViewTextBoxColumn.HeaderText = "SYS_ID";
            this.sYSIDDataGridViewTextBoxColumn.Name = "sYSIDDataGridViewTextBoxColumn";
            this.sYSIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.sYSIDDataGridViewTextBoxColumn.Width = 79;
            // 
            // LastSeenColumn
            // 
            this.LastSeenColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.LastSeenColumn.DataPropertyName = "LastSeen";
            this.LastSeenColumn.HeaderText = "LastSeen";
            this.LastSeenColumn.Name = "LastSeenColumn";
            this.LastSeenColumn.ReadOnly = true;
            this.LastSeenColumn.Width = 88;
            // 
            // foundSystemBindingSource
            // 
            this.foundSystemBindingSource.DataMember = "FoundSystem";
            this.foundSystemBindingSource.DataSource = this.asupSearchControlResults;
            this.foundSystemBindingSource.CurrentChanged += new EventHandler(this.FoundSystemBindingSource_CurrentChanged);
            // 
            // gridAsups
            // 
            this.gridAsups.AllowUserToAddRows = false;
            this.gridAsups.AllowUserToDeleteRows = false;
            this.gridAsups.AllowUserToResizeRows = false;
            this.gridAsups.AutoGenerateColumns = false;
            this.gridAsups.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridAsups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAsups.Columns.AddRange(new DataGridViewColumn[] {
                this.DateColumn,
                this.dataGridViewTextBoxColumn4});
            this.gridAsups.DataSource = this.asupBindingSource;
            this.gridAsups.Dock = DockStyle.Fill;
            this.gridAsups.Location = new Point(0, 0);
            this.gridAsups.MultiSelect = false;
            this.gridAsups.Name = "gridAsups";
            this.gridAsups.ReadOnly = true;
            this.gridAsups.RowTemplate.ContextMenuStrip = this.AsupContextMenu;
            this.gridAsups.RowTemplate.ReadOnly = true;
            this.gridAsups.RowTemplate.Resizable = DataGridViewTriState.False;
            this.gridAsups.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridAsups.Size = new Size(711, 268);
            this.gridAsups.StandardTab = true;
            this.gridAsups.TabIndex = 0;
            this.gridAsups.CellDoubleClick += new DataGridViewCellEventHandler(this.GridAsups_CellDoubleClick);
            this.gridAsups.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.GridAsups_RowContextMenuStripNeeded);
            // 
            // DateColumn
            // 
            this.DateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.DateColumn.DataPropertyName = "Date";
            this.DateColumn.HeaderText = "Date";
            this.DateColumn.Name = "DateColumn";
            this.DateColumn.ReadOnly = true;
            this.DateColumn.Width = 60;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Subject";
            this.dataGridViewTextBoxColumn4.HeaderText = "Subject";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // asupBindingSource
            // 
            this.asupBindingSource.DataMember = "FoundAsup";
            this.asupBindingSource.DataSource = this.asupSearchControlResults;
            // 
            // AsupContextMenu
            // 
            this.AsupContextMenu.Items.AddRange(new ToolStripItem[] {
                this.AsupContextMenu_Import,
                this.AsupContextMenu_Browse});
            this.AsupContextMenu.Name = "contextMenuStrip1";
            this.AsupContextMenu.Size = new Size(165, 48);
            // 
            // AsupContextMenu_Import
            // 
            this.AsupContextMenu_Import.Name = "AsupContextMenu_Import";
            this.AsupContextMenu_Import.Size = new Size(164, 22);
            this.AsupContextMenu_Import.Text = "&Import";
            this.AsupContextMenu_Import.Click += new EventHandler(this.AsupContextMenu_Import_Click);
            // 
            // AsupContextMenu_Browse
            // 
            this.AsupContextMenu_Browse.Name = "AsupContextMenu_Browse";
            this.AsupContextMenu_Browse.Size = new Size(164, 22);
            this.AsupContextMenu_Browse.Text = "Open in &Browser";
            this.AsupContextMenu_Browse.Click += new EventHandler(this.AsupContextMenu_Browse_Click);
            // 
            // comboSearch
            // 
            this.comboSearch.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboSearch.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboSearch.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboSearch.DataSource = this.queryBindingSource;
            this.comboSearch.DisplayMember = "QueryString";
            this.comboSearch.FormattingEnabled = true;
            this.comboSearch.Location = new Point(3, 4);
            this.comboSearch.Name = "comboSearch";
            this.comboSearch.Size = new Size(391, 24);
            this.comboSearch.TabIndex = 0;
            this.comboSearch.ValueMember = "QueryString";
            this.comboSearch.SelectedValueChanged += new EventHandler(this.ComboBox1_SelectedValueChanged);
            this.comboSearch.TextChanged += new EventHandler(this.ComboSearch_TextChanged);
            this.comboSearch.KeyDown += new KeyEventHandler(this.ComboBox1_KeyDown);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.buttonSearch.AutoSize = true;
            this.buttonSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonSearch.Location = new Point(400, 3);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(59, 26);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new EventHandler(this.ButtonSearch_Click);
            // 
            // WeeklyOnly
            // 
            this.WeeklyOnly.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.WeeklyOnly.AutoSize = true;
            this.WeeklyOnly.Checked = true;
            this.WeeklyOnly.CheckState = CheckState.Checked;
            this.WeeklyOnly.Location = new Point(465, 6);
            this.WeeklyOnly.Name = "WeeklyOnly";
            this.WeeklyOnly.Size = new Size(102, 20);
            this.WeeklyOnly.TabIndex = 2;
            this.WeeklyOnly.Text = "Weekly Only";
            this.WeeklyOnly.UseVisualStyleBackColor = true;
            this.WeeklyOnly.Visible = false;
            this.WeeklyOnly.CheckedChanged += new EventHandler(this.WeeklyOnly_CheckedChanged);
            // 
            // backgroundSearcher
            // 
            this.backgroundSearcher.WorkerReportsProgress = true;
            this.backgroundSearcher.WorkerSupportsCancellation = true;
            this.backgroundSearcher.DoWork += new DoWorkEventHandler(this.BackgroundSearcher_DoWork);
            this.backgroundSearcher.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorker_ProgressChanged);
            this.backgroundSearcher.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundSearcher_RunWorkerCompleted);
            // 
            // AsupSearchControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.layoutSearch);
            this.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AsupSearchControl";
            this.Size = new Size(717, 387);
            this.Load += new EventHandler(this.AsupSearchForm_Load);
            ((ISupportInitialize)(this.queryBindingSource)).EndInit();
            ((ISupportInitialize)(this.asupSearchControlResults)).EndInit();
            ((ISupportInitialize)(this.splitSearch)).EndInit();
            this.splitSearch.ResumeLayout(false);
            this.layoutSearch.ResumeLayout(false);
            this.layoutSearch.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridFoundSystems)).EndInit();
            ((ISupportInitialize)(this.foundSystemBindingSource)).EndInit();
            ((ISupportInitialize)(this.gridAsups)).EndInit();
            ((ISupportInitialize)(this.asupBindingSource)).EndInit();
            this.AsupContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
