/*
 * Builds one Word document from a user's choice of template modules. Each template is mail-merged
 * with a dataset derived from the scenario model, and the results are joined into a single
 * document. OpenAndPopulateTemplate drives the flow: it builds the dataset once into the dataset
 * field, then finds each member's template through the module XML and the language folder, merges
 * it and appends it. After that it fills custom properties, refreshes fields, prunes bookmarked
 * content with no data and offers a save dialog. The static helpers at the end run a separate
 * merge against placeholder tables named after a document's own regions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Collections;
using Aspose.Words;
using Aspose.Words.Fields;
using System.Windows.Forms;
using Aspose.Words.Reporting;

using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

using GaldaLor.Synergy.Reports.Model;
using GaldaLor.Synergy.Reports.Util;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    public class DocumentEngine
    {
        /// <summary>
        /// Set from TemplateDataset at the start of each generation run and read later by
        /// CycleBookmarks, so it is null until OpenAndPopulateTemplate reaches that step.
        /// </summary>
        private DataSet dataset;

        private ScenarioModel model;
        private Project project;
        private ScenarioMetadata scenario;
        private string selectedLanguage;
        private bool isSorted;

        /// <summary>
        /// Each Modules/Module element is matched by its ID child, and its Name child gives the
        /// folder that holds that module's templates.
        /// </summary>
        private XmlDocument documentList;

        public DocumentEngine(ScenarioModel model, Project project, ScenarioMetadata scenario,
            string selectedLanguage, bool isSorted, XmlDocument documentList)
        {
            this.model = model;
            this.project = project;
            this.scenario = scenario;
            this.selectedLanguage = selectedLanguage;
            this.isSorted = isSorted;

            this.documentList = documentList;
        }

        /// <summary>
        /// Every read builds a fresh dataset from the model, which is why OpenAndPopulateTemplate
        /// reads it once and keeps the result in the field.
        /// </summary>
        public System.Data.DataSet TemplateDataset { get { return new BuildDatasetFromModel(model, isSorted).TemplateDataset; } }

        public void OpenAndPopulateTemplate(IEnumerable<DocumentMember> documentMembers)
        {
            // The metric is logged before any template is opened, so it is recorded even when
            // generation fails or the save dialog is cancelled; the returned flag is not used.
            LogReportGeneratedMetric();

            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Save Modular Document File";
                saveDialog.Filter = "Word Document (*.doc)|*.doc";
                // Suggests a default folder derived from the project and scenario name; after a
                // save, the chosen file's folder is the one opened.
                string initialOutputLocation = Util.Util.CreateDefaultOutputLocation(project, scenario.Name, "Word Doc");
                saveDialog.FilterIndex = 1;
                saveDialog.InitialDirectory = initialOutputLocation;
                string defaultFileName = "RDSPlus_Doc";
                saveDialog.FileName = defaultFileName;

                if (!String.IsNullOrEmpty(defaultFileName))
                {
                    dataset = TemplateDataset;

                    Document mainDoc = null;

                    // Members are handled in the order given. The first merged template becomes
                    // mainDoc itself and each later one is appended to it, so this sequence sets
                    // the order of content in the output.
                    documentMembers.ToList().ForEach(documentMember => {

                        // The module ID goes unquoted into the XPath predicate, so ModuleID "3"
                        // gives Modules/Module[ID=3].
                        XmlNode module = documentList.SelectSingleNode("Modules/Module[ID=" + documentMember.ModuleID + "]");
                        string moduleName = XmlUtil.GetChildElementText(module, "Name", false);
                        // The path resolves to DocumentModules, then language, then module name,
                        // then member Name plus Type; for example, Name "Intro" with Type "doc"
                        // gives the file Intro.doc.
                        string moduleFileName = Path.Combine(GetModuleDirectory, selectedLanguage, moduleName, string.Format("{0}.{1}", documentMember.Name, documentMember.Type));

                        Document templateDocument;
                        try
                        {
                            templateDocument = new Document(moduleFileName);
                        }
                        catch (IOException ex)
                        {
                            // Rethrown as a different type, keeping the message and the inner
                            // exception, so a template that cannot be read is not shown as the
                            // locked output file warning.
                            throw new InvalidOperationException(ex.Message, ex);
                        }

                        // RemoveUnusedRegions is added to the cleanup flags the template already
                        // has, rather than replacing them.
                        templateDocument.MailMerge.CleanupOptions = templateDocument.MailMerge.CleanupOptions |
                            MailMergeCleanupOptions.RemoveUnusedRegions;

                        // Every template is merged against the same dataset, so regions with the
                        // same name in different modules receive the same rows.
                        templateDocument.MailMerge.ExecuteWithRegions(dataset);
                        AppendDocument(ref mainDoc, templateDocument);
                        return;
                    });

                    // With an empty member list, mainDoc is still null here and this call throws,
                    // which the general handler below reports.
                    foreach (FieldStart f in mainDoc.SelectNodes("//FieldStart"))
                    {
                        if (f.FieldType == Aspose.Words.Fields.FieldType.FieldTOC)
                        {
                            // Tables of contents are refreshed on their own at this point, before
                            // the custom properties exist; the whole document is updated again
                            // after the properties are filled.
                            f.Range.UpdateFields();
                        }
                    }

                    // Properties are set before the field updates that follow, so fields that read
                    // document properties pick up these values.
                    PopulateCustomProperties(mainDoc);

                    mainDoc.Range.UpdateFields();
                    // Bookmark pruning sits between two field updates, so the final UpdateFields
                    // runs against the document after content has been removed.
                    CycleBookmarks(mainDoc);
                    mainDoc.UpdateFields();

                    // The whole document is built before the dialog appears, and cancelling
                    // discards it without saving.
                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        initialOutputLocation = Path.GetDirectoryName(saveDialog.FileName);
                        mainDoc.Save(saveDialog.FileName);
                        Process.Start("explorer.exe", initialOutputLocation);
                    }

                }
            }
            catch (IOException)
            {
                // An IOException reaching here is reported as a locked file. Failures while reading a
                // template are reported by the general handler below.
                System.Windows.MessageBox.Show("Cannot save document because another process (probably Microsoft Word) " +
                    "already has this file open.", "Output Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (System.Exception ex)
            {
                // The exception's message is placed inside the user-facing text.
                System.Windows.MessageBox.Show(string.Format(
                    "The system cannot produce the output. {0} If the problem persists, please contact Synergy support team.", ex.Message),
                    "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// EscapedCodeBase is turned into a Uri so that LocalPath gives a file-system path with
        /// escaped characters such as spaces decoded; the DocumentModules folder sits next to the
        /// loaded assembly.
        /// </summary>
        string GetModuleDirectory
        {
            get
            {
                Uri assemblyUri = new System.Uri(GetType().Assembly.EscapedCodeBase);
                string pluginDir = Path.GetDirectoryName(assemblyUri.LocalPath);
                return Path.Combine(pluginDir, @"DocumentModules");
            }
        }

        /// <summary>
        /// Populates the Word Doc's custom fields. 
        /// </summary>
        private void PopulateCustomProperties(Document document)
        {
            Aspose.Words.Properties.CustomDocumentProperties customProps = null;
            customProps = document.CustomDocumentProperties;
            // Null project values are written as empty strings.
            SetCustomPropertiesValue(customProps, "_CustomerName", project.CustomerName==null? string.Empty : project.CustomerName);
            SetCustomPropertiesValue(customProps, "_ProjectName", project.Name==null? string.Empty : project.Name);

            // Only the customer's first address is used.
            if (project.Customer.Addresses.Count > 0)
            {
                Address address = project.Customer.Addresses.First();
                string addresStr = string.Format(@"{0} {1} {2}, {3} {4} {5}",
                                     address.Street1, address.Street2, address.City, address.State, address.Country,
                                     address.PostalCode);
                // When every address part is empty, the format gives "  ,   ", which trims to a
                // bare comma, so a blank location is stored instead.
                addresStr = addresStr.Trim().Equals(",") ? string.Empty : addresStr;
                SetCustomPropertiesValue(customProps, "_Customer_Location", addresStr);
            }
            else
            {
                SetCustomPropertiesValue(customProps, "_Customer_Location", string.Empty);
            }
            // The short date follows the current culture's format.
            SetCustomPropertiesValue(customProps, "_GeneratedDate", DateTime.Now.ToShortDateString());
            SetCustomPropertiesValue(customProps, "_DocumentVersion", "1.0");
            SetCustomPropertiesValue(customProps, "_EngagementSummary", project.Notes == null? string.Empty : project.Notes);
            // Both mode labels are filled only when the model has storage systems of both kinds,
            // IsCMode false and true; with one kind or none, both labels are blank.
            if (model.StorageSystems.Where(s => !s.IsCMode).Count() > 0)
            {
                if (model.StorageSystems.Where(s => s.IsCMode).Count() > 0)
                {
                    SetCustomPropertiesValue(customProps, "_SevenMode", "(7-Mode)");
                    SetCustomPropertiesValue(customProps, "_CMode", "(Clustered Data ONTAP system)");
                }
                else
                {
                    SetCustomPropertiesValue(customProps, "_SevenMode", string.Empty);
                    SetCustomPropertiesValue(customProps, "_CMode", string.Empty);
                }
            }
            else
            {
                SetCustomPropertiesValue(customProps, "_SevenMode", string.Empty);
                SetCustomPropertiesValue(customProps, "_CMode", string.Empty);
            }

            // The environmental summary is written into this document's properties by a separate
            // engine, after the fixed properties above.
            EnvironmentalCalculator environmentalCalculator = new EnvironmentalCalculator(model, project, scenario);
            ExportEnvDocumentEngine.BuildEnvSummaryToDocProperties(environmentalCalculator, document);
     
        }

        /// <summary>
        /// Removes all default bookmarks that do not have a corresponding record in the ResultSet.
        /// </summary>
        private void CycleBookmarks(Document document)
        {
            //cycle bookmarks in document
            foreach (Bookmark thisBookmark in document.Range.Bookmarks.Cast<Bookmark>().ToList())
            {
                // Bookmarks whose names start with an underscore are always kept. Both loops walk
                // ToList snapshots, so removing a bookmark does not change a collection while it
                // is being enumerated.
                if (!thisBookmark.Name.StartsWith("_"))
                {
                    foreach (Bookmark b in document.Range.Bookmarks.Cast<Bookmark>().ToList())
                    {
                        if (!b.Name.StartsWith("_"))
                        {
                            // A bookmark named, for example, Volumes is removed with its content
                            // when the dataset has no Volumes table, or when that table has zero
                            // rows.
                            if (!dataset.Tables.Contains(b.Name) || (dataset.Tables.Contains(b.Name) && dataset.Tables[b.Name].Rows.Count == 0))
                            {
                                Bookmarks.RemoveBookmarkWithContent(b);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null becomes an empty string. An existing property keeps its entry and only its value
        /// changes; otherwise a new property is added.
        /// </summary>
        private void SetCustomPropertiesValue(Aspose.Words.Properties.CustomDocumentProperties props,
            string name, string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            if (props.Contains(name))
            {
                props[name].Value = value;
            }
            else
            {
                props.Add(name, value);
            }
        }


        /// <summary>
        /// Works like SetCustomPropertiesValue but passes null through unchanged.
        /// </summary>
        private void AddCustomPropertiesValue(Aspose.Words.Properties.CustomDocumentProperties props,
            string name, string value)
        {
            if (props.Contains(name))
            {
                props[name].Value = value;
            }
            else
            {
                props.Add(name, value);
            }
        }

        /// <summary>
        /// Copy an original document to the end of the destination document.
        /// </summary>
        private void AppendDocument(ref Document destination, Document source)
        {
            // The first call adopts the source object itself as the destination without copying
            // it; only later calls import nodes.
            if (destination == null)
            {
                destination = source;
                return;
            }

            // Title and last-page templates add only their first section, as a separate section.
            // The match is case-sensitive, so "Intro_TitlePage.Doc" matches but
            // "Intro_TitlePage.doc" does not.
            if (source.OriginalFileName.Contains("_LastPage.Doc") || source.OriginalFileName.Contains("_TitlePage.Doc")||
                source.OriginalFileName.Contains("_Last_Page.Doc") || source.OriginalFileName.Contains("_Title_Page.Doc"))
            {
                Node source1 = destination.ImportNode(source.Sections[0], true);
                destination.AppendChild(source1);    
            }
            else
            {
                foreach (Section s in source.Sections)
                {
                    // Other templates are imported with destination styles. Their first section's
                    // content is merged into the destination's last section, while any later
                    // sections are appended whole.
                    Node source1 = destination.ImportNode(s, true, ImportFormatMode.UseDestinationStyles);
                    if (s.Equals(source.FirstSection) == true)
                    {
                        Paragraph lastPara = destination.LastSection.Body.LastParagraph;
                        destination.LastSection.AppendContent(source1 as Section);
                    }
                    else
                    {
                        destination.AppendChild(source1);
                    }

                }
            }

        }

        /// <summary>
        /// Passing null for regionsList gives every region a placeholder row.
        /// </summary>
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler)
        {
            ExecuteCustomLogicOnEmptyRegions(doc, handler, null);
        }

        /// <summary>
        /// Execute the mail merge while setting up a field merging callback handler to 
        /// receive empty regions.
        /// </summary>
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler, ArrayList regionsList)
        {
            // These cleanup options replace any existing flags rather than adding to them.
            doc.MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveUnusedRegions;
            doc.MailMerge.FieldMergingCallback = handler;
            doc.MailMerge.ExecuteWithRegions(CreateDataSourceFromDocumentRegions(doc, regionsList));
        }

        /// <summary>
        /// Create a dataset containing empty tables (no rows) with the same names as the document's mail merge regions.
        /// Add one empty column to each table to prevent the data source from being discarded during the mail merge execution.
        /// </summary>
        private static DataSet CreateDataSourceFromDocumentRegions(Document doc, ArrayList regionsList)
        {
            // Create a dataset to store the DataTables.
            DataSet dataSet = new DataSet();

            // This will store the table name during iteration
            String tableName = null;

            // Go through each field in the mail merge document
            foreach (string fieldName in doc.MailMerge.GetFieldNames())
            {
                // The field name has the prefix TableStart: for mail merge regions
                if (fieldName.Contains("TableStart:"))
                {
                    // Store the name of region, the next field name encountered will be a column name in that region
                    tableName = fieldName.Substring("TableStart:".Length);
                }
                else if (tableName != null)
                {
                    // Only the first field after a TableStart becomes a column, because tableName
                    // is reset below. Fields TableStart:Sites, SiteName, SiteCity give a table
                    // Sites with the single column SiteName, and a repeated region name reuses the
                    // table built the first time.
                    if (dataSet.Tables[tableName] == null)
                    {
                        // Create a DataTable and add a column to it.
                        DataTable table = new DataTable(tableName);
                        table.Columns.Add(fieldName);

                        //If using filtering logic in merge fields, another logic has been put in for the export env metrics document. Don't get any rows besides the first
                        //one for the purpose of that document. tableName should be FirstRow.
                        // We can filter by adding regex expressions (MERGEFIELD RegionHeadOfficeName "(?si)(?<RegionHeadOfficeName>HeadOffice*)") in the merge field.
                        // The expression must match the column in the region in order for the field to be populated.
                        if (regionsList == null || regionsList.Contains(tableName))
                        {
                            // The single placeholder value fills the table's only column, and this
                            // happens only for regions that regionsList allows.
                            table.Rows.Add(new object[] { "FirstField" });
                        }

                        dataSet.Tables.Add(table);
                    }

                    // Reset the name back to null to mark that the field corresponding to the table has been processed
                    tableName = null;
                }
            }

            return dataSet;
        }
        private bool LogReportGeneratedMetric()
        {
            return Util.Util.LogReportGenerated(Metrics.ReportGeneratedMetric.ReportType.DOCUMENT, this.model, "YOUR_METRICS_APP_ID");
        }
    }
}
