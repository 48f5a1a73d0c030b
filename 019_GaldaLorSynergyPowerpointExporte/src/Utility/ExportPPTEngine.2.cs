namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    using GaldaLor.Synergy.BootStrap;
    using GaldaLor.Synergy.Common;
    using GaldaLor.Synergy.Common.Utility;
    using GaldaLor.Synergy.Metrics;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    // Aspose slides
    using Aspose.Slides;
    using Aspose.Slides.Export;

    // Synergy Util
    using com.galdalor.pelnevan.synergy.plugin.util.aspose;

    /// <summary>
    /// Takes the given environmentalData and scenarioModel objects that are given at the start of the program.
    /// These contain all necessary information to create the PPT. Uses Aspose for strings compareing and PPT manipulation.
    /// </summary>
    public class ExportPPTEngine
    {
        /// <summary>
        /// The environmental data that will be used serve as the main source for data to be placed into the PPT
        /// </summary>
        private EnvironmentalCalculator environmentalData;

        /// <summary>
        /// The scenario of which the environmental data was sent from, sent in along with the environmentalData.
        /// This is because data cannot be accessed outside of the scenario through the environmental data.
        /// </summary>
        private ScenarioModel scenarioModel;

        /// <summary>
        /// The list of software to be used on prersentations.
        /// </summary>
        private List<string> softwareList;

        /// <summary>
        /// The list of services to be used on presentations.
        /// </summary>
        private string serviceList;

        /// <summary>
        /// All of the cabinet placeholders that the user can modify.
        /// </summary>
        private List<CabinetPlaceholder> cabinets;

        /// <summary>
        /// The templateFileName is the file location of the template PPT.
        /// </summary>
        private string templateFileName;

        /// <summary>
        /// The resourceFileName is the file location of the resource PPT.
        /// </summary>
        private string resourceFileName;

        /// <summary>
        /// Utililty class made for PPT and Aspose slides manipulation and string comparing.
        /// </summary>
        private AsposeSlidesUtil util;

        /// <summary>
        /// Represents strings to be replaced and their replacement
        /// </summary>
        private Dictionary<string, string> dict;

        /// <summary>
        /// Represents the PPT read in from the templateFileName
        /// </summary>
        private Presentation pres;

        /// <summary>
        /// Represents the PPT read in from the resourcePresentation
        /// </summary>
        private Presentation resource;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPPTEngine"/> class.
        /// The main method of the Engine, pulls required data from the templates to start presentation manipulation.
        /// </summary>
        /// <param name="environmentalData">The environmental data</param>
        /// <param name="sm">The scenario model</param>
        /// <param name="software">The software lists</param>
        /// <param name="service">The serivice list</param>
        /// <param name="cabinets">The cabinet list</param>
        /// <param name="templateFileName">The template filename</param>
        /// <param name="resourceFileName">The resource filename</param>
        public ExportPPTEngine(EnvironmentalCalculator environmentalData, ScenarioModel sm, List<string> software, string service, List<CabinetPlaceholder> cabinets, string templateFileName, string resourceFileName) 
        {
            this.environmentalData = environmentalData;
            this.scenarioModel = sm;
            this.softwareList = software;
            this.serviceList = service;
            this.cabinets = cabinets;
            this.util = AsposeSlidesUtil.Instance;
            this.dict = new Dictionary<string, string>();
            this.templateFileName = this.GetFullTemplatePath(templateFileName);
            this.resourceFileName = this.GetFullTemplatePath(resourceFileName);
        }

        /// <summary>
        /// Gets the full template path for the given filename.
        /// </summary>
        /// <param name="filename">The filename of tge template/resource.</param>
        /// <returns>The path to the template/resource.</returns>
        private string GetFullTemplatePath(string filename)
        {
            // EscapedCodeBase is turned back into a local path, so templates resolve next to the
            // plugin assembly rather than the working directory. For example, ...\Plugins\X.dll
            // resolves to ...\Plugins\DocumentTemplates\filename.
            System.Uri u = new System.Uri(this.GetType().Assembly.EscapedCodeBase);
            var directory = Path.GetDirectoryName(u.LocalPath);
            var subDirectory = Path.Combine(directory, "DocumentTemplates");
            return Path.Combine(subDirectory, filename);
        }

        /// <summary>
        /// Checks if the templates are there.
        /// </summary>
        /// <returns>True if the templates exist, false if otherwise.</returns>
        public bool CheckTemplatesExist()
        {
            return File.Exists(this.templateFileName) && File.Exists(this.resourceFileName);
        }

        /// <summary>
        /// Builds and Presentation from the template.
        /// </summary>
        /// <returns>A Presentaiton from the templates given.</returns>
        public Presentation BuildPresentation() 
        {
            // These load the fields that the steps below work on, this.pres and this.resource,
            // and the returned object is this.pres.
            this.pres = new Presentation(this.templateFileName);
            this.resource = new Presentation(this.resourceFileName);

            // The power tables are built before the BOM slides are cloned. The table code counts
            // from a fixed slide position of 4, and inserting BOM copies first would shift that
            // position.
            this.GeneratePowerConsumptionTables();
            this.GenerateDrawingConcept();

            // The placeholder replacement runs after all cloning is done. That way every cloned
            // BOM, table and drawing slide receives the project, scenario, customer and date
            // values.
            this.CopySummaries();

            return this.pres;
        }

        /// <summary>
        /// Loads the template and resource PPT.
        /// </summary>
        public void LoadPPT()
        {
            this.pres = new Presentation(this.templateFileName);
            this.resource = new Presentation(this.resourceFileName);
        }

        /// <summary>
        /// Copies all of the summaries and other bits to their stored locations in the temlate PPT.
        /// </summary>
        public void CopySummaries()
        {
            this.AddDocumentProperties();
            this.CopyEnvironmentalSummary();
            this.CopyBOM();

            // The replacement map is filled by the two preceding calls. Running CopySummaries
            // twice on the same engine throws, because Dictionary.Add rejects the keys that are
            // already present.
            this.util.SetPresentationVariables(this.pres, this.dict);
        }

        /// <summary>
        /// Generates the power consumption tables.
        /// </summary>
        public void GeneratePowerConsumptionTables()
        {
            PowerConsumptionTableFactory powerFactory = new PowerConsumptionTableFactory(this.environmentalData, this.scenarioModel, this.cabinets);

            powerFactory.GeneratePowerConsumptionTable(this.pres);
        }

        /// <summary>
        /// Generates the drawing concept.
        /// </summary>
        public void GenerateDrawingConcept()
        {
            PPTDrawingConceptFactory d = new PPTDrawingConceptFactory(this.scenarioModel, this.resource);
            d.CreateDrawing(this.pres);
        }

        /// <summary>
        /// Adds all of the document properties to the PPT
        /// </summary>
        private void AddDocumentProperties()
        {
            this.pres.DocumentProperties.Author = SynergyUserCredentials.Instance.UserInfo.Login;
            this.pres.DocumentProperties.Company = "GaldaLor";
            this.pres.DocumentProperties.Category = string.Empty;
            this.pres.DocumentProperties.Subject = "Name of Report";
            this.pres.DocumentProperties.Comments = string.Format("Autogenerated PowerPoint from GaldaLor Synergy {0}", AssemblyUtil.Instance.GetSynergyVersion());
            this.pres.DocumentProperties.CreatedTime = DateTime.Now;
            this.pres.DocumentProperties.LastSavedTime = DateTime.Now;
            this.pres.DocumentProperties.Title = string.Format("PowerPoint for Scenario {0}", this.environmentalData.Scenario.Name);
        }

        /// <summary>
        /// Copies the environmental summary to its place on the Summary slide.
        /// </summary>
        private void CopyEnvironmentalSummary()
        {
            string project = string.IsNullOrEmpty(this.environmentalData.Project.Name) ? string.Empty : this.environmentalData.Project.Name;
            string scenario = string.IsNullOrEmpty(this.environmentalData.Scenario.Name) ? string.Empty : this.environmentalData.Scenario.Name;
            string customer = string.IsNullOrEmpty(this.environmentalData.Project.CustomerName) ? string.Empty : this.environmentalData.Project.CustomerName;

            // The keys must match the placeholder text in the template exactly, angle brackets
            // included.
            this.dict.Add("<_ProjectName>", project);
            this.dict.Add("<_ScenarioName>", scenario);
            this.dict.Add("<_CustomerName>", customer);
            this.dict.Add("<_DateGenerated>", DateTime.Now.ToLongDateString());
        }

        /// <summary>
        /// Copies the BOM for each system to the Template PPT.
        /// </summary>
        private void CopyBOM() 
        {
            // Each system clones the slide at the current position and fills the copy, so the
            // untouched template slide moves one position down each time. With two systems, the
            // copies land at positions 2 and 3 and the template ends up at position 4.
            Slide slideForCloning = null;
            int currentSlide = 2;

            foreach (StorageSystem s in this.scenarioModel.StorageSystems)
            {
                // Grab slide and clone
                this.pres.CloneSlide(this.pres.GetSlideByPosition(currentSlide), currentSlide);
                // Position 2 now holds the new copy, not the template. Its title and body
                // placeholders get overwritten here while the original stays intact for the next
                // clone.
                slideForCloning = this.pres.GetSlideByPosition(currentSlide);

                // Grab shapes.
                TextFrame titleShape = this.util.FindShape(slideForCloning, "BOM_Title").TextFrame;
                TextFrame bodyShape = this.util.FindShape(slideForCloning, "BOM_Body").TextFrame;

                // Manipulate title
                titleShape.Paragraphs[0].Portions[0].Text = string.Format("{0} for {1}", titleShape.Paragraphs[0].Portions[0].Text, s.BoundPlatformIfKnown.PlatformModel);

                // Manipulate body
                for (int paramI = 0; paramI < bodyShape.Paragraphs.Count; paramI++)
                {
                    // Get the current paragraph
                    string currentParam = bodyShape.Paragraphs[paramI].Text;

                    // Placeholder, add the rest of the body
                    switch (currentParam)
                    {
                        // The whole paragraph text has to equal the placeholder for a match. Only
                        // the first portion is replaced, so the template should keep each
                        // placeholder in a single run.
                        case "<_HardwareInfo>":
                            bodyShape.Paragraphs[paramI].Portions[0].Text = this.SetHardwareInfo(s);
                            break;
                        case "<_SoftwareInfo>":
                            bodyShape.Paragraphs[paramI].Portions[0].Text = this.SetSoftwareInfo(s);
                            break;
                        case "<_ServiceInfo>":
                            bodyShape.Paragraphs[paramI].Portions[0].Text = this.SetServiceInfo();
                            break;
                        case "<_ControllerHostName>":
                            if (s.HasTwoControllers)
                            {
                                // ElementAt(1) throws if HasTwoControllers is true but the
                                // sequence holds fewer than two items. ElementAt(0) throws when
                                // there are no controllers at all.
                                bodyShape.Paragraphs[paramI].Portions[0].Text = string.Format("BOM for {0}/{1}", s.Controllers.ElementAt(0).Name, s.Controllers.ElementAt(1).Name);
                            }
                            else
                            {
                                bodyShape.Paragraphs[paramI].Portions[0].Text = string.Format("BOM for {0}", s.Controllers.ElementAt(0).Name);
                            }

                            break;
                    }
                }

                // Increment counter for next slide
                currentSlide++;
            }

            // Get rid of the last slide, it should be a leftover
            this.pres.Slides.Remove(this.pres.GetSlideByPosition(currentSlide));
        }

        /// <summary>
        /// Sets the hardware info slide for the BOM based on the list of system hardware.
        /// </summary>
        /// <param name="ss">The storage system platforms.</param>
        /// <returns>A string with everything set up.</returns>
        private string SetHardwareInfo(StorageSystem ss)
        {
            string itemsString = string.Empty;

            // Head with platform info
            itemsString = string.Format("Controller: {0}\n{1}", ss.BoundPlatformIfKnown.PlatformModel, this.CollapseShelf(ss));

            return itemsString;
        }

        /// <summary>
        /// Collapses the shelves into groups if they have the same drive connectivity type, and if they have the same drive size/type.
        /// </summary>
        /// <param name="ss">The StorageSystem to extract info from.</param>
        /// <returns>A string of BOM items (if shelves are the same it does not print out their info).</returns>
        private string CollapseShelf(StorageSystem ss)
        {
            StringBuilder sb = new StringBuilder();
            List<Shelf> shelves = ss.Shelves.ToList();

            // Get the amount of each type of shelf present
            int totalsubsystems = 0;
            int totalslots = 0;
            int drivecount = 0;
            Dictionary<string, int> GroupingCheck = new Dictionary<string, int>();

            foreach (Shelf s in shelves)
            {
                // Empty shelves are skipped entirely. They add nothing to the slot, drive or group
                // counts.
                if (s.Drives.Any())
                {
                    var pd = s.Drives.ToList().ElementAt(0);
                    // The RPM suffix appears only for FC and SAS drives. All other drive types
                    // leave it empty, so their BOM line ends with a trailing space.
                    var rpm = pd.PhysicalModelIfKnown.DriveType.ToString() == "FC" || pd.PhysicalModelIfKnown.DriveType.ToString() == "SAS" ? string.Format("{0:F0}k RPM", pd.PhysicalModelIfKnown.DriveSpeed) : string.Empty;
                    // This key is built only from the first drive of the shelf, using model,
                    // capacity, type and speed. Shelves that produce the same string merge into
                    // one line, and mixed drives inside a shelf are not reflected in the key.
                    var str = string.Format("{0} {1}GB {2} {3}\n", s.ShelfModelIfKnown.ShelfName.ToString(), (int)(decimal)pd.CapacitySummary.RawMarketingCapacity, pd.PhysicalModelIfKnown.DriveType, rpm);

                    drivecount += s.Drives.Count;

                    // Add to counters
                    totalslots += s.ShelfModelIfKnown.DriveSlotCount;

                    if (GroupingCheck.ContainsKey(str))
                    {
                        GroupingCheck[str]++;
                    }
                    else
                    {
                        GroupingCheck.Add(str, 1);
                    }
                }
            }

            // Add to BOM string
            foreach (var g in GroupingCheck)
            {
                // The key already ends in a newline, so each group takes its own line. Two
                // matching DS-style shelves show up as "(2) - <key>".
                sb.AppendFormat("\t ({0}) - {1}", g.Value, g.Key);
                totalsubsystems += g.Value;
            }

            // The total counts every drive on non-empty shelves, not only the first drive that was
            // used for grouping.
            sb.AppendFormat("\tTotal Disks: {0}", drivecount);

            return sb.ToString();
        }

        /// <summary>
        /// Sets the software info for the BOM based on the list of system software.
        /// </summary>
        /// <param name="ss">The storage system information.</param>
        /// <returns>A string with everything set up.</returns>
        private string SetSoftwareInfo(StorageSystem ss)
        {
            string itemsString = string.Empty;
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0} {1}\n", ss.BoundPlatformIfKnown.CachedOperatingSystemRelease.OperatingSystemFamilyRow.OSTypeName, ss.BoundPlatformIfKnown.CachedOperatingSystemRelease.OntapVersionNumber);

            foreach (string i in this.softwareList)
            {
                sb.AppendFormat("{0}\n", i);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets the service info to be put into the BOM slides.
        /// </summary>
        /// <returns>The service info long string.</returns>
        private string SetServiceInfo()
        {
            string itemsString = string.Empty;

            // Add services
            itemsString = string.Format("{0}\n", this.serviceList);

            return itemsString;
        }

        /// <summary>
        /// Exports the PPT as a regular PowerPoint file to a given file.
        /// </summary>
        /// <param name="strFilename">The filename to export to.</param>
        public void ExportToPPT(string strFilename)
        {
            this.LogReportGeneratedMetric();

            // A locked existing file makes the export return silently without writing. The metric
            // is still logged above, even when nothing gets saved.
            if (File.Exists(strFilename) && Util.IsFileLocked(strFilename, true))
            {
                return;
            }

            this.pres.Write(strFilename);
        }

        /// <summary>
        /// Logs the export metric and checks whether the given file is locked.
        /// </summary>
        /// <param name="strFilename">The filename to export to.</param>
        public void ExportToPPTX(string strFilename)
        {
            this.LogReportGeneratedMetric();

            if (File.Exists(strFilename))
            {
                // The lock check result is discarded here and nothing is written, so only the
                // metric and the check take effect.
                Util.IsFileLocked(strFilename, true);
            }
        }

        /// <summary>
        /// Exports the PPT as a .pdf file to a given file.
        /// </summary>
        /// <param name="strFilename">The filename to export to.</param>
        public void ExportToPDF(string strFilename)
        {
            this.LogReportGeneratedMetric();

            if (File.Exists(strFilename) && Util.IsFileLocked(strFilename, true))
            {
                return;
            }

            PdfOptions options = new PdfOptions(); 
            // The quality is on a 0–100 JPEG scale. Metafiles are saved as PNG so vector images
            // render consistently in the PDF.
            options.JpegQuality = 90; 
            options.SaveMetafilesAsPng = true; 
            options.TextCompression = PdfTextCompression.Flate; 
            options.Compliance = PdfCompliance.Pdf15; 
            this.pres.Save(strFilename, Aspose.Slides.Export.SaveFormat.Pdf, options);
        }

        /// <summary>
        /// Logs the Report Generated Metric.
        /// </summary>
        /// <returns>True if the metric is logged.</returns>
        private bool LogReportGeneratedMetric()
        {
            // Logging
            var sl = this.scenarioModel.StorageSystems;
            var hasFAS = sl.Any(s => s.IsCMode);
            // Both flags test IsCMode, so they are always equal.
            var hasAFF = sl.Any(s => s.IsCMode);
            var hasImported = sl.Any(s => s.IsImported);
            // This is true whenever any system is not imported, so a mixed scenario sets both this
            // flag and hasImported.
            var hasExisting = sl.Any(s => !s.IsImported);
            return ReportGeneratedMetric.Log(ReportGeneratedMetric.ReportType.FLIP_CHART, hasFAS, hasAFF, hasImported, hasExisting, ExtendsModel.GetProductLinesString(sl), "com.galdalor.pelnevan.synergy.SynergyApp");
        }
    }
}
