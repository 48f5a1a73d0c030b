/*
 * Runs the dialog that gathers report settings and then exports the scenario report in the
 * background. Assigning EnvironmentalCalculator copies voltage, result type, unit, cabinet and
 * weight units into a separate report calculator, and later selections change only that copy. The
 * OK command builds an ExportDataToPPT from that calculator, the cabinet, software and service
 * selections, and keeps its engine, file name and file type. If templates exist, GeneratePPT locks
 * the settings, shows progress and starts a BackgroundWorker that calls the engine steps in a
 * fixed order. On success the worker's completion handler selects the file in Explorer and closes
 * the dialog through the injected CloseDialogBox command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.PowerpointExporter.Utility;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ExportPPTViewModel
    {
        #region private & public variables

        /// <summary>
        /// The constructor makes index 1 (220) the default voltage.
        /// </summary>
        private int[] lineVoltages = new int[] { 110, 220 };
        private int lineVoltage;
        private string resultType;
        private string resultUnit;
        private readonly ScenarioModel scenarioModel;
        private readonly Project project;
        private readonly ScenarioMetadata scenario;
        /// <summary>
        /// The constructor makes index 0, "Typical Case", the default.
        /// </summary>
        private readonly string[] resultTypes = new string[] { "Typical Case", "Worst Case" };
        /// <summary>
        /// Initialize creates a new worker on each call and keeps it here so ShowProgress can
        /// report through it.
        /// </summary>
        private BackgroundWorker backGround;
        /// <summary>
        /// Set only in OKButtonPressed before the worker starts; DoWork reads it from the worker
        /// thread.
        /// </summary>
        private GaldaLor.Synergy.PowerpointExporter.Utility.ExportPPTEngine engine;
        private string fileName;
        private FileType fileType;
        private int currentProgress;
        private string currentContent;

        private EnvironmentalCalculator environmentalCalculator;
        /// <summary>
        /// Null until EnvironmentalCalculator is assigned; the ResultType and ResultUnit setters
        /// write into it.
        /// </summary>
        private EnvironmentalCalculator environmentalCalculatorForReport;

        #endregion private & public variables

        #region public properties

        public CabinetViewModel CabinetViewModel
        {
            get;
            private set;
        }

        public SoftwareLicenseViewModel SoftwareLicenseViewModel
        {
            get;
            private set;
        }

        public ServiceLevelViewModel ServiceLevelViewModel
        {
            get;
            private set;
        }

        public EnvironmentalCalculator EnvironmentalCalculator
        {
            get { return this.environmentalCalculator; }
            // Order matters: LineVoltage runs first, while the report calculator may still be
            // null, so its guard skips the forward. CreateEnvironmentalSummaryForReport then reads
            // the new voltage. ResultType and ResultUnit come last because their setters write
            // into the calculator just created. Example: value.LineVoltage 110 sets the field to
            // 110, and the new report calculator starts at 110.
            set
            {
                this.environmentalCalculator = value;

                // Bind the lineVoltage removing the Route to sets of behavior below
                this.LineVoltage = value.LineVoltage;

                // Initialize a new environmental calculator to store parameters for use in report
                this.CreateEnvironmentalSummaryForReport(value);
                this.ResultType = value.ResultType;

                //Update the result unit.
                this.ResultUnit = value.ResultUnit;
            }
        }

        /// <summary>
        /// Writes the fields directly to reset the text and percentage. The handlers are attached
        /// before RunWorkerAsync so no progress report is missed. ProgressChanged and
        /// RunWorkerCompleted run on the thread that started the worker, normally the UI thread.
        /// </summary>
        public void Initialize()
        {
            this.currentContent = "Initialization Progress: ";
            this.currentProgress = 0;
            this.backGround = new BackgroundWorker();
            this.backGround.WorkerReportsProgress = true;
            this.backGround.WorkerSupportsCancellation = true;
            this.backGround.DoWork += new DoWorkEventHandler(Background_DoWork);
            this.backGround.ProgressChanged += new ProgressChangedEventHandler(BackGround_ProgressChanged);
            this.backGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackGround_RunWorkerCompleted);
            this.backGround.RunWorkerAsync();
        }

        private void BackGround_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is the message given to ShowProgress; the empty first message leaves only
            // the prefix.
            this.CurrentContent = string.Format("Initialization Progress: {0}", e.UserState as string);
            this.CurrentProgress = e.ProgressPercentage;
        }

        private void BackGround_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and is shown to the user, and
            // the settings are unlocked again. Explorer is then not opened and the dialog stays open.
            if (e.Error != null)
            {
                this.IsProgressVisible = false;
                this.IsConfigEnabled = true;
                MessageBox.Show("An error occurred while generating the PowerPoint.  " + e.Error.Message, "Error Generating PowerPoint", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // "/select," opens the containing folder with the file highlighted; the quotes keep
            // paths with spaces intact.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + this.fileName + "\"");
            this.CloseLoginDialogBox();
        }


        /// <summary>
        /// Runs on the worker thread. LoadPPT must come first because the later steps build on the
        /// loaded templates. Progress moves through fixed marks: 0, 10, 35, 45, 75, 80, 95, 100.
        /// </summary>
        private void Background_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.ShowProgress(string.Empty, 0);
                //load the templates
                this.ShowProgress("Loading Template and Resource Powerpoints", 10);
                this.engine.LoadPPT();

                // generate power table
                this.ShowProgress("Generating Power Consumption Table", 35);
                this.engine.GeneratePowerConsumptionTables();

                //generate drawing concepts
                this.ShowProgress("Generating Drawing Concepts", 45);
                this.engine.GenerateDrawingConcept();

                this.ShowProgress("Setting Up Bill of Materials", 75);
                this.engine.CopySummaries();

                this.ShowProgress("Writing to File", 80);
                // Any file type other than PowerPoint is written as PDF.
                if (this.fileType == FileType.PowerPoint)
                {
                    //this saves the copy of the ppt with the desired file name.
                    this.engine.ExportToPPT(this.fileName);
                }
                else
                {
                    this.engine.ExportToPDF(this.fileName);
                }

                this.ShowProgress("Finishing Touches", 95);
                this.ShowProgress("Finished", 100);
            }
            catch (Exception ex)
            {
                // The worker catches this exception and passes it to BackGround_RunWorkerCompleted
                // as e.Error.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds a new calculator from the same scenario model, project and metadata. Voltage,
        /// result type and unit come from this view model's current values. The preferred cabinet
        /// and weight units come from the main calculator.
        /// </summary>
        private void CreateEnvironmentalSummaryForReport(EnvironmentalCalculator mainEnvironmentalCalculator)
        {
            //Replicate a new environmental calculator
            this.environmentalCalculatorForReport = new EnvironmentalCalculator(scenarioModel, project, scenario);
            //Update its line voltage
            this.environmentalCalculatorForReport.LineVoltage = this.LineVoltage;
            this.environmentalCalculatorForReport.ResultType = this.ResultType;
            this.environmentalCalculatorForReport.ResultUnit = this.ResultUnit;

            //Copy the selected Cabinet
            this.environmentalCalculatorForReport.Model.PreferredCabinet = mainEnvironmentalCalculator.Model.PreferredCabinet;
            //Update its attachments
            this.environmentalCalculatorForReport.PreferredCabinetMaxWeightUnit = mainEnvironmentalCalculator.PreferredCabinetMaxWeightUnit;
            this.environmentalCalculatorForReport.PreferredCabinetWeightUnit = mainEnvironmentalCalculator.PreferredCabinetWeightUnit;
        }

        private void ShowProgress(string message, double percentage)
        {
            // Math.Floor then the cast drop fractions, so 37.9 reports 37. ReportProgress needs
            // WorkerReportsProgress, which Initialize sets to true.
            this.backGround.ReportProgress((int)Math.Floor(percentage), message);
        }

        public int CurrentProgress
        {
            get { return currentProgress; }
            private set
            {
                currentProgress = value;
            }
        }

        public string CurrentContent
        {
            get { return this.currentContent; }
            private set
            {
                this.currentContent = value;
            }
        }

        /// <summary>
        /// Supplied by the host; if it stays null, closing the dialog does nothing.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }

        public ComposableCommand OKButtonCommand { get; private set; }

        public ComposableCommand CancelButtonCommand { get; private set; }


        /// <summary>
        /// Reads the report calculator, so EnvironmentalCalculator must have been assigned before
        /// OK is pressed.
        /// </summary>
        private void OKButtonPressed()
        {
            ExportDataToPPT exportDataToPPTManager;
            //If cabinet table is not enabled, export only the cabinet number systems
            if (!this.CabinetViewModel.IsTableEnabled)
            {
                // Builds a separate list, so CabinetViewModel.StorageSystems is left unchanged. A
                // system with 3 cabinets appears here with SystemCabinets 0, keeping only its name
                // and rack units.
                List<CabinetPlaceholder> cabinets = new List<CabinetPlaceholder>();
                foreach (CabinetPlaceholder cabinet in this.CabinetViewModel.StorageSystems)
                {
                    CabinetPlaceholder newInstance = new CabinetPlaceholder();
                    newInstance.RackUnits = cabinet.RackUnits;
                    newInstance.Name = cabinet.Name;
                    newInstance.SystemCabinets = 0;
                    cabinets.Add(newInstance);
                }

                exportDataToPPTManager = new ExportDataToPPT(this.environmentalCalculatorForReport, this.scenarioModel, this.SoftwareLicenseViewModel.GetSoftwares(), this.ServiceLevelViewModel.GetService(), cabinets);
            }
            else
            {
                exportDataToPPTManager = new ExportDataToPPT(this.environmentalCalculatorForReport, this.scenarioModel, this.SoftwareLicenseViewModel.GetSoftwares(), this.ServiceLevelViewModel.GetService(), this.CabinetViewModel.StorageSystems);
            }
            //Export logic is inside.
            exportDataToPPTManager.ExportDataToFile();
            //Make copies available at the top level.
            this.engine = exportDataToPPTManager.Engine;
            this.fileName = exportDataToPPTManager.FileName;
            this.fileType = exportDataToPPTManager.FileType;

            // If the export step yields no engine or no file name, nothing else happens and the
            // dialog stays open for another try.
            if (this.engine != null && this.fileName != null)
            {
                if (this.engine.CheckTemplatesExist())
                {
                    this.GeneratePPT();
                }
                else
                {
                    // The settings stay enabled and the progress stays hidden, because GeneratePPT
                    // was never reached.
                    MessageBox.Show("An error occurred while generating the PowerPoint.  Can't find template files.", "Error Generating PowerPoint", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        private void CancelButtonPressed()
        {
            this.CloseLoginDialogBox();
        }

        /// <summary>
        /// Expects engine and fileName to be set already, as OKButtonPressed does. The flags change
        /// before the worker starts, so the settings are locked for the whole run.
        /// </summary>
        public void GeneratePPT()
        {
            this.IsProgressVisible = true;
            this.IsConfigEnabled = false;
            this.Initialize();
        }

        public bool IsProgressVisible
        {
            get;
            private set;
        }

        public bool IsConfigEnabled
        {
            get;
            private set;
        }

        public List<int> LineVoltages
        {
            get;
            private set;
        }

        public List<string> ResultTypes
        {
            get;
            private set;
        }

        public List<string> ResultUnits
        {
            get;
            private set;
        }

        public int LineVoltage
        {
            get { return this.lineVoltage; }
            set
            {
                // The equality check skips needless writes. The report calculator is updated only
                // once it exists.
                if (this.lineVoltage != value)
                {
                    this.lineVoltage = value;
                    if (this.environmentalCalculatorForReport != null)
                    {
                        this.environmentalCalculatorForReport.LineVoltage = value;
                    }
                }
            }
        }

        public string ResultType
        {
            get { return this.resultType; }
            set
            {
                // No null guard here, unlike LineVoltage, so a new value needs the report
                // calculator to exist already.
                if (this.resultType != value)
                {
                    this.resultType = value;
                    this.environmentalCalculatorForReport.ResultType = value;
                }
            }
        }

        public string ResultUnit
        {
            get { return this.resultUnit; }
            set
            {
                if (this.resultUnit != value)
                {
                    this.resultUnit = value;
                    this.environmentalCalculatorForReport.ResultUnit = value;
                }
            }
        }

        #endregion public properties

        /// <summary>
        /// The defaults are written to the fields, not the properties, because the ResultType and
        /// ResultUnit setters would write into the report calculator, which does not exist yet.
        /// </summary>
        public ExportPPTViewModel(ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario)
        {
            this.scenarioModel = scenarioModel;
            this.project = project;
            this.scenario = scenario;

            this.CabinetViewModel = new CabinetViewModel(scenarioModel);
            this.SoftwareLicenseViewModel = new SoftwareLicenseViewModel();
            this.ServiceLevelViewModel = new ServiceLevelViewModel();

            this.LineVoltages = new List<int>(this.lineVoltages);
            this.ResultTypes = new List<string>(this.resultTypes);
            
            this.ResultUnits = new List<string>(new string[] { "English", "Metric" });
            
            this.lineVoltage = this.lineVoltages[1];
            this.resultType = this.resultTypes[0];
            // The starting unit comes from the "ResultUnits" application option rather than the
            // first entry of ResultUnits.
            this.resultUnit = SynergySettings.Instance.GetOptionValue("ResultUnits");

            this.IsProgressVisible = false;
            this.IsConfigEnabled = true;

            // Commands are created last, after all state they read has been set.
            this.AttachCommands();
        }

        private void AttachCommands()
        {
            this.OKButtonCommand = new ComposableCommand(this.OKButtonPressed);
            this.CancelButtonCommand = new ComposableCommand(this.CancelButtonPressed);
        }

        private void CloseLoginDialogBox()
        {
            // Closes the dialog on both cancel and a finished export.
            if (this.CloseDialogBox != null)
            {
                this.CloseDialogBox.Execute(null);
            }
        }
    }
}
