/*
 * Drives the export dialog that turns a scenario into a PowerPoint or PDF file. The OK command
 * gathers the environmental summary, software, service and cabinet choices into an
 * ExportDataToPPT, then takes its engine, file name and file type. It checks the templates and
 * then starts GeneratePPT, which locks the options, shows progress and starts a BackgroundWorker.
 * The worker's DoWork runs the engine steps in a fixed order and reports percentages that update
 * CurrentContent and CurrentProgress. On completion the file is selected in Explorer and the
 * dialog closed, or on error a message is shown and the options are unlocked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.PowerpointExporter.Utility;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class ExportPPTViewModel
    {
        #region Fields

        /// <summary>
        /// These option lists are copied into LineVoltages, ResultTypes and ResultUnits, and the
        /// constructor picks its defaults from them by index, so reordering an array changes the
        /// default.
        /// </summary>
        private int[] lineVoltages = { 110, 220 };
        private string[] resultTypes = { "Typical Case", "Worst Case" };
        private string[] resultUnits = { "English", "Metric" };

        private int lineVoltage;
        private string resultType;
        private string resultUnit;

        private ScenarioModel scenarioModel;
        private Project project;
        private ScenarioMetadata scenario;
 
        private BackgroundWorker backGround;
     
        /// <summary>
        /// engine, fileName and fileType are set by OKButtonPressed before the worker starts, and
        /// are then read by Background_DoWork and the completion handler.
        /// </summary>
        private ExportPPTEngine engine;
        private String fileName;
        private FileType fileType;
        private int currentProgress;
        private string currentContent;

        #endregion

        #region CTOR

        public ExportPPTViewModel(ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario)
        {

            this.scenarioModel = scenarioModel;
            this.project = project;
            this.scenario = scenario;
         
            CabinetViewModel = new CabinetViewModel(scenarioModel);
            SoftwareLicenseViewModel = new SoftwareLicenseViewModel();
            ServiceLevelViewModel = new ServiceLevelViewModel();

            LineVoltages = new List<int>(lineVoltages);
            ResultTypes = new List<string>(resultTypes);
            ResultUnits = new List<string>(resultUnits); 
           
            // Index 1 gives 220 volts, and index 0 gives Typical Case and English. The fields are
            // assigned directly, so no property setter runs here.
            lineVoltage = lineVoltages[1];
            resultType = resultTypes[0];
            resultUnit = resultUnits[0];

            // Progress stays hidden and the options stay editable until an export starts;
            // GeneratePPT and the error branch of the completion handler switch these flags.
            IsProgressVisible = false;
            IsConfigEnabled = true;

            AttachCommands();
        }

        #endregion

        #region Public Methods

        public CabinetViewModel CabinetViewModel { get; private set; }
        public SoftwareLicenseViewModel SoftwareLicenseViewModel { get; private set; }
        public ServiceLevelViewModel ServiceLevelViewModel { get; private set; }
        
        public void Initialize()
        {
            //populate content text work & progress
            currentContent = "Initialization Progress: ";
            currentProgress = 0;

            //setup background task
            backGround = new BackgroundWorker();
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is
            // true, so ShowProgress depends on this flag.
            backGround.WorkerReportsProgress = true;
            backGround.WorkerSupportsCancellation = true;
            
            //load and assign methods to call
            backGround.DoWork += new DoWorkEventHandler(Background_DoWork);
            // All three handlers are attached before RunWorkerAsync, so no progress or completion
            // event is raised before it has a subscriber.
            backGround.ProgressChanged += new ProgressChangedEventHandler(BackGround_ProgressChanged);
            backGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackGround_RunWorkerCompleted);

            //run worker asychronously
            backGround.RunWorkerAsync();    
        }

        #endregion

        #region Private Methods

        private void BackGround_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState carries the message passed to ShowProgress; the first report passes
            // string.Empty, so only the prefix is shown.
            CurrentContent = string.Format("Initialization Progress: {0}", (e.UserState as String));
            CurrentProgress = e.ProgressPercentage;
        }

        private void BackGround_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error holds the exception rethrown by Background_DoWork, whose message matches the
            // one thrown by the engine.
            if (e.Error != null)
            {
                // The failure is shown to the user and the options are unlocked again. The return
                // leaves the method, so the dialog is not closed and Explorer is not opened when
                // the export fails.
                System.Windows.MessageBox.Show("An error occurred while generating the PowerPoint.  " + e.Error.Message,
                    "Error Generating PowerPoint",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
                IsProgressVisible = false;
                IsConfigEnabled = true;
                OnPropertyChanged("IsProgressVisible");
                OnPropertyChanged("IsConfigEnabled");
                return;
            }
            else
            {
                //bring file explorer instance forward
                System.Diagnostics.Process.Start("explorer.exe", "/select," + fileName);
            }
            //close dialog box on completion
            CloseLoginDialogBox();
        }
            
         //background method to generate the export file.
        private void Background_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
              
                // This first report uses 0, the value Initialize reset, so only CurrentContent
                // raises a change while CurrentProgress stays silent.
                this.ShowProgress(string.Empty, 0);

           
                //load templates.
                this.ShowProgress("Loading Template and Resource Powerpoints", 10);
                // The engine runs in this order: load templates, build power tables, drawing
                // concepts, copy summaries, then export. The percentages only mark these steps and
                // do not measure work.
                engine.LoadPPT();

                //generate power consumption tables
                this.ShowProgress("Generating Power Consumption Table", 35);
                engine.GeneratePowerConsumptionTables();

                //Generate drawing concepts
                this.ShowProgress("Generating Drawing Concepts", 45);

                engine.GenerateDrawingConcept();
                
                //Set up bill of materials
                this.ShowProgress("Setting Up Bill of Materials", 75);

                engine.CopySummaries();
                
                //Write To File
                this.ShowProgress("Writing to File", 80);

                // Any file type other than FileType.PPT goes to ExportToPDF.
                if (fileType == FileType.PPT)
                {
                    engine.ExportToPPT(fileName);
                }
                else {
                    engine.ExportToPDF(fileName);
                }

                // 95 and 100 are reported back to back after the export call returns.
                this.ShowProgress("Finishing Touches", 95);
                this.ShowProgress("Finished", 100);
            }
            catch (Exception ex)
            {
                // Rethrowing hands the failure to RunWorkerCompleted as e.Error with the same
                // message, keeping the caught exception as its inner exception.
                throw new Exception(ex.Message,ex);
            }
        }

        private void ShowProgress(string message, double percentage)
        {
            // The double is floored before the int cast, so 44.9 would become 44; the message
            // travels as UserState.
            backGround.ReportProgress((int)Math.Floor(percentage), message);
        }

        public int CurrentProgress
        {
            get { return currentProgress; }
            private set
            {
                // A change is raised only when the value differs, unlike CurrentContent, which
                // raises one on every set.
                if (currentProgress != value)
                {
                    currentProgress = value;
                    OnPropertyChanged("CurrentProgress");
                }
            }
        }

        public string CurrentContent
        {
            get { return currentContent; }
            private set { currentContent = value; OnPropertyChanged("CurrentContent"); }
        }

        private EnvironmentalCalculator CreateEnvironmentalSummary()
        {
            // LineVoltage is read from the field while the other two go through their getters;
            // both return the stored values.
            EnvironmentalCalculator summary = 
                new EnvironmentalCalculator(scenarioModel, project, scenario)
                {
                    LineVoltage = this.lineVoltage,
                    ResultType = this.ResultType,
                    ResultUnit = this.ResultUnit
                };

            return summary;
        }

        //command executed to close the dialog box
        public ComposableCommand CloseDialogBox { get; set; }
        //backing value for the public OKButtonCommand ComposableCommand property
        public ComposableCommand OKButtonCommand { get; private set; }

        //backing value for the public CancelButtonCommand ComposableCommand property
        public ComposableCommand CancelButtonCommand { get; private set; }

        // OK Button Command
        private void OKButtonPressed()
        {
            
            // When the cabinet table is disabled, copies with SystemCabinets set to zero are
            // passed instead of the live storage systems.
            var exportDataToPPT =
            //Source user view model
            new ExportDataToPPT(CreateEnvironmentalSummary(),   
                                scenarioModel,
                                this.SoftwareLicenseViewModel.GetSoftwares(),   
                                this.ServiceLevelViewModel.GetService(),
                                IsCabinetTableDisabled()
                                    ?GetCabinetPlaceholder(): this.CabinetViewModel.StorageSystems);
            exportDataToPPT.ExportDataToFile();
            //grab values

            engine = exportDataToPPT.Engine;
            // If either engine or fileName comes back null, the command ends here with no message
            // and no export.
            fileName = exportDataToPPT.FileName;
            fileType = exportDataToPPT.FileType;

            //do generatePPT if both are not null
            if (engine != null && fileName != null)
            {
                //check templates first
                if (engine.CheckTemplatesExist())
                {
                    // GeneratePPT returns as soon as the worker is started, and the export
                    // continues in the background.
                    GeneratePPT();

                }
                else
                {
                    // A missing template shows an error but leaves the options enabled and the
                    // dialog open.
                    System.Windows.MessageBox.Show("An error occurred while generating the PowerPoint.  Can't find template files.",
                        "Error Generating PowerPoint",
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                }
            }
        }

        private bool IsCabinetTableDisabled()
        {
            return !this.CabinetViewModel.IsTableEnabled;
        }

        private List<CabinetPlaceholder> GetCabinetPlaceholder()
        {
            var cabinetPlaceholders = new List<CabinetPlaceholder>();
            // Every item must be a CabinetPlaceholder, since the foreach casts each element and
            // throws InvalidCastException otherwise. New objects are built so the view model's own
            // entries keep their SystemCabinets value.
            foreach (CabinetPlaceholder item in this.CabinetViewModel.StorageSystems)
            {
                var cabinetPlaceholder = new CabinetPlaceholder();
                cabinetPlaceholder.RackUnits = item.RackUnits;
                cabinetPlaceholder.Name = item.Name;
                cabinetPlaceholder.SystemCabinets = 0;
                cabinetPlaceholders.Add(cabinetPlaceholder);
            }
            return cabinetPlaceholders;
        }

        // Cancel Button Command
        private void CancelButtonPressed()
        {
            // Closes the dialog without building an export.
            CloseLoginDialogBox();
        }

        // Attach OKButtonCommand and CancelButtonCommand to implementation methods
        private void AttachCommands()
        {
            OKButtonCommand = new ComposableCommand(OKButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }

        #endregion

        #region Properties

        public bool IsProgressVisible { get; private set; }

        public bool IsConfigEnabled { get; private set; }

        public List<int> LineVoltages { get; private set; }
        public List<string> ResultTypes { get; private set; }
        public List<String> ResultUnits { get; private set; }

        /// <summary>
        /// These setters store a value only when it differs and raise no change themselves;
        /// CreateEnvironmentalSummary reads the stored values when OK is pressed.
        /// </summary>
        public int LineVoltage
        {
            get { return lineVoltage; }
            set
            {
                if (lineVoltage != value)
                {
                    lineVoltage = value;
                   
                }
            }
        }

        public string ResultType
        {
            get { return resultType; }
            set
            {
                if (resultType != value)
                {
                    resultType = value;
                  

                }
            }
        }

        public string ResultUnit
        {
            get { return resultUnit; }
            set
            {
                if (resultUnit != value)
                {
                    resultUnit = value;
                    
                }
            }
        }
        #endregion
        private void CloseLoginDialogBox()
        {
            // CloseDialogBox has a public setter and is not assigned in this class; while it is
            // null, closing does nothing and the dialog stays open.
            if (CloseDialogBox != null)
            {
              
 
                CloseDialogBox.Execute(null);
            }
        }


        public void GeneratePPT()
        {
            // The options stay locked for the whole run and are unlocked again only by the error
            // branch of the completion handler, since success closes the dialog.
            IsProgressVisible = true;
            IsConfigEnabled = false;
            // The unwoven aspect raises nothing for the progress area and the locked options.
            OnPropertyChanged("IsProgressVisible");
            OnPropertyChanged("IsConfigEnabled");
            // Initialize relies on engine, fileName and fileType already being set by
            // OKButtonPressed.
            Initialize();
        }

    }
}
