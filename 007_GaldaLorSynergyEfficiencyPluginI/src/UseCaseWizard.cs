/*
 * Builds and drives a page-based wizard that either edits one existing use case or creates a new
 * one. For a new use case it starts with an optional solution options page, a start page and a
 * type selection page. When the user moves Next off the type selection page with a different type,
 * every use-case-specific page is torn down and rebuilt for the chosen type. Those pages are the
 * use case property page, the technology selection page, seven technology property pages and a
 * finish page. The compression flag on the current use case is recomputed from the engine's
 * DataONTAPVersion whenever pages are built or the version changes, and is pushed to the
 * deduplication page. CurrentUseCase holds the wizard's result and is cleared on cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using GaldaLor.Synergy.EfficiencyPlugin.Interface;
using GaldaLor.Synergy.Wizard;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public class UseCaseWizard : Wizard.Wizard
    {
        private StartPage startPage;
        private SolutionOptionsPage solutionOptionsPage;
        private UseCaseTypeSelectionPage useCaseSelectionPage;
        private StorageTechSelectionPage storageTechSelectionPage;
        private UseCasePropertyPage useCasePage;
        /// <summary>
        /// Filled in creation order by InitializeUseCasePages and handed to the technology
        /// selection page; emptied whenever the use case type changes.
        /// </summary>
        private List<StorageTechPropertyPage> storageTechPropertyPageList = new List<StorageTechPropertyPage>();
        private FinishPage finishPage;
        private IContainer components;
        
        public UseCaseWizard(EfficiencyEngine engine)
            : this(engine, null)
        {
        }

        /// <summary>
        /// A null useCase selects create mode; a non-null one selects edit mode, where the use case
        /// keeps its name and only its own pages are shown. CurrentUseCase is set before
        /// InitializePages because edit mode reads it there.
        /// </summary>
        public UseCaseWizard(EfficiencyEngine engine, IUseCase useCase)
            : base()
        {
            // Initialize instance variables
            this.EfficiencyEngine = engine;
            this.CurrentUseCase = useCase;
            
            InitializeComponent();
            InitializePages(useCase);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUseCase CurrentUseCase { get; protected set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EfficiencyEngine EfficiencyEngine { get; set; }

        /// <summary>
        /// Returns the use case's current name plus the smallest integer from 1 whose result
        /// matches no name in useCases exactly, case-sensitively. For example, the name Exchange
        /// with Exchange 1 and Exchange 2 already present gives Exchange 3, and a null or empty
        /// list gives Exchange 1.
        /// </summary>
        public static string GenerateDefaultUseCaseInstanceName(IUseCase useCase, IEnumerable<IUseCase> useCases)
        {
            // Generate name using <usecase type name> <next avaialble sequential integer>
            // This sets the name property starting with 1
            // Ex: NewUC 1, NewUC 2, etc...
            int instance = 1;
            string generatedName = String.Empty;
            while (true)
            {
                generatedName = String.Format("{0} {1}", useCase.Name, instance);
                bool nameInUse = false;
                if (useCases != null)
                {
                    foreach (IUseCase uc in useCases)
                    {
                        if (uc.Name == generatedName)
                        {
                            nameInUse = true;
                            break;
                        }
                    }
                }
                // If this name is not used, we have our winner
                if (!nameInUse)
                {
                    break;
                }
                // Kick up instance counter
                instance++;
            }
            return generatedName;
        }

        private void InitializePages(IUseCase useCase)
        {
            bool editUseCase = (useCase != null);
            // If editing an existing usecase, add those pages only,
            // otherwise, add all pages
            if (editUseCase)
            {
                // Passing true keeps the existing name instead of generating a new one.
                InitializeUseCasePages(this.CurrentUseCase, true);                
                ActivatePage(useCasePage);
            }
            else
            {
                // The solution options page is added only while the engine holds no use cases. Its
                // version callback re-runs the compression check, which does nothing until a use
                // case has been chosen.
                if (EfficiencyEngine.UseCases.Count == 0)
                {
                    solutionOptionsPage = new SolutionOptionsPage(EfficiencyEngine);
                    solutionOptionsPage.StatusText = Properties.Resources.solutionOptionsPage_StatusText;
                    solutionOptionsPage.OnDataOntapVersionChanged = EnableDisableCompressionOption;
                    AddPage(solutionOptionsPage);
                }

                startPage = new StartPage();
                startPage.StatusText = Properties.Resources.StartPage_StatusText;
                AddPage(startPage);

                useCaseSelectionPage = new UseCaseTypeSelectionPage(EfficiencyEngine.UseCaseFactories);
                useCaseSelectionPage.StatusText = Properties.Resources.UseCaseSelect_StatusText;
                // Choosing a type raises UseCaseTypeSelected, and the handler advances the wizard
                // at once.
                useCaseSelectionPage.UseCaseTypeSelected += this.UseCaseSelectionPage_UseCaseTypeSelected;
                AddPage(useCaseSelectionPage);

                ActivatePage(solutionOptionsPage != null ? (WizardPage)solutionOptionsPage : startPage);
            }
        }

        private void AddPage(WizardPage page)
        {
            AddPage(page, false);
        }

        /// <summary>
        /// Every page added here gets the four navigation handlers, and RemovePage detaches the
        /// same four, so pages are taken out through RemovePage. Only finishPage is added with
        /// isFinishPage true.
        /// </summary>
        private void AddPage(WizardPage page, bool isFinishPage)
        {
            page.IsFinishPage = isFinishPage;
            page.ClosingFromBack += WizardPage_ClosingFromBack;
            page.ClosingFromNext += WizardPage_ClosingFromNext;
            page.ShowFromBack    += WizardPage_ShowFromBack;
            page.ShowFromNext    += WizardPage_ShowFromNext;

            base.AddPage(page);
        }

        /// <summary>
        /// Detaches the handlers attached in AddPage, so a removed page no longer calls into this
        /// wizard.
        /// </summary>
        private void RemovePage(WizardPage page)
        {
            page.ClosingFromBack -= WizardPage_ClosingFromBack;
            page.ClosingFromNext -= WizardPage_ClosingFromNext;
            page.ShowFromBack    -= WizardPage_ShowFromBack;
            page.ShowFromNext    -= WizardPage_ShowFromNext;

            base.RemovePage(page);
        }

        /// <summary>
        /// Layout is suspended on both the wizard and its status panel while the ten use-case pages
        /// are removed and re-added, so they are laid out once.
        /// </summary>
        private void ResetForNewUseCase(IUseCase useCase)
        {
            SuspendLayout();
            this.wizardStatus.SuspendLayout();

            RemovePagesForCurrentUseCase();
            InitializeUseCasePages(useCase, false);

            ResumeLayout();
            this.wizardStatus.ResumeLayout();
        }

        private void RemovePagesForCurrentUseCase()
        {
            // The Contains checks make each removal a no-op on the first selection, when these
            // pages have not been added yet.
            if (Pages.Contains(useCasePage))
            {
                RemovePage(useCasePage);
            }
            useCasePage = null;

            if (Pages.Contains(storageTechSelectionPage))
            {
                RemovePage(storageTechSelectionPage);
            }

            foreach (StorageTechPropertyPage page in storageTechPropertyPageList)
            {
                if (Pages.Contains(page))
                {
                    RemovePage(page);
                }
            }
            // Clearing lets InitializeUseCasePages refill the list. EnableDisableCompressionOption
            // relies on it holding only the current use case's pages.
            storageTechPropertyPageList.Clear();

            if (Pages.Contains(finishPage))
            {
                RemovePage(finishPage);
            }
        }

        private void InitializeUseCasePages(IUseCase useCase, bool editUseCase)
        {
            //
            // Use Case property page
            //
            UseCasePropertyPage ucPage = UseCasePageMapper.CreateUseCasePropertyPageForUseCase(useCase);
            ucPage.EfficiencyEngine = EfficiencyEngine;
            // Title-cased once and used for page titles in both modes, for example exchange server
            // becomes Exchange Server; only create mode writes it back to the use case.
            String useCaseName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(useCase.Name);

            if (!editUseCase)
            {
                // The title-cased name is stored first because the generated name on the next line
                // is built from useCase.Name.
                useCase.Name = useCaseName;
                useCase.Name = UseCaseWizard.GenerateDefaultUseCaseInstanceName(useCase, EfficiencyEngine.UseCases);
            }

            // Auto counts as available. Any other version string is parsed and compared, so a
            // setting of 8.0.1 or later enables compression. EnableDisableCompressionOption
            // repeats this same test.
            bool isCompressionOptionAvailable = !EfficiencyEngine.Options.DataONTAPVersion.Equals("Auto") ?
                                                CommonMath.OntapVersion.FromVersionString(EfficiencyEngine.Options.DataONTAPVersion) >= CommonMath.OntapVersion.FromVersionString("8.0.1") : true;
            useCase.WorkloadProvisioningOptions.CompressionOptionAvailable = isCompressionOptionAvailable;
            
            String statusText = Properties.Resources.UseCasePage_StatusText;
            ucPage.StatusText = String.Format(statusText, useCaseName);
            statusText = Properties.Resources.UseCasePage_Title;
            ucPage.Title = String.Format(statusText, useCaseName);
            useCasePage = ucPage;
            // Pages are added in this sequence: property page, technology selection, the seven
            // technology pages, then the finish page.
            AddPage(ucPage);

            // Enumerating the iterator creates each technology page once, and the list is complete
            // before the selection page receives it.
            foreach (StorageTechPropertyPage page in YieldStorageTechPropertyPages(useCase))
            {
                storageTechPropertyPageList.Add(page);
            }

            storageTechSelectionPage = new StorageTechSelectionPage(storageTechPropertyPageList);
            storageTechSelectionPage.StatusText = Properties.Resources.TechSelectionPage_StatusText;
            AddPage(storageTechSelectionPage);

            AddStorageTechPropertyPages(storageTechPropertyPageList);

            finishPage = new FinishPage();
            finishPage.StatusText = Properties.Resources.FinishPage_StatusText;
            AddPage(finishPage, true);
        }

        /// <summary>
        /// The type must be a StorageTechPropertyPage with a constructor taking the use case, which
        /// Activator.CreateInstance passes as the single argument.
        /// </summary>
        private StorageTechPropertyPage CreateStorageTechPropertyPage(Type type, string name, IUseCase useCase)
        {
            StorageTechPropertyPage page = Activator.CreateInstance(type, new object[] { useCase }) as StorageTechPropertyPage;
            // Title is the resource name passed in; EnableDisableCompressionOption finds the
            // deduplication page by this Title.
            page.Title = name;
            page.Text = name;
            String statusText = Properties.Resources.TechPage_StatusText;
            page.StatusText = String.Format(statusText, name);
            // A page whose OptionsEnabled is false starts hidden in the wizard.
            page.VisibleInWizard = page.OptionsEnabled;
            return page;
        }

        private void AddStorageTechPropertyPages(IEnumerable<StorageTechPropertyPage> pages)
        {
            SuspendLayout();
            this.wizardStatus.SuspendLayout();

            foreach (StorageTechPropertyPage page in pages)
            {
                AddPage(page);
            }

            ResumeLayout();
            this.wizardStatus.ResumeLayout();
        }

        #region Use case selection page event handlers

        private void UseCaseSelectionPage_UseCaseTypeSelected(object sender, UseCaseTypeSelectionEventArgs args)
        {
            // Move to the next page, because user clicked the link
            Next();
        }

        #endregion
        
        #region WizardPage event handlers

        /// <summary>
        /// Only a Next away from the type selection page does anything here; Back and all other
        /// pages pass through unchanged.
        /// </summary>
        private void HandlePageClosing(PageEventArgs args, bool closingNext)
        {
            // A page is trying to close
            WizardPage page = args.Page;
            if (closingNext && page is UseCaseTypeSelectionPage)
            {
                page.ValidationStatus = WizardStatusPanel.PageValidationStatus.Valid;

                UseCaseTypeSelectionPage usecasePage = page as UseCaseTypeSelectionPage;
                // This is a reference comparison, so going Back and then Next with the same
                // selection keeps the existing pages and their edits, while a different selection
                // discards them.
                if (usecasePage.SelectedUseCase != this.CurrentUseCase)
                {
                    this.CurrentUseCase = usecasePage.SelectedUseCase;

                    // Pages are rebuilt before the compression check, because the check looks up
                    // the new deduplication page in storageTechPropertyPageList. The availability
                    // flag is then set before the engine chooses the dedup defaults that depend on
                    // it.
                    ResetForNewUseCase(this.CurrentUseCase);
                    EnableDisableCompressionOption();

                    //Update the defaults of the Dedupe options based on the compression option.
                    EfficiencyEngine.SetDefaultDedupAndCompressionOptions(this.CurrentUseCase);
                }
            }
        }

        private void WizardPage_ClosingFromNext(object sender, PageEventArgs args)
        {
            HandlePageClosing(args, true);
        }

        private void WizardPage_ClosingFromBack(object sender, PageEventArgs args)
        {
            HandlePageClosing(args, false);
        }

        private void WizardPage_ShowFromNext(object sender, PageEventArgs e)
        {
        }

        private void WizardPage_ShowFromBack(object sender, PageEventArgs e)
        {
        }

        #endregion

        #region Wizard event handlers

        /// <summary>
        /// After a cancel CurrentUseCase reads null, while a finished run leaves the chosen or
        /// edited use case in it.
        /// </summary>
        private void UseCaseWizard_Cancelled(object sender, EventArgs e)
        {
            this.CurrentUseCase = null;
        }

        private void UseCaseWizard_Finished(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from the solution options page's version callback and after a type change. It
        /// needs a current use case and exactly one technology page titled DeDup_Name, since Single
        /// throws on zero or several matches.
        /// </summary>
        private void EnableDisableCompressionOption()
        {
            if (CurrentUseCase != null)
            {
                bool isCompressionOptionAvailable = !EfficiencyEngine.Options.DataONTAPVersion.Equals("Auto") ?
                                                    CommonMath.OntapVersion.FromVersionString(EfficiencyEngine.Options.DataONTAPVersion) >= CommonMath.OntapVersion.FromVersionString("8.0.1") : true;
                CurrentUseCase.WorkloadProvisioningOptions.CompressionOptionAvailable = isCompressionOptionAvailable;

                //Call Enable Disable Compression Option method from the De-Dup property page
                (storageTechPropertyPageList.Where
                    (p => p.Title.Equals(Properties.Resources.DeDup_Name)).Single()
                      as DeDuplicationPropertyPage).EnableDisableCompressionOption(isCompressionOptionAvailable);
            }
        }

        #endregion

        #region Implementation of Disposable pattern

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only on an explicit Dispose, then always lets the base class
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Sets font-based scaling and size and subscribes to Cancelled and Finished; the
        /// constructor runs it before any page is added.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // UseCaseWizard
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(3, 5, 3, 5);
            Name = "UseCaseWizard";
            Size = new Size(643, 489);
            Cancelled += UseCaseWizard_Cancelled;
            Finished += UseCaseWizard_Finished;
            ResumeLayout(false);
        }
        /// <summary>
        /// Lazily yields the seven technology pages in a fixed order, each built for the same use
        /// case. The DeDup_Name page must stay in this sequence for the compression toggle to find
        /// it.
        /// </summary>
        private IEnumerable<StorageTechPropertyPage> YieldStorageTechPropertyPages(IUseCase useCase)
        {
            yield return CreateStorageTechPropertyPage(typeof(SnapShotPropertyPage), Properties.Resources.SnapShot_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(SnapMirrorPropertyPage), Properties.Resources.SnapMirror_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(SnapVaultPropertyPage), Properties.Resources.SnapVault_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(ClonesPropertyPage), Properties.Resources.Clone_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(DiskChoicePropertyPage), Properties.Resources.SATA_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(DeDuplicationPropertyPage), Properties.Resources.DeDup_Name, useCase);
            yield return CreateStorageTechPropertyPage(typeof(ThinProvisioningPropertyPage), Properties.Resources.ThinProv_Name, useCase);
        }
    }
}
