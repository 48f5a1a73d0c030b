/*
 * Fills the report spreadsheet. When at least one storage system has been set, the template is
 * opened read-only from disk and its formulas are recalculated. The workbook, systems, customer
 * name and both energy costs are then handed to the report engine, whose Create call writes into
 * that same workbook instance, which is returned. The template location starts under the
 * application base folder and is normalised by GetTemplatePath just before opening; that also
 * overwrites the stored path. Both cost fields start as NaN, so the engine receives NaN for any
 * cost the caller never assigned.
 */
using Aspose.Cells;
using GaldaLor.Synergy.SEA.Model;
using GaldaLor.Synergy.SEA.ReportEngine;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace GaldaLor.Synergy.SEA.ReportGenerator
{
    public class GenerateReport
    {
        /// <summary>
        /// Template Path.
        /// </summary>
        private string templatepath = AppDomain.CurrentDomain.BaseDirectory + @"\plugins\Storage Efficiency Analyzer\DocumentTemplates\modeler_Template.xlsx";

        /// <summary>
        /// Gets or sets the template path.
        /// </summary>
        /// <value>
        /// The template path.
        /// </value>
        public string TemplatePath
        {
            get { return templatepath; }
            set { templatepath = value; }
        }

        /// <summary>
        /// The _stream
        /// </summary>
        private FileStream _stream;

        /// <summary>
        /// Gets or sets the storage systems.
        /// </summary>
        /// <value>
        /// The storage systems.
        /// </value>
        public ObservableCollection<StorageSystem> StorageSystems { get; set; }

        /// <summary>
        /// The _work book
        /// </summary>
        private Workbook _workBook = new Workbook();

        /// <summary>
        /// Returns the workbook with all the details.
        /// </summary>
        /// <returns>A workbook with the report.</returns>
        public Workbook GetReport()
        {
            // With an empty collection no template is read, and the blank workbook created with
            // the object is returned. StorageSystems must be assigned before this call, because a
            // null collection throws here.
            if (StorageSystems.Count == 0)
            {
                return _workBook;
            }

            // Read access with FileShare.Read lets other readers keep the template open at the
            // same time.
            _stream = new FileStream(GetTemplatePath(), FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                _workBook.Open(_stream);

                // Template formulas are evaluated before the engine starts filling cells.
                _workBook.CalculateFormula(true);
                ReportEngine.ReportEngine reportEngine = new ReportEngine.ReportEngine(_workBook, StorageSystems) { StorageSystems = StorageSystems, ReportWorkBook = _workBook, CustomerName = CustomerName, CostOfKWPerHour = CostPerKW, CostIfTherm = CostPerTherm  };

                ////Fire process
                reportEngine.Create();

                return _workBook;
            }
            finally
            {
                _stream.Close();
            }
        }

        /// <summary>
        /// Returns the template path; if its folder does not exist, the
        /// plugin folder is removed from the path.
        /// </summary>
        /// <returns>Template path.</returns>
        private string GetTemplatePath()
        {
            // BaseDirectory normally ends with a separator, so the concatenation in the field
            // initialiser yields a doubled backslash before plugins. Collapsing it keeps the
            // folder test and the replacement below working. Because the field itself is
            // overwritten, TemplatePath returns the rewritten path afterwards.
            templatepath = templatepath.Replace(@"\\", @"\");
            // The folder is the text before the last backslash. When that folder is missing, the
            // plugin subfolder is dropped, so the template is looked for in DocumentTemplates
            // directly under the base directory. Whether that file exists is not checked.
            if (!System.IO.Directory.Exists(templatepath.Substring(0, templatepath.LastIndexOf(@"\"))))
            {
                templatepath = templatepath.Replace(@"plugins\Storage Efficiency Analyzer\", string.Empty);
            }

            return templatepath;
        }

        /// <summary>
        /// Number given by user per kw.
        /// </summary>
        private double costperkw = double.NaN;

        /// <summary>
        /// Number given by user per therm.
        /// </summary>
        private double costpertherm = double.NaN;

        /// <summary>
        /// Customer Name.
        /// </summary>
        private string customerName = string.Empty;
        /// <summary>
        /// Gets or sets the cost per kw.
        /// </summary>
        /// <value>
        /// The cost per kw.
        /// </value>
        public double CostPerKW
        {
            get
            {
                return costperkw;
            }

            set
            {
                costperkw = value;
            }
        }

        /// <summary>
        /// Gets or sets the cost per therm.
        /// </summary>
        /// <value>
        /// The cost per therm.
        /// </value>
        public double CostPerTherm
        {
            get
            {
                return costpertherm;
            }

            set
            {
                costpertherm = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the customer.
        /// </summary>
        /// <value>
        /// The name of the customer.
        /// </value>
        public string CustomerName
        {
            get
            {
                return customerName;
            }

            set
            {
                customerName = value;
            }
        }
    }
}
