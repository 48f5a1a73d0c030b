/*
 * Builds Word reports for a scenario by mail-merging template module files with a DataSet built
 * from the scenario model and joining the merged results into one document.
 * OpenAndPopulateTemplate is the entry point: it asks for a folder, stops if any storage system
 * lacks a bound platform, builds the shared dataset once, adds a ContactInfo table, then calls
 * SaveDocument once per mode, writing two documents when cluster-mode and 7-mode systems are
 * mixed. For each mode, ProcessDocumentTemplate resolves and merges every member's template, moves
 * the References and last pages to the end, refreshes fields, writes custom properties with
 * environmental figures for that mode's systems, and removes bookmarks for empty tables and
 * unrelated modes. The dataset field must be assigned before any merge or bookmark pass reads it.
 * The static helpers merge a document against a placeholder dataset built from its own region
 * fields.
 */
namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Xml;

    using Aspose.Words;
    using Aspose.Words.Fields;
    using Aspose.Words.Properties;
    using Aspose.Words.Reporting;

    using GaldaLor.Synergy.Common;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using GaldaLor.Synergy.Reports.Model;
    using GaldaLor.Synergy.Reports.Util;

    using Microsoft.VisualBasic;

    // Document generator class based on Aspose Words technology
    public class NewDocumentEngine
    {
        /// <summary>
        /// Null until OpenAndPopulateTemplate assigns it from TemplateDataset and adds ContactInfo;
        /// MailMergeDocument and CycleBookmarks both read it.
        /// </summary>
        private DataSet dataset;
        private ScenarioModel model;
        private Project project;
        private ScenarioMetadata scenario;
        /// <summary>
        /// Used to build the template dataset and as the source of cabinet, voltage and result
        /// settings that SetEnvCalculatorProperties copies onto the per-mode calculators.
        /// </summary>
        private EnvironmentalCalculator environmentalCalculator;
        private string selectedLanguage;
        private bool isSorted;
        /// <summary>
        /// Queried by module ID to get the module Name, which chooses the template subfolder.
        /// </summary>
        private XmlDocument documentList;

        public NewDocumentEngine(ScenarioModel model, Project project, ScenarioMetadata scenario,
            EnvironmentalCalculator environmentalCalculator, string selectedLanguage, bool isSorted, 
            XmlDocument documentList)
        {
            this.model = model;
            this.project = project;
            this.scenario = scenario;
            this.environmentalCalculator = environmentalCalculator;
            this.selectedLanguage = selectedLanguage;
            this.isSorted = isSorted;
            this.documentList = documentList;
        }

        /// <summary>
        /// Each read constructs a new BuildDatasetFromModel, so OpenAndPopulateTemplate reads this
        /// once and keeps the result in the dataset field; tables added later exist only on that
        /// stored copy.
        /// </summary>
        public DataSet TemplateDataset
        {
            get
            {
                BuildDatasetFromModel buildModelDataset =
                    new BuildDatasetFromModel(model, environmentalCalculator, isSorted);
                return buildModelDataset.TemplateDataset;
            }
        }

        /// <summary>
        /// All returns true for an empty list, so with no storage systems both this and
        /// ScenarioHasClusterModeOnly are true.
        /// </summary>
        private bool ScenarioHasESeriesOnly
        {
            get
            {
                return model.StorageSystems.All(system => system.IsESeries());
            }
        }

        private bool ScenarioHasClusterModeOnly
        {
            get
            {
                return model.StorageSystems.All(system => system.IsCMode);
            }
        }

        /// <summary>
        /// True only when there is at least one cluster-mode system and at least one system that is
        /// neither cluster mode nor E-Series. For example, one cluster-mode and one E-Series system
        /// is not mixed, not cluster-only and not E-Series-only, so it takes the final 7-mode
        /// branch in OpenAndPopulateTemplate.
        /// </summary>
        private bool ScenarioHasMixedMode
        {
            get
            {
                if (model.StorageSystems.Any(system => system.IsCMode))
                {
                    return model.StorageSystems.Any(system => !system.IsESeries() && !system.IsCMode);
                }

                return false;
            }
        }

        /// <summary>
        /// The usage metric is logged before the folder dialog opens, so it is logged even when the
        /// user cancels or validation fails.
        /// </summary>
        public void OpenAndPopulateTemplate(IEnumerable<DocumentMember> documentMembers)
        {
            // No notification to needed 
            this.LogReportGeneratedMetric();

            try
            {
                // An empty string means the dialog was cancelled; nothing is generated and no
                // folder is opened.
                string folder = this.OpenSaveFileDialogAndChooseDirectory("Word Doc");
                string outputFileName = "RDSPlus_Doc";
                if (folder.Length > 0)
                {
                    // Validate the scenario's storage systems that they have a bounded platform information
                    // otherwise show an error.
                    var systemsWithNoPlatformInformation =
                        model.StorageSystems.Where(s => s.BoundPlatformIfKnown == null);
                    // One system without a bound platform stops all output. The names are joined
                    // as "A, B, ", then Trim and Trim(',') reduce that to "A, B" for the message.
                    if (systemsWithNoPlatformInformation.Count() > 0)
                    {
                        string systemsName = string.Empty;
                        systemsWithNoPlatformInformation.ToList().ForEach(s => systemsName = systemsName + s.GetStorageSystemName() + ", ");
                        Microsoft.VisualBasic.Interaction.MsgBox(
                            "Product database lacks details for platform. Hence Word output could not be generated for following systems: "
                            + systemsName.Trim().Trim(new char[] { ',' }),
                            Microsoft.VisualBasic.MsgBoxStyle.OkOnly,
                            null);

                        return;
                    }

                    // Must be assigned before PopulateContactInfoTable, which adds its table to
                    // this dataset.
                    this.dataset = this.TemplateDataset;

                    this.PopulateContactInfoTable();
                    // The checks run in this order, so with no storage systems mixed is false and
                    // cluster-only is true, giving one C-mode document.
                    if (this.ScenarioHasMixedMode)
                    {
                        // Save into multiple docs
                        this.SaveDocument(documentMembers, folder, string.Format("{0}_ClusterMode", outputFileName), "C-mode");
                        this.SaveDocument(documentMembers, folder, string.Format("{0}_7Mode", outputFileName), "7-mode");
                    }
                    else if (this.ScenarioHasClusterModeOnly)
                    {
                        this.SaveDocument(documentMembers, folder, outputFileName, "C-mode");
                    }
                    else if (this.ScenarioHasESeriesOnly)
                    {
                        this.SaveDocument(documentMembers, folder, outputFileName, "E-Series");
                    }
                    else
                    {
                        this.SaveDocument(documentMembers, folder, outputFileName, "7-mode");
                    }

                    // Only reached when every save succeeded; an exception skips opening the
                    // folder.
                    Process.Start("explorer.exe", folder);
                }
            }
            catch (System.IO.IOException)
            {
                // IOException is caught ahead of the general Exception, because C# rejects a more
                // specific catch placed after a general one.
                MessageBox.Show(
                    "Cannot save document because another process (probably Microsoft Word) already has this file open.",
                    "Output Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format("The system cannot produce the output. {0} If the problem persists, please contact Synergy support team.", ex.Message),
                    "Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Aspose.Words picks the save format from the extension, so the output is always written
        /// in the binary .doc format.
        /// </summary>
        private void SaveDocument(IEnumerable<DocumentMember> documentMembers, string folder, string fileName, string mode)
        {
            var document = this.ProcessDocumentTemplate(documentMembers, mode);
            document.Save(Path.Combine(folder, fileName + ".doc"));
        }

        /// <summary>
        /// mainDoc is assigned only by the first merge, so at least one member's template file must
        /// exist before the field and bookmark passes below use it.
        /// </summary>
        private Document ProcessDocumentTemplate(IEnumerable<DocumentMember> documentMembers, string mode)
        {
            Document mainDoc = null;

            String rdsLastPage = null;
            String rdsReferencePage = null;

            documentMembers.ToList().ForEach(documentMember =>
            {
                // The XPath selects the Module whose ID child equals the member's ModuleID; its
                // Name decides both whether it is Base and which subfolder holds the template.
                var module = this.documentList.SelectSingleNode("Modules/Module[ID=" + documentMember.ModuleID + "]");
                var moduleName = XmlUtil.GetChildElementText(module, "Name", false);

                string templateName = null;
                // Base templates are shared by all modes. Other modules look in
                // DocumentModules\<language>\<mode>\<module> and fall back to
                // DocumentModules\<language>\<module> when that mode folder does not exist, e.g.
                // mode "C-mode" without a C-mode folder uses the shared module folder.
                if ("Base".Equals(moduleName))
                {
                    templateName = Path.Combine(this.GetModuleDirectory, this.selectedLanguage, moduleName, string.Format("{0}.{1}", documentMember.Name, documentMember.Type));

                    // The Base last page and References templates are only recorded here, so they
                    // are appended after every other module whatever their position in
                    // documentMembers. Contains is case-sensitive, so the member's Type must be
                    // spelled "Doc" to match.
                    if (templateName.Contains("_Last_Page.Doc"))
                    {
                        rdsLastPage = templateName;
                    }

                    if (templateName.Contains("References"))
                    {
                        rdsReferencePage = templateName;
                    }
                }
                else
                {
                    string templateDir = Path.Combine(this.GetModuleDirectory, this.selectedLanguage, mode, moduleName);
                    if (!Directory.Exists(templateDir))
                    {
                        templateDir = Path.Combine(this.GetModuleDirectory, this.selectedLanguage, moduleName);
                    }

                    templateName = Path.Combine(templateDir, string.Format("{0}.{1}", documentMember.Name, documentMember.Type));
                }

                // Missing template files are skipped without notice, and the recorded References
                // and last pages are excluded here so they are merged only once, after the loop.
                if (File.Exists(templateName) && !templateName.Equals(rdsReferencePage) && !templateName.Equals(rdsLastPage))
                {                    
                    this.MailMergeDocument(ref mainDoc, templateName);
                }
            });

            // References is appended before the last page, so the last page always ends the
            // document.
            if (!string.IsNullOrEmpty(rdsReferencePage))
            {
                this.MailMergeDocument(ref mainDoc, rdsReferencePage);
            }

            if (!string.IsNullOrEmpty(rdsLastPage))
            {
                this.MailMergeDocument(ref mainDoc, rdsLastPage);
            }

            // The table of contents is refreshed only after all modules are appended, so it lists
            // headings from every module.
            foreach (FieldStart field in mainDoc.SelectNodes("//FieldStart"))
            {
                if (field.FieldType == FieldType.FieldTOC)
                {
                    field.Range.UpdateFields();
                }
            }

            // Set the Document Properties
            this.PopulateCustomProperties(mainDoc, mode);

            // Update Word fields such as Page number.
            mainDoc.Range.UpdateFields();

            // Hide bookmark which field contained in Data Table
            this.CycleBookmarks(mainDoc, mode);            

            // A final update after bookmark removal, so fields that depend on layout reflect the
            // content that was deleted.
            mainDoc.UpdateFields();
            return mainDoc;
        }

        /// <summary>
        /// Each template is opened fresh and merged with regions against the whole shared dataset,
        /// so any region named after one of its tables is repeated per row. Unused regions are
        /// removed, and the result is appended; ref lets the first call set mainDoc.
        /// </summary>
        private void MailMergeDocument(ref Document mainDoc, String templateName)
        {
            Document templateDoc = new Document(templateName);
            // The |= keeps whatever cleanup options the template already has and adds region
            // removal.
            templateDoc.MailMerge.CleanupOptions |= MailMergeCleanupOptions.RemoveUnusedRegions;
            templateDoc.MailMerge.ExecuteWithRegions(this.dataset);
            this.AppendDocument(ref mainDoc, templateDoc);
        }

        // Module Files Root Path
        private String GetModuleDirectory
        {
            get
            {
                // LocalPath turns the escaped assembly code base into a file path, so templates
                // are found beside the assembly rather than in the working directory.
                Uri uri = new Uri(this.GetType().Assembly.EscapedCodeBase);
                string rootPath = Path.GetDirectoryName(uri.LocalPath);

                return Path.Combine(rootPath, "DocumentModules");
            }
        }

        // Set Document Properties, which can be filled easily.
        private void PopulateCustomProperties(Document document, string mode)
        {
            // Every value written here is a string, and missing project values become empty
            // strings, so template fields bound to these properties never show nulls.
            CustomDocumentProperties props = null;

            // Get document properties.
            props = document.CustomDocumentProperties;

            // Set the properties.
            this.SetCustomPropertiesValue(props, "_CustomerName", this.project.CustomerName ?? string.Empty);
            this.SetCustomPropertiesValue(props, "_ProjectName", this.project.Name ?? string.Empty);

            // Only the first address is used. With all parts empty the format gives "  ,   ",
            // which trims to "," and is cleared; otherwise the untrimmed string, spaces included,
            // is stored.
            if (project.Customer.Addresses.Count > 0)
            {
                Address address = project.Customer.Addresses.First();
                string location = string.Format("{0} {1} {2}, {3} {4} {5}", address.Street1, address.Street2, address.City, address.State, address.Country, address.PostalCode);
                location = location.Trim().Equals(",") ? string.Empty : location;
                this.SetCustomPropertiesValue(props, "_Customer_Location", location);
            }
            else
            {
                this.SetCustomPropertiesValue(props, "_Customer_Location", string.Empty);
            }

            // ToShortDateString uses the current culture, so date properties follow the machine's
            // regional settings.
            this.SetCustomPropertiesValue(props, "_GeneratedDate", DateTime.Now.ToShortDateString());
            this.SetCustomPropertiesValue(props, "_DocumentVersion", "1.0");

            this.SetCustomPropertiesValue(props, "_EngagementSummary", this.project.Notes ?? string.Empty);
            this.SetCustomPropertiesValue(props, "OpportunityID", this.project.OpportunityID ?? string.Empty);
            this.SetCustomPropertiesValue(props, "SalesOrderNumber", this.project.SalesOrderNumber ?? string.Empty);
            this.SetCustomPropertiesValue(props, "_PSAProjectNumber", this.project.PSAProjectNumber ?? string.Empty);

            // Each nullable date is written only when it has a value; otherwise the property is
            // set to an empty string.
            this.SetCustomPropertiesValue(props, "_TargetImplementDate", this.project.ImplementationDate != null ? project.ImplementationDate.Value.ToShortDateString() : string.Empty);
            this.SetCustomPropertiesValue(props, "_TargetGoLivetDate", this.project.GoLiveDate != null ? project.GoLiveDate.Value.ToShortDateString() : string.Empty);
            this.SetCustomPropertiesValue(props, "_CreatedDate", this.project.CreateDate != null ? project.CreateDate.Value.ToShortDateString() : string.Empty);
            this.SetCustomPropertiesValue(props, "_LastUpdated", this.scenario.LastUpdatedDate != null ? scenario.LastUpdatedDate.Value.ToShortDateString() : string.Empty);

            // Only "C-mode" selects cluster systems; "7-mode" and "E-Series" both use every
            // non-cluster system, so an E-Series report's figures also include any 7-mode systems.
            if ("C-mode".Equals(mode))
            {
                var clusterSystems = this.model.OfType<StorageSystem>().Where(s => s.IsCMode);
                // A new calculator over the subset gets the main calculator's settings before the
                // summary is written, so both use the same units and voltage.
                var envCalculator = new EnvironmentalCalculator(clusterSystems);
                this.SetEnvCalculatorProperties(envCalculator);
                ExportEnvDocumentEngine.BuildEnvSummaryToDocProperties(envCalculator, document);
            }
            else
            {
                var nonClusterSystems = this.model.OfType<StorageSystem>().Where(system => !system.IsCMode);
                var envCalculator = new EnvironmentalCalculator(nonClusterSystems);
                this.SetEnvCalculatorProperties(envCalculator);
                ExportEnvDocumentEngine.BuildEnvSummaryToDocProperties(envCalculator, document);
            }
        }

        /// <summary>
        /// PreferredCabinet is copied only when the new calculator has a Model, but the main
        /// calculator's Model is read without a check and so must be set.
        /// </summary>
        private void SetEnvCalculatorProperties(EnvironmentalCalculator envCalculator)
        {
            if (envCalculator.Model != null)
            {
                envCalculator.Model.PreferredCabinet = this.environmentalCalculator.Model.PreferredCabinet;
            }

            envCalculator.PreferredCabinetMaxWeightUnit = this.environmentalCalculator.PreferredCabinetMaxWeightUnit;
            envCalculator.PreferredCabinetWeightUnit = this.environmentalCalculator.PreferredCabinetWeightUnit;
            envCalculator.LineVoltage = this.environmentalCalculator.LineVoltage;
            envCalculator.ResultType = this.environmentalCalculator.ResultType;
            envCalculator.ResultUnit = this.environmentalCalculator.ResultUnit;
        }

        /// <summary>
        /// The table name "ContactInfo" is what template regions must reference. A contact's
        /// several phones or emails are joined with newlines into one cell. Adding a second table
        /// with the same name throws, so this runs once per freshly assigned dataset.
        /// </summary>
        private void PopulateContactInfoTable()
        {
            var contactInfoDataTable = new DataTable("ContactInfo");
            contactInfoDataTable.Columns.Add("Name");
            contactInfoDataTable.Columns.Add("Title");
            contactInfoDataTable.Columns.Add("Phone");
            contactInfoDataTable.Columns.Add("EMail");

            foreach (var contact in this.project.Customer.Contacts)
            {
                var toAdd = contactInfoDataTable.NewRow();
                toAdd["Name"] = contact.Name;
                toAdd["Title"] = contact.Title;
                toAdd["Phone"] = string.Join(Environment.NewLine, contact.Phones.Select(p => p.Number).ToArray());
                toAdd["EMail"] = string.Join(Environment.NewLine, contact.Emails.Select(e => e.EmailAdress).ToArray());
                contactInfoDataTable.Rows.Add(toAdd);
            }

            this.dataset.Tables.Add(contactInfoDataTable);
        }

        // Hide bookmarks which have unneccessay data in document.
        private void CycleBookmarks(Document document, string mode = null)
        {
            Bookmark sevenMode = null;
            Bookmark clusterMode = null;
            Bookmark eSeries = null;

            // Names starting with "_" are skipped, which leaves out Word's hidden bookmarks such
            // as table of contents anchors.
            // The loop runs over a copy of the collection, so removing a bookmark with its
            // content does not change what is being iterated.
            foreach (Bookmark bookmark in document.Range.Bookmarks.Cast<Bookmark>().ToList())
            {
                if (!bookmark.Name.StartsWith("_") && !bookmark.Name.StartsWith("_"))
                {
                    // When several bookmarks share a prefix, the last one found is the one used
                    // for mode pruning.
                    if (bookmark.Name.StartsWith("SevenMode"))
                    {
                        sevenMode = bookmark;
                    }

                    if (bookmark.Name.StartsWith("CMode"))
                    {
                        clusterMode = bookmark;
                    }

                    if (bookmark.Name.StartsWith("ESeries"))
                    {
                        eSeries = bookmark;
                    }

                    // The table in bookmark has 0 row, clear the field.
                    if (!this.dataset.Tables.Contains(bookmark.Name) ||
                        (this.dataset.Tables.Contains(bookmark.Name) && this.dataset.Tables[bookmark.Name].Rows.Count == 0))
                    {
                        // Mode bookmarks are handled below
                        if (!bookmark.Name.StartsWith("SevenMode") && !bookmark.Name.StartsWith("CMode") && !bookmark.Name.StartsWith("ESeries"))
                        {
                            // Any other bookmark that is not named after a dataset table, or whose
                            // table has no rows, is deleted together with its content.
                            Bookmarks.RemoveBookmarkWithContent(bookmark);
                        }
                    }
                }
            }

            // Mode sections are pruned only when all three mode bookmarks exist; if any is
            // missing, none of them is removed.
            if (sevenMode != null && clusterMode != null && eSeries != null)
            {
                // The branches follow the same order as OpenAndPopulateTemplate; mode matters only
                // for mixed scenarios, where "C-mode" drops the 7-mode section and any other mode
                // drops the cluster-mode section, and E-Series is always dropped.
                if (this.ScenarioHasMixedMode)
                {
                    // For separate files
                    if ("C-mode".Equals(mode))
                    {
                        Bookmarks.RemoveBookmarkWithContent(sevenMode);
                    }
                    else
                    {
                        Bookmarks.RemoveBookmarkWithContent(clusterMode);
                    }

                    Bookmarks.RemoveBookmarkWithContent(eSeries);
                }
                else if (this.ScenarioHasClusterModeOnly)
                {
                    Bookmarks.RemoveBookmarkWithContent(sevenMode);
                    Bookmarks.RemoveBookmarkWithContent(eSeries);
                }
                else if (this.ScenarioHasESeriesOnly)
                {
                    Bookmarks.RemoveBookmarkWithContent(sevenMode);
                    Bookmarks.RemoveBookmarkWithContent(clusterMode);
                }
                else
                {
                    Bookmarks.RemoveBookmarkWithContent(clusterMode);
                    Bookmarks.RemoveBookmarkWithContent(eSeries);
                }
            }
        }

        // Set Properties with LET feature, it will add new properties if they are not contained yet
        private void SetCustomPropertiesValue(CustomDocumentProperties props, String name, String value)
        {
            // A null value is stored as an empty string. An existing property, for example one
            // defined in the template, is overwritten; otherwise a new string property is added.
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

        // Set Properties with LET feature, it will add new properties if they are not contained yet
        private void AddCustomPropertiesValue(CustomDocumentProperties props, String name, String value)
        {
            // Same as SetCustomPropertiesValue except that a null value is passed on unchanged.
            if (props.Contains(name))
            {
                props[name].Value = value;
            }
            else
            {
                props.Add(name, value);
            }
        }

        // Add generated document which has 1 record to main document
        private void AppendDocument(ref Document destination, Document source)
        {
            // The first source becomes the destination itself, so every later append modifies that
            // merged document.
            if (destination == null)
            {
                destination = source;
                return;
            }

            // Title and last-page files keep their own sections, with their section breaks and
            // page setup. For every other file, the first section's content is merged into the
            // destination's last section so it continues on the same page flow, and any further
            // sections are added after it.
            if (source.OriginalFileName.Contains("_LastPage.Doc") || source.OriginalFileName.Contains("_TitlePage.Doc") ||
                source.OriginalFileName.Contains("_Last_Page.Doc") || source.OriginalFileName.Contains("_Title_Page.Doc"))
            {
                // Append all the sections of the source document as separate sections.
                foreach (Section section in source.Sections)
                {
                    // ImportNode with children deep-copies the section into the destination, since
                    // Aspose.Words nodes from another document cannot be appended directly.
                    var node = destination.ImportNode(section, true);
                    destination.AppendChild(node);
                }
            }
            else
            {
                foreach (Section section in source.Sections)
                {
                    var node = destination.ImportNode(section, true);

                    // Handle the first sections
                    if (section.Equals(source.FirstSection))
                    {
                        // Import the first section's content into the last section of the destination.
                        destination.LastSection.AppendContent(node as Section);
                    }
                    else
                    {
                        destination.AppendChild(node);
                    }
                }
            }
        }

        // Use for clean one field without merge string issue like ClearMergeString
        // Like a RegularExpression in ReportingEngine.
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler)
        {
            // Passing null gives every region a placeholder row, so the handler runs for all
            // regions.
            ExecuteCustomLogicOnEmptyRegions(doc, handler, null);
        }

        /// <summary>
        /// Unlike MailMergeDocument, this replaces the cleanup options rather than adding to them,
        /// then registers the handler and merges the document against the placeholder dataset built
        /// from its own field names.
        /// </summary>
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler, ArrayList regionsList)
        {
            doc.MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveUnusedRegions;

            // Simply tell the MailMerge engine to execute our callback handler when there is no data
            // to merge to a MERGEFIELD.
            doc.MailMerge.FieldMergingCallback = handler;

            // For Empty Table or Row with most fields "NA". Position Note: in merge field is not MergeField.FieldName but MailMerge.GetFieldNames()
            doc.MailMerge.ExecuteWithRegions(CreateDataSourceFromDocumentRegions(doc, regionsList));
        }

        // Give the option to remove a part of the missing empty place otherwise it will show the name. 
        private static DataSet CreateDataSourceFromDocumentRegions(Document doc, ArrayList regionsList)
        {
            // Field names are read in document order. "TableStart:X" sets the current region; the
            // next field becomes the single column of table X, and later fields up to the next
            // TableStart are ignored. For fields TableStart:Disks, Size, Count, TableEnd:Disks,
            // table Disks gets column Size and, when regionsList is null or lists Disks, one row
            // "FirstField". Tables left without rows are dropped by RemoveUnusedRegions.
            DataSet dataSet = new DataSet();
            String tableName = null;
            foreach (String fieldName in doc.MailMerge.GetFieldNames())
            {
                // Detect regions (just text, not actual region fields)
                if (fieldName.Contains("TableStart:"))
                {
                    // Get the table name
                    tableName = fieldName.Substring("TableStart:".Length);
                    continue;
                }

                // tableName is reset after the first field, so only one column is created per
                // region, and a repeated region name keeps the table made at its first occurrence.
                if (tableName != null)
                {
                    // We only really need to add one row per table. The rest of the row is empty. Duplicates are ignored automatically.
                    if (dataSet.Tables[tableName] == null)
                    {
                        DataTable table = new DataTable(tableName);
                        table.Columns.Add(fieldName);
                        if (regionsList == null || regionsList.Contains(tableName))
                        {
                            table.Rows.Add(new object[] { "FirstField" });
                        }

                        dataSet.Tables.Add(table);
                    }

                    tableName = null;
                }
            }

            return dataSet;
        }

        private bool LogReportGeneratedMetric()
        {
            // The returned bool is not used by the caller.
            return Util.LogReportGenerated(GaldaLor.Synergy.Metrics.ReportGeneratedMetric.ReportType.WORD_DOC, this.model, "YOUR_APPLICATION_ID");
        }

        private string OpenSaveFileDialogAndChooseDirectory(string outputName)
        {
            string folder = string.Empty;

            // The dialog starts at the default output path for this project and scenario; only
            // Cancel yields an empty string, and any other result returns the selected path.
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.ShowNewFolderButton = true;

            string defaultSavingPath = Util.CreateDefaultOutputLocation(this.project, this.scenario.Name, outputName);
            folderDialog.SelectedPath = defaultSavingPath;

            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return string.Empty;
            }

            folder = folderDialog.SelectedPath;

            return folder;
        }
    }
}
