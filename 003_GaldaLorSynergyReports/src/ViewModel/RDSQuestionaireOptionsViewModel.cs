/*
 * Lets the user pick RDS questionnaire packages (one per template worksheet) and the
 * qualifications inside them, then writes a trimmed copy of the Excel template. Reading Packages
 * loads the template workbook from disk and builds one Package per visible worksheet, with
 * qualifications read from column A. Changing any package's IsSold raises a SelectedPackages
 * notification. Generate reloads the template, hides the worksheets of unselected packages and the
 * rows of unchecked qualifications, and saves the result where the user chooses. Packages must be
 * read before Generate, or SelectedPackages stays empty and every worksheet is hidden.
 */
#pragma warning disable 1591
#pragma warning disable 419

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.Model;
using GaldaLor.Synergy.Reports.Util;
using Aspose.Cells;
using System.Windows;
using System.Windows.Forms;

namespace GaldaLor.Synergy.Reports.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class RDSQuestionaireOptionsViewModel
    {
        private const string RDS_DISCOVERY_QUESTIONAIRRE_FILE_NAME = "RDS+ Discovery Questionnaire.xls";
        private const string RDS_QUESTIONAIRE_SUGGESTED_FILE_NAME = "RDS+ Discovery Questionnaire";

        /// <summary>
        /// Replaced with a new list on each Packages read; SelectedPackages filters this field, so
        /// it reflects only the packages from the latest read.
        /// </summary>
        private List<Package> packages;
        /// <summary>
        /// Reassigned by every Worksheets read, so each read discards earlier visibility and row
        /// changes and starts again from the template file.
        /// </summary>
        private Workbook workbook;
        private IEnumerable<Worksheet> worksheets;        

        public Project Project {get; private set;}

        public ScenarioMetadata Scenario {get; private set;}

        public ScenarioModel Model {get; private set;}

        public IEnumerable<Package> Packages
        {
            get
            {
                // Rebuilds the packages and reloads the workbook on every read, so a binding that
                // re-reads this property gets new Package objects and loses their IsSold and
                // IsChecked state.
                packages = new List<Package>();
                Worksheets.ToList().ForEach(sheet => {
                    Package package = new Package
                    {
                        Name = sheet.Name,
                        Qualifications = GetQualifications(sheet)
                    };
                    package.PropertyChanged += OnPackagePropertyChanged;
                    packages.Add(package);
                });
                return packages;
            } 
        }

        private IEnumerable<Worksheet> Worksheets
        {
            get
            {
                string filename = Path.Combine(GetTemplateDirectory, RDS_DISCOVERY_QUESTIONAIRRE_FILE_NAME);
                workbook = new Workbook(filename);
                // The query is lazy, so it filters by IsVisible each time it is enumerated; once
                // Generate changes visibility, the worksheets field yields only the sheets left
                // visible.
                worksheets = workbook.Worksheets.Cast<Worksheet>().Where(sheet => sheet.IsVisible && !sheet.Name.Equals("Site Info") && !sheet.Name.Equals("Title"));
                return worksheets;
            }
        }

        public ObservableCollection<Package> SelectedPackages
        {
            get
            {
                // Before Packages has been read there is nothing to select, so an empty collection
                // is returned rather than null.
                if (packages == null)
                {
                    return new ObservableCollection<Package>();
                }
                else
                {
                    return new ObservableCollection<Package>(packages.Where(package => package.IsSold));
                }
            }
        }

        private IEnumerable<Qualification> GetQualifications(Worksheet sheet)
        {
            List<Qualification> qualifications = new List<Qualification>();
            ReadRangeFromWorksheetAndMakeNecessaryChanges(sheet, qualifications, false);
            return qualifications;
        }

        private string GetTemplateDirectory
        {
            get
            {
                // LocalPath unescapes the escaped code base, giving a usable file path to the
                // assembly's folder.
                var executingAssemblyPath = new Uri(GetType().Assembly.EscapedCodeBase);
                var assemblyLocation = Path.GetDirectoryName(executingAssemblyPath.LocalPath);

                return Path.Combine(assemblyLocation, "DocumentTemplates");
            }
        }

        private void OnPackagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast is checked at runtime, so the class must implement
            // IHaveOnPropertyChangedMethod there.
            if (e.PropertyName == "IsSold")
            {
                ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("SelectedPackages");
            }
        }

        #region public bindings

        public Contact Contact { get; set;}

        public Email Email {get; set;}

        public ComposableCommand GenerateCommand {get; private set;}

        public ComposableCommand CancelCommand { get; private set; }

        public ComposableCommand CloseDialogBox { get; set;}

        private void Generate()
        {
            LogReportGeneratedMetric();

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = "Save RDS Questionnaire Document",
                Filter = "Excel Workbook (*.xls)|*.xls"
            };

            // The default folder comes from the project and scenario name and only seeds the
            // dialog's starting directory.
            string reportOutputPath = GaldaLor.Synergy.Reports.Util.Util.CreateDefaultOutputLocation(Project, Scenario.Name, "RDS_Questionnaire");
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.InitialDirectory = reportOutputPath;

            string fileSuggestion = RDS_QUESTIONAIRE_SUGGESTED_FILE_NAME;
                saveFileDialog.FileName = fileSuggestion;
            
            // fileSuggestion is a non-empty constant, so this branch is always taken.
            if (!string.IsNullOrEmpty(fileSuggestion))
            {
                try
                {
                    // hiding worksheets that weren't selected by the user
                    Worksheets.ToList().ForEach(sheet => sheet.IsVisible = SelectedPackages.Where(package => package.Name.Equals(sheet.Name)).Count() > 0);
                    
                    // hiding rows of unchecked qualifications in the selected worksheets
                    SelectedPackages.ToList().ForEach(package =>
                    {
                        // Only unchecked qualifications are passed on, because in hide mode every
                        // row naming one of them is hidden.
                        List<Qualification> qualifications = package.Qualifications.Where(q => !q.IsChecked).ToList();
                        // The lookup runs on the workbook just reloaded by the Worksheets read
                        // above, where the selected sheets have been left visible.
                        Worksheet sheet = worksheets.Where(worksheet => worksheet.Name.Equals(package.Name)).SingleOrDefault();
                        ReadRangeFromWorksheetAndMakeNecessaryChanges(sheet, qualifications, true);
                        // Column A holds the qualification names used for matching; it is hidden
                        // only in the saved output.
                        sheet.Cells.HideColumn(0);
                    });

                    // All edits are made before the dialog opens; if it is cancelled nothing is
                    // written, and the next Generate reloads the template anyway.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        reportOutputPath = Path.GetDirectoryName(saveFileDialog.FileName);
                        // Index 1 is an absolute workbook index, which can include the excluded or
                        // hidden sheets.
                        workbook.Worksheets.ActiveSheetIndex = 1;
                        workbook.Save(saveFileDialog.FileName);

                        // open explorer window in that location
                        Process.Start("explorer.exe", reportOutputPath);
                    }
                }
                catch (IOException)
                {
                    // IOException is caught before the general handler, so a locked target file
                    // gets its own message.
                    System.Windows.MessageBox.Show("Cannot save document because another process (probably Microsoft Excel) already has this file open.", 
                        "Output Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show("The system cannot produce the output. Please try again. If the problem persists, please contact Synergy support team.", 
                        "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// In collect mode (hideRow false) the method adds each distinct qualification name to the
        /// list; in hide mode it hides every row that names any qualification in the list.
        /// </summary>
        private void ReadRangeFromWorksheetAndMakeNecessaryChanges(Worksheet sheet, List<Qualification> qualifications, bool hideRow)
        {
            // A2:A500 gives 499 rows; entries below row 500 are never read.
            Range range = sheet.Cells.CreateRange("A2", "A500");
            for (int i = 0; i < range.RowCount; i++)
            {
                Object value = range[i, 0].Value;
                if( value != null )
                {
                    // Cells holding "Qualification" are skipped as column headings.
                    if (!value.Equals("Qualification"))
                    {
                        // A cell such as "A+B" yields "A" and "B"; in hide mode the row is hidden
                        // if either one is unchecked.
                        string[] quals = value.ToString().Split('+');
                        foreach (Object q in quals)
                        {
                            if (hideRow)
                            {
                                if (qualifications.Where(qual => qual.Name.Equals(q)).Count() > 0)
                                {
                                    // Row gives the cell's absolute row in the sheet, not the
                                    // offset i within the range.
                                    sheet.Cells.HideRow(range[i, 0].Row);
                                }
                            }
                            else
                            {
                                // The duplicate check means a name repeated across rows appears
                                // once in the package.
                                if (qualifications.Where(qu => qu.Name.Equals(q.ToString())).Count() == 0)
                                {
                                    qualifications.Add(new Qualification { Name = q.ToString() });
                                }
                            }
                        }
                    }
                }
            }
        }

        private void Cancel()
        {
            // CloseDialogBox is set from outside, and cancelling does nothing if it has not been
            // set.
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }
        #endregion

        /// <summary>
        /// Generate ignores the returned value, so a failed log does not stop the document from
        /// being produced.
        /// </summary>
        private bool LogReportGeneratedMetric()
        {
            return Reports.Util.Util.LogReportGenerated(ReportGeneratedMetric.ReportType.CoverPage_Report, Model, "com.galdalor.pelnevan.synergy.SynergyApp");
        }

        public RDSQuestionaireOptionsViewModel(Project project, ScenarioMetadata scenario, ScenarioModel model)
        {
            Project = project;
            Scenario = scenario;
            Model = model;

            // The commands are built once here, and the view binds to them as Generate and Cancel.
            GenerateCommand = new ComposableCommand(Generate);
            CancelCommand = new ComposableCommand(Cancel);
        }

    }
} 
