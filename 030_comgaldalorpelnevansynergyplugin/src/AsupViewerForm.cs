using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Asup.Fetch;
using com.galdalor.pelnevan.synergy.pluginAPI;
using com.galdalor.pelnevan.synergy.plugins.importer.Properties;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    /// <summary>
    /// Allows the user to browse and search for failure data in the
    /// AutoSupport repository.  The Importer should be the precursor to
    /// TroubleProbe analysis.
    /// </summary>
    public partial class AsupViewerForm : SynergyForm
    {
        // This is the Asup to analyze after the MyPortfolio document with failure data is cloned.
        AsupSearchResults.FoundAsupRow currentAsup;
        // InitializeComponent subscribes to this loader's LoadCompleted and ProgressReported
        // events, so the field is assigned here, before the base constructor runs initializeForm.
        LoadsAsupSectionsFromIntranetRepositoryInBackground asupSectionLoader = new LoadsAsupSectionsFromIntranetRepositoryInBackground();
        // The row last reported as selected in the Search tab, imported when the Import button is clicked.
        AsupSearchResults.FoundAsupRow selectedSearchAsup;

        /// <summary>
        /// Constructs an Importer form along with the background loader for Asup sections.
        /// </summary>
        public AsupViewerForm() : base()
        {
        }

        /// <summary>
        /// Used by the framework in order to create a SynergyForm for the first time with analysis data
        /// already available.
        /// </summary>
        /// <param name="plugin">context surrounding the creation of this SynergyForm</param>
        /// <param name="cloneFrom">holds failure data, plugin-specific state, and context information</param>
        public AsupViewerForm(SynergyPlugin plugin, MyPortfolioDataRootNode cloneFrom) : base(plugin, cloneFrom) {}

        protected override void initializeForm()
        {
            InitializeComponent();
        }

        private void ImporterForm_Load(object sender, EventArgs e)
        {
            // Allow searching of the repository only when running inside the modeler
            asupSearchForm.SearchEnabled = (myPlugin.getFrameworkContext() == ISynergyPluginOwner.FrameworkContext.MODELER);

            // The search results are displayed immediately if their were chosen from another plugin
            if (currentAsup != null)
            {
                // Copy data from other document and select the row passed in
                ImportSelectedAsup(currentAsup);
            }
            else
            {
                // No data was imported from another document, so hide the "View" tab until the user
                // has selected another asup in the Search tab
                MainTabControl.TabPages.Remove(ViewTabPage);

                // Select the only tab that is available initially for this plugin
                SearchTabPage.Select();
                // Focus goes to the search box because the Search tab is the only one shown.
                asupSearchForm.SelectSearchBox();
            }
        }

        private void AsupContextMenu_Import_Click(object sender, EventArgs e)
        {
        }

        private void AsupContextMenu_Browse_Click(object sender, EventArgs e)
        {
        }

        private void ImportSelectedAsup(AsupSearchResults.FoundAsupRow selectedAsup)
        {
            // Start fresh every time these search results are changed
            results.Clear();
            // Rows are copied in parent-to-child order: query, system, asup, then its sections.
            // Each child finds its parent already in the table.
            ImportRowsCorrespondingToAsup(selectedAsup);

            if (selectedAsup.PartnerAsup != null)
            {
                // Rows of the partner asup are copied into the same results, so its sections
                // appear in the same list.
                ImportRowsCorrespondingToAsup(selectedAsup.PartnerAsup);
            }

            // Find the copy of the Asup that is attached to the document returned from
            // the search above, so that edits to it are recorded.  The reference will be
            // a different copy because the system could have been searched for (and found)
            // a second time
            currentAsup = (AsupSearchResults.FoundAsupRow)results.FoundAsup
                .Select(string.Format("AsupIdentifier = {0}", selectedAsup.AsupIdentifier))[0];

            // Move the view tab to the end and then add it back so that it appears after the results tab
            MainTabControl.TabPages.Remove(ViewTabPage);
            // Removing and re-adding the page places it last, whether or not it was present
            // before.
            MainTabControl.TabPages.Add(ViewTabPage);

            textSubject.Text = currentAsup.Subject;
            // ToShortDateString follows the current culture's short date pattern.
            textDate.Text = currentAsup.Date.ToShortDateString();
            // Host and domain are joined with a dot, so "filer1" and "lab" show as "filer1.lab".
            textHostname.Text = string.Format("{0}.{1}", currentAsup.FoundSystemRow.HostName, currentAsup.FoundSystemRow.Domain);
            textSerial.Text = currentAsup.FoundSystemRow.SerialNumber;

            MainTabControl.SelectedTab = ViewTabPage;
            buttonSave.Text = Resources.Cancel;    // Cancelling will retain local copy, but omit remaining sections from repository fetch
            buttonSave.Enabled = true;
            // This button stays off until LoadCompleted fires, so a second load cannot overlap the
            // first.
            buttonLoadRemaining.Enabled = false;

            var skipOptions = new AsupSectionFilterOptions()
            {
                SkipOptions = SectionSkipOptions.SkipLocallyCopied // Passing "Contents" by reference will incur lengthy, redundant local file retrieval
            };

            // Only sections not already copied locally are fetched here. The load runs in the
            // background and reports through the handlers below.
            asupSectionLoader.Load(selectedAsup, skipOptions);
        }

        private void ImportRowsCorrespondingToAsup(AsupSearchResults.FoundAsupRow selectedAsup)
        {
            results.SearchQuery.ImportRow(selectedAsup.FoundSystemRow.QueryRow);
            results.FoundSystem.ImportRow(selectedAsup.FoundSystemRow);
            results.FoundAsup.ImportRow(selectedAsup);
            foreach (AsupSearchResults.AsupSectionRow asupSection in selectedAsup.GetAsupSectionRows())
            {
                results.AsupSection.ImportRow(asupSection);
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the state flag. While a load runs it reads Cancel, so
            // a click cancels instead of saving.
            if (buttonSave.Text.Equals(Resources.Cancel))
            {
                asupSectionLoader.Cancel();
                // The button stays disabled until LoadCompleted restores the Save caption, so a
                // second cancel cannot be issued.
                buttonSave.Text = Resources.Cancelling;
                buttonSave.Enabled = false;
                return;
            }

            var node = SavingAndLoading.BuildMyPortfolioDataRootNode(myPlugin, currentAsup, null);
            myPlugin.copyDataToMyPortfolio(node);
        }

        // Called when this plugin is cloned from other data, if this plugin has updated data from its owner, or if this form
        // needs to display data that doesn't originate from this plugin
        protected override void cloneFromData(MyPortfolioDataRootNode rootNode)
        {
            if (rootNode == null)
            {
                // A null node carries no data, so the form keeps whatever it already shows.
                return;
            }

            // Ignore data not intended for this plugin
            if (rootNode.NodeType != myPlugin.getPluginId())
            {
                return;
            }

            AsupSearchResults search = SavingAndLoading.ParseMyPortfolioDataRootNode(rootNode).SearchResults;
            // Only the first asup row of the parsed results is kept. Parsed results with no asup
            // rows would make Rows[0] throw.
            currentAsup = search.FoundAsup.Rows[0] as AsupSearchResults.FoundAsupRow;
        }

        private void SectionBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Require at least one resource to be selected from the search in the other form
            DataRowView asupSectionView = (DataRowView) sectionBindingSource.Current;
            if (asupSectionView == null)
            {
                textAsupSection.Text = Resources.ThisPageIntentionallyLeftBlank;
                textAsupSection.Enabled = false;
                return;
            }

            // Populate the editing form with data from the most recently imported Asup
            AsupSearchResults.AsupSectionRow asupSection = (AsupSearchResults.AsupSectionRow)asupSectionView.Row;

            // Not all sections are loaded immediately
            if (asupSection.Contents == null)
            {
                textAsupSection.Text = Resources.NotDisplayedBecauseNotLoaded;
                textAsupSection.Enabled = false;
                return;
            }
            
            // Compressed sections are not shown as text, even after they load.
            if (asupSection.Section.EndsWith(".gz"))
            {
                textAsupSection.Text = Resources.NotDisplayedBecauseCompressed;
                textAsupSection.Enabled = false;
                return;
            }

            // Asups are sent to spec from GaldaLor.  Of the 27 files described, admittedly 9 (33%) are missing
            // in many (60%+) Asups that were sampled, however 95% of attached sections end with a line break
            textAsupSection.Text = Regex.Replace(asupSection.Contents, "\n", "\r\n");
            textAsupSection.Enabled = true;
        }

        private static int MixColorByte(byte a, byte b)
        {
            // The average of two bytes is at most (255 + 255) / 2 = 255, so the result stays a
            // valid colour channel. For example, a foreground of 0 and a background of 255 give
            // 127, a mid gray.
            return (a + b) / 2;
        }

        private void ListAsupSections_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can be raised with index -1, for example when the list is empty. There is
            // no row to draw then.
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();

            DataRowView asupSectionView = (DataRowView)listAsupSections.Items[e.Index];
            AsupSearchResults.AsupSectionRow asupSection = (AsupSearchResults.AsupSectionRow)asupSectionView.Row;

            // This brush is used for sections that are loaded. The mixed colour below marks
            // sections that are not.
            var highLightBrush = new SolidBrush(e.ForeColor);
            if (asupSection.Contents == null)
            {
                // Display filenames in light gray if they aren't loaded yet.  Unfortunately, Windows.Forms.ListBox
                // does not permit changing e.ForeColor, so createing a non-standard SolidBrush by mixing foreground
                // and background colors is the simplest way to highlight particular entries.
                Color disabledColor = Color.FromArgb(
                    MixColorByte(e.ForeColor.A, e.BackColor.A),
                    MixColorByte(e.ForeColor.R, e.BackColor.R),
                    MixColorByte(e.ForeColor.G, e.BackColor.G),
                    MixColorByte(e.ForeColor.B, e.BackColor.B)
                );
                highLightBrush.Dispose();
                highLightBrush = new SolidBrush(disabledColor);
            }

            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.DrawString(asupSection.Section, e.Font, highLightBrush, e.Bounds, StringFormat.GenericDefault);
            highLightBrush.Dispose();
            e.DrawFocusRectangle();
        }

        private void ButtonLoadRemaining_Click(object sender, EventArgs e)
        {
            buttonLoadRemaining.Enabled = false;

            // This is going to be an interruptible process
            buttonSave.Text = Resources.Cancel;
            buttonSave.Enabled = true;

            var autoGenerateF4140AndAbove = new AsupSectionFilterOptions()
            {
                SkipOptions = SectionSkipOptions.None
            };

            // With no skip options every section is requested, including ones already copied
            // locally.
            asupSectionLoader.Load(currentAsup, autoGenerateF4140AndAbove);
        }

        private void SectionBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Appending new sections causes the filenames to appear underneath the preceding item
            // causing a need to invalidate.
            try
            {
                // GetItemRectangle throws ArgumentOutOfRangeException for an index outside the
                // current item list, such as -1 on a reset notification. That case is caught
                // below.
                listAsupSections.Invalidate(listAsupSections.GetItemRectangle(e.NewIndex));
            }
            catch (ArgumentOutOfRangeException)
            {
                // The item is no longer rendered.  Assume any item that doesn't exist is not a problem, considering
                // the Asups are inserted one-by-one and the ListBox reacts accordingly.
            }
        }

        private void AsupSearchForm_AsupChosen(object sender, AsupChosenEventArgs e)
        {
            ImportSelectedAsup(e.ChosenAsup);
        }

        private void AsupSearchForm_ProgressReported(object sender, ProgressReportedEventArgs e)
        {
            labelStatus.Text = e.Message;
            progressBar.Minimum = e.Minimum;
            progressBar.Maximum = e.Maximum;
            // Minimum and Maximum are set before Value so the new value is checked against the new
            // range rather than the old one.
            progressBar.Value = e.Value;
        }

        private void AsupSearchForm_ChoiceAvailable(object sender, SelectionAvailableEventArgs e)
        {
            buttonImport.Enabled = e.Available;
            // The selection is kept apart from currentAsup, so ButtonImport_Click imports
            // the row last reported here.
            selectedSearchAsup = e.SelectedAsup;
        }

        private void ButtonImport_Click(object sender, EventArgs e)
        {
            ImportSelectedAsup(selectedSearchAsup);
        }

        private void AsupSectionLoader_LoadCompleted(object sender, LoadCompletedEventArgs e)
        {
            // Incorporate the data in the background document, which should still be consistent with the document
            // in this form.
            results.ImportOtherResultsWithoutDuplication(e.LoadResults);

            // Inform the user that parsing the results will be the next part of the import process here
            progressBar.Value = progressBar.Minimum;
            progressBar.Invalidate();
            labelStatus.Text = Resources.StatusLineBlank;
            labelStatus.Invalidate();
            // Save and Load Remaining should both be usable now that the load completed event handler
            // stores the background search results in this form
            buttonSave.Text = Resources.Save;
            buttonSave.Enabled = true;
            buttonLoadRemaining.Enabled = true;
        }

        private void AsupSectionLoader_ProgressReported(object sender, ProgressReportedEventArgs e)
        {
            labelStatus.Text = e.Message;
            progressBar.Minimum = e.Minimum;
            progressBar.Maximum = e.Maximum;
            progressBar.Value = e.Value;

            // Incorporate the data in the background document, which should still be consistent with the document
            // in this form.  A process could wind up calling ProgressReported with no new results if a deferred
            // task is encountered that doesn't add new data
            if (e.PartialResults != null)
            {
                // Null partial results come from steps that add no data, so nothing is merged for
                // them.
                results.ImportOtherResultsWithoutDuplication(e.PartialResults);
            }
        }

        // Used to prevent starting another asup import while one is currently in progress in the background
        private void ImporterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disabling the search control keeps a new import from starting while the form closes.
            asupSearchForm.Enabled = false;
        }
    }
}
