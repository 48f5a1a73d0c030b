/*
 * Builds Word report documents with Aspose.Words from a scenario model. After the user picks an
 * output folder, it turns the model into a DataSet, mail-merges each selected template module
 * against it and joins the merged templates into one document. It then fills custom document
 * properties and drops bookmarked sections that do not fit the scenario's storage mode.
 * OpenAndPopulateTemplate is the entry point, and it sets the shared dataset field that
 * MailMergeDocument and CycleBookmarks read later. A scenario mixing C-mode with other
 * non-E-Series systems yields two documents, one per mode, and static helpers can also merge a
 * document's regions against a dummy data source built from its own field names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Properties;
using Aspose.Words.Reporting;
using Microsoft.VisualBasic;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.Model;
using GaldaLor.Synergy.Reports.Util;
using System.Xml;
using GaldaLor.Synergy.Common;
using System.Reflection;
using Microsoft.Win32;
using Control = System.Windows.Forms;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    public class NewDocumentEngine
    {
        /// <summary>
        /// Stays null until OpenAndPopulateTemplate assigns it; every merge and the bookmark
        /// pruning read this one DataSet.
        /// </summary>
        private DataSet dataset;
        private ScenarioModel model;
        private Project project;
        private ScenarioMetadata scenario;
        private String selectedLanguage;
        private Boolean isSorted;
        /// <summary>
        /// XML module list, queried by ProcessDocumentTemplate with the path Modules/Module[ID=...]
        /// to find each member's module name.
        /// </summary>
        private XmlDocument documentList;

        public NewDocumentEngine(ScenarioModel model, Project project, ScenarioMetadata scenario, String selectedLanguage, Boolean isSorted, XmlDocument documentList)
        {
            this.model = model;
            this.project = project;
            this.scenario = scenario;
            this.selectedLanguage = selectedLanguage;
            this.isSorted = isSorted;
            this.documentList = documentList;
        }

        /// <summary>
        /// Each read builds a fresh DataSet through BuildDatasetFromModel; OpenAndPopulateTemplate
        /// reads it once and keeps it in the dataset field.
        /// </summary>
        public DataSet TemplateDataset
        {
            get
            {
                return new BuildDatasetFromModel(model, isSorted).TemplateDataset;
            }
        }

        /// <summary>
        /// All returns true on an empty StorageSystems, so with no systems this and
        /// ScenarioHasClusterModeOnly are both true.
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
        /// True only when at least one C-mode system and at least one system that is neither C-mode
        /// nor E-Series are both present; E-Series systems on their own never make a scenario
        /// mixed.
        /// </summary>
        private bool ScenarioHasMixedMode
        {
            get
            {
                return model.StorageSystems.Any(system => system.IsCMode) && model.StorageSystems.Any(system => !(system.IsESeries()) && !(system.IsCMode));
            }
        }

        /// <summary>
        /// Asks for a folder, checks that every system has a known platform, then saves one or two
        /// .doc files and opens the folder in Explorer. The metric is logged before the dialog, so
        /// a cancelled run is logged too, and an empty folder string means the dialog was cancelled
        /// and nothing more happens.
        /// </summary>
        public void OpenAndPopulateTemplate(IEnumerable<DocumentMember> documentMembers)
        {
            LogReportGeneratedMetric();

            try
            {
                String folder = OpenSaveFileDialogAndChooseDirectory("Word Doc");
                String fileName = "RDSPlus_Doc";

                if (folder.Length > 0)
                {
                    // Any system without a bound platform stops the whole run: a message lists
                    // those systems and no document is written.
                    var toReportSystems = model.StorageSystems.Where(s => s.BoundPlatformIfKnown == null);
                    if (toReportSystems.Count() > 0)
                    {
                        string systemsName = string.Empty;
                        // Builds "A, B, " for systems A and B; Trim and then Trim(',') drop the
                        // trailing space and comma, so the message shows "A, B".
                        toReportSystems.ToList().ForEach(s => { systemsName = systemsName + s.GetStorageSystemName() + ", "; });

                        Interaction.MsgBox("Product database lacks details for platform. Hence Word output could not be generated for following systems: " + systemsName.Trim().Trim(','), MsgBoxStyle.OkOnly, null);
                        return;
                    }


                    // Must be assigned before SaveDocument, since MailMergeDocument and
                    // CycleBookmarks read this field.
                    dataset = TemplateDataset;
                    // Checked in this order: mixed gives two files with _ClusterMode and _7Mode
                    // suffixes; all C-mode, including an empty system list, gives C-mode; all
                    // E-Series gives E-Series; anything else, such as only C-mode plus E-Series
                    // systems, falls through to 7-mode.
                    if (ScenarioHasMixedMode)
                    {
                        SaveDocument(documentMembers, folder, fileName + "_ClusterMode", "C-mode");
                        SaveDocument(documentMembers, folder, fileName + "_7Mode", "7-mode");
                    }
                    else if (ScenarioHasClusterModeOnly)
                    {
                        SaveDocument(documentMembers, folder, fileName, "C-mode");
                    }
                    else if (ScenarioHasESeriesOnly)
                    {
                        SaveDocument(documentMembers, folder, fileName, "E-Series");
                    }
                    else
                    {
                        SaveDocument(documentMembers, folder, fileName, "7-mode");
                    }


                    System.Diagnostics.Process.Start("explorer.exe", folder);
                }
            }
            catch (IOException)
            {
                // Shown for any IOException, such as saving over a file another program holds
                // open; every other exception falls to the generic box below with its message.
                MessageBox.Show("Cannot save document because another process (probably Microsoft Word) already has this file open.", "Output Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception generalException)
            {
                MessageBox.Show(String.Format("The system cannot produce the output. {0} If the problem persists, please contact Synergy support team.",  generalException.Message), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds the document for one mode and saves it as folder/fileName.doc; Aspose picks the
        /// save format from the .doc extension.
        /// </summary>
        private void SaveDocument(IEnumerable<DocumentMember> documentMembers, string folder, String fileName, String mode)
        {
            Document mainDoc = ProcessDocumentTemplate(documentMembers, mode);
            mainDoc.Save(Path.Combine(folder, fileName + ".doc"));
        }

        /// <summary>
        /// Resolves each document member to a template file and merges and appends them in member
        /// order, holding back the Base module's references page and last page until the end,
        /// references first. It then refreshes TOC fields, sets custom properties, updates fields,
        /// removes bookmarks that do not apply and updates fields once more.
        /// </summary>
        private Document ProcessDocumentTemplate(IEnumerable<DocumentMember> documentMembers, string mode)
        {
            Document mainDoc = null;
            String rdsLastPage = null;
            String rdsReferencePage = null;
            documentMembers.ToList().ForEach(delegate (DocumentMember documentMember)
            {

                // Finds the member's module by ID in the module list XML; its Name child picks the
                // template subfolder.
                XmlNode moduleNode = documentList.SelectSingleNode("Modules/Module[ID=" + documentMember.ModuleID + "]");
                String moduleName = XmlUtil.GetChildElementText(moduleNode, "Name", false);
                String documentPath = null;
                // Base templates sit directly under DocumentModules/<language>/Base with no mode
                // folder, and only they are checked for the references and last pages.
                if ("Base".Equals(moduleName))
                {
                    documentPath = Path.Combine(GetModuleDirectory, this.selectedLanguage, moduleName, string.Format("{0}.{1}", documentMember.Name, documentMember.Type));
                    if (documentPath.Contains("_Last_Page.Doc"))
                    {
                        rdsLastPage = documentPath;
                    }
                    if (documentPath.Contains("References"))
                    {
                        rdsReferencePage = documentPath;
                    }
                }
                else
                {
                    // Other modules try a mode folder first and fall back to the language folder,
                    // e.g. language en, mode C-mode, module M: DocumentModules/en/C-mode/M if it
                    // exists, else DocumentModules/en/M.
                    String templateNameFolder = Path.Combine(GetModuleDirectory, this.selectedLanguage, mode, moduleName);
                    if (!Directory.Exists(templateNameFolder))
                    {
                        templateNameFolder = Path.Combine(GetModuleDirectory, this.selectedLanguage, moduleName);
                    }

                    documentPath = Path.Combine(templateNameFolder, string.Format("{0}.{1}", documentMember.Name, documentMember.Type));
                }

                // Missing files are skipped silently; the paths just stored as references or last
                // page are skipped here so each is merged once, after the loop.
                if (File.Exists(documentPath) && !(documentPath.Equals(rdsReferencePage) || documentPath.Equals(rdsLastPage)))
                {
                    MailMergeDocument(ref mainDoc, documentPath);
                }

            });

            // Appended after all other members, so the references page comes right before the last
            // page at the end.
            if (!string.IsNullOrEmpty(rdsReferencePage))
            {
                MailMergeDocument(ref mainDoc, rdsReferencePage);
            }

            if (!string.IsNullOrEmpty(rdsLastPage))
            {
                MailMergeDocument(ref mainDoc, rdsLastPage);
            }

            // TOC fields are updated on their own range first, before the document-wide updates
            // below.
            foreach (FieldStart field in mainDoc.SelectNodes("//FieldStart"))
            {
                if (field.FieldType == FieldType.FieldTOC)
                {
                    field.Range.UpdateFields();
                }
            }

            // Properties are set before the field update so fields reading them show the new
            // values; fields are updated again after CycleBookmarks because removing bookmarked
            // content changes the document.
            this.PopulateCustomProperties(mainDoc, mode);
            mainDoc.Range.UpdateFields();
            
            CycleBookmarks(mainDoc, mode);

            mainDoc.UpdateFields();

            return mainDoc;
        }

        /// <summary>
        /// Loads one template, merges its regions against the shared dataset and appends the result
        /// to mainDoc; through the ref the first template becomes mainDoc itself.
        /// RemoveUnusedRegions is OR-ed in, so cleanup options already set in the template stay
        /// set.
        /// </summary>
        private void MailMergeDocument(ref Document mainDoc, String templateName)
        {
            Document doc = new Document(templateName);
            doc.MailMerge.CleanupOptions |= MailMergeCleanupOptions.RemoveUnusedRegions;
            doc.MailMerge.ExecuteWithRegions(this.dataset);

            AppendDocument(ref mainDoc, doc);
        }

        /// <summary>
        /// Returns the DocumentModules folder beside the assembly; the code base is a file URI, so
        /// it goes through Uri.LocalPath to get a file system path.
        /// </summary>
        private string GetModuleDirectory
        {
            get
            {
                Uri uri = new Uri(this.GetType().Assembly.EscapedCodeBase);
                string path = System.IO.Path.GetDirectoryName(uri.LocalPath);
                path = Path.Combine(path, "DocumentModules");
                return path;
            }
        }

        /// <summary>
        /// Writes project and scenario details into custom document properties, storing null
        /// strings and missing dates as empty strings, then adds the environmental summary for the
        /// systems of the given mode.
        /// </summary>
        private void PopulateCustomProperties(Document document, String mode)
        {
            CustomDocumentProperties props = null;
            props = document.CustomDocumentProperties;           
            
            SetCustomPropertiesValue(props, "_CustomerName", project.CustomerName == null ? string.Empty : project.CustomerName);

            SetCustomPropertiesValue(props, "_ProjectName", project.Name == null ? string.Empty : project.Name);

            if (project.Customer.Addresses.Count > 0)
            {
                Address address = project.Customer.Addresses.First();
                // With every address part empty the format gives "  ,   ", which trims to "," and
                // is then stored as an empty string.
                string custAddress = String.Format("{0} {1} {2}, {3} {4} {5}", address.Street1, address.Street2, address.City, address.State, address.Country, address.PostalCode);
                custAddress = custAddress.Trim().Equals(",") ? string.Empty : custAddress;

                SetCustomPropertiesValue(props, "_Customer_Location", custAddress);
            }
            else
            {
                SetCustomPropertiesValue(props, "_Customer_Location", string.Empty);
            }

            // Uses the current culture's short date format, as the other dates below do.
            SetCustomPropertiesValue(props, "_GeneratedDate", DateTime.Now.ToShortDateString());

            SetCustomPropertiesValue(props, "_DocumentVersion", "1.0");

            SetCustomPropertiesValue(props, "_EngagementSummary", project.Notes == null ? string.Empty : project.Notes);

            SetCustomPropertiesValue(props, "OpportunityID", project.OpportunityID == null ? string.Empty : project.OpportunityID);

            SetCustomPropertiesValue(props, "SalesOrderNumber", project.SalesOrderNumber == null ? string.Empty : project.SalesOrderNumber);

            SetCustomPropertiesValue(props, "_PSAProjectNumber", project.PSAProjectNumber == null ? string.Empty : project.PSAProjectNumber);

            SetCustomPropertiesValue(props, "_TargetImplementDate", project.ImplementationDate.HasValue ? project.ImplementationDate.Value.ToShortDateString() : string.Empty);

            SetCustomPropertiesValue(props, "_TargetGoLivetDate", project.GoLiveDate.HasValue ? project.GoLiveDate.Value.ToShortDateString() : string.Empty);

            SetCustomPropertiesValue(props, "_CreatedDate", project.CreateDate.HasValue ? project.CreateDate.Value.ToShortDateString() : string.Empty);

            SetCustomPropertiesValue(props, "_LastUpdated", scenario.LastUpdatedDate.HasValue ? scenario.LastUpdatedDate.Value.ToShortDateString() : string.Empty);

            // C-mode documents summarise only C-mode systems; every other mode, E-Series included,
            // summarises all non-C-mode systems.
            if ("C-mode".Equals(mode))
            {
                var clusterModeSystems = model.OfType<StorageSystem>().Where(s => s.IsCMode);
                EnvironmentalCalculator sevenModeSystemCalc = new EnvironmentalCalculator(clusterModeSystems);
                ExportEnvDocumentEngine.BuildEnvSummaryToDocProperties(sevenModeSystemCalc, document);
            }
            else
            {
                var currentModeSystems = model.OfType<StorageSystem>().Where(system => !system.IsCMode);
                EnvironmentalCalculator clusterCalc = new EnvironmentalCalculator(currentModeSystems);
                ExportEnvDocumentEngine.BuildEnvSummaryToDocProperties(clusterCalc, document);
            }
        }

        /// <summary>
        /// Removes, together with their content, bookmarks whose name has no table in the dataset
        /// or only an empty one, then keeps just one of the SevenMode, CMode and ESeries bookmarks
        /// to suit the scenario. Names starting with an underscore, such as the hidden bookmarks
        /// Word creates, are left alone.
        /// </summary>
        private void CycleBookmarks(Document document, String mode = null)
        {
            Bookmark cModeBookmark = null;
            Bookmark sevenModeBookmark = null;
            Bookmark eseriesBookmark = null;

            // cycle down the list of bookmarks (from model: is 7 mode, cmode or hybrid?)
            // if our scenario is cmode, mixed, etc, remove bookmarks/fields that arent 
            // needed (for instance, legacy exports if our scenario is all cmode)
            foreach (Bookmark bookmark in document.Range.Bookmarks.Cast<Bookmark>().ToList())
            {
                if(! bookmark.Name.StartsWith("_") && !bookmark.Name.StartsWith("_"))
                {
                    // If several bookmarks share a prefix, the last one in the collection is the
                    // one remembered.
                    if (bookmark.Name.StartsWith("SevenMode"))
                    {
                        sevenModeBookmark = bookmark;
                    }
                    if (bookmark.Name.StartsWith("CMode"))
                    {
                        cModeBookmark = bookmark;
                    }
                    if (bookmark.Name.StartsWith("ESeries"))
                    {
                        eseriesBookmark = bookmark;
                    }
                    //...and we dont have document data for it...
                    if (!dataset.Tables.Contains(bookmark.Name)   || (dataset.Tables.Contains(bookmark.Name) && dataset.Tables[bookmark.Name].Rows.Count == 0))
                    {
                        // and isnt one of these 3 bookmarks (which have important formatting info rendered
                        // into the word document that supercedes results in the database dataset), delete it
                        if (!bookmark.Name.StartsWith("SevenMode") && !bookmark.Name.StartsWith("CMode") && !bookmark.Name.StartsWith("ESeries"))
                        {
                            // The loop runs over a copy of the collection, so removing the bookmark
                            // with its content does not change what is being iterated.
                            Bookmarks.RemoveBookmarkWithContent(bookmark);                            
                        }
                    }
                }
            }

            // The mode-based removal runs only when all three prefixed bookmarks were found; if
            // any is missing, none of them is removed.
            if (sevenModeBookmark != null && cModeBookmark != null && eseriesBookmark != null)
            {
                //edit paragraph show based on mode
                if (ScenarioHasMixedMode)
                {
                    // In a mixed scenario each of the two documents keeps the bookmark for its own
                    // mode, e.g. the C-mode file drops SevenMode and ESeries.
                    if ("C-mode".Equals(mode))
                    {
                        Bookmarks.RemoveBookmarkWithContent(sevenModeBookmark);
                    }
                    else
                    {
                        Bookmarks.RemoveBookmarkWithContent(cModeBookmark);
                    }
                    Bookmarks.RemoveBookmarkWithContent(eseriesBookmark);
                    return;

                }
                else if (ScenarioHasClusterModeOnly)
                {
                    Bookmarks.RemoveBookmarkWithContent(sevenModeBookmark);                   
                    Bookmarks.RemoveBookmarkWithContent(eseriesBookmark);                   
                    return;
                }
                else if (ScenarioHasESeriesOnly)
                {
                    Bookmarks.RemoveBookmarkWithContent(sevenModeBookmark);
                    Bookmarks.RemoveBookmarkWithContent(cModeBookmark);                    
                    return;
                }
                {
                    // Reached only when none of the branches above returned, which is the 7-mode
                    // case, so only SevenMode is kept.
                    Bookmarks.RemoveBookmarkWithContent(cModeBookmark);
                    Bookmarks.RemoveBookmarkWithContent(eseriesBookmark);                    
                }
                
            }
        }

        /// <summary>
        /// Updates the property if it exists, otherwise adds it, storing null as an empty string.
        /// </summary>
        private void SetCustomPropertiesValue(CustomDocumentProperties props, string name, string value)
        {            
            if (value == null) value = string.Empty;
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
        /// Same update-or-add as SetCustomPropertiesValue, without turning null into an empty
        /// string.
        /// </summary>
        private void AddCustomPropertiesValue(CustomDocumentProperties props, string name, string value)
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
        /// Appends source to destination; while destination is still null, source simply becomes
        /// the destination with no import.
        /// </summary>
        private void AppendDocument(ref Document destination, Document source)
        {
            if (destination == null)
            {
                destination = source;
                return;
            }                
            
            // Title and last page templates contribute only their first section, imported whole
            // and added as a separate section.
            if (source.OriginalFileName.Contains("_LastPage.Doc") || source.OriginalFileName.Contains("_TitlePage.Doc") || source.OriginalFileName.Contains("_Last_Page.Doc") || source.OriginalFileName.Contains("_Title_Page.Doc"))
            {

                Node importedPageNode = destination.ImportNode(source.Sections[0], true);               
                destination.AppendChild(importedPageNode);
                return;
            }
            foreach (Section sect in source.Sections)
            {
                Node importNode = destination.ImportNode(sect, true, ImportFormatMode.UseDestinationStyles);

                // The first section's content is joined into the destination's last section after
                // that section's last paragraph is removed, so no empty paragraph is left at the
                // join; later sections are appended as whole sections, all using the destination's
                // styles.
                if (sect.Equals(source.FirstSection))
                {
                    destination.LastSection.Body.LastParagraph.Remove();
                    destination.LastSection.AppendContent(importNode as Section);
                }
                else
                {
                    
                    destination.AppendChild(importNode);
                }

            }
        }        

        /// <summary>
        /// Passing null as the region list means every region found in the document gets a data
        /// row.
        /// </summary>
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler)
        {
            ExecuteCustomLogicOnEmptyRegions(doc, handler, null);
        }

        /// <summary>
        /// Replaces the cleanup options with RemoveUnusedRegions, installs the callback and merges
        /// against a dataset built from the document's own regions, so the callback runs for
        /// regions given a row and regions with no data are removed.
        /// </summary>
        public static void ExecuteCustomLogicOnEmptyRegions(Document doc, IFieldMergingCallback handler, ArrayList regionsList)
        {
            doc.MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveUnusedRegions;
            doc.MailMerge.FieldMergingCallback = handler;
            doc.MailMerge.ExecuteWithRegions(CreateDataSourceFromDocumentRegions(doc, regionsList));
        }

        /// <summary>
        /// Walks the merge field names: a TableStart:Name field sets the region, and the next field
        /// name becomes the only column of a table with that name. For example TableStart:Orders,
        /// Id, Name gives table Orders with column Id; a region already in the set is not added
        /// again.
        /// </summary>
        private static DataSet CreateDataSourceFromDocumentRegions(Document doc, ArrayList regionsList)
        {
            DataSet dsRegions = new DataSet();
            String regionName = null;

            foreach (string fieldName in doc.MailMerge.GetFieldNames())
            {
                if (fieldName.Contains("TableStart:"))
                {
                    regionName = fieldName.Substring("TableStart:".Length);
                }
                else if (regionName != null)
                {
                    if (dsRegions.Tables[regionName] == null)
                    {
                        DataTable table = new DataTable(regionName);
                        table.Columns.Add(fieldName);

                        // Use this 'if' construct if you want to choose where to add data during mail merge.
                        if (regionsList == null || regionsList.Contains(regionName))
                        {
                            // Add data to this region.
                            table.Rows.Add("FirstField");
                        }

                        dsRegions.Tables.Add(table);
                    }

                    // Discover next region.
                    regionName = null;
                }
            }

            return dsRegions;
        }

        /// <summary>
        /// Logs an HLD report metric for the model's systems; the caller ignores the returned flag.
        /// </summary>
        private Boolean LogReportGeneratedMetric()
        {
            return Util.Util.LogReportGenerated(ReportGeneratedMetric.ReportType.HLD, this.model, "com.galdalor.pelnevan.synergy.SynergyApp");
        }

        /// <summary>
        /// Creates the default output folder under MyPortfolio before showing the dialog, so it
        /// exists even if the user cancels. Cancel returns an empty string, which the caller reads
        /// as no folder; any other result returns the selected path.
        /// </summary>
        private String OpenSaveFileDialogAndChooseDirectory(String outputName)
        {
            // Configure folder browser dialog
            var folderBrowserDialog = new Control.FolderBrowserDialog();                   
            folderBrowserDialog.ShowNewFolderButton = true;            
            String currentlyselectedFolder = null;
            currentlyselectedFolder = Util.Util.CreateDefaultOutputLocation(project, scenario.Name, outputName);
            folderBrowserDialog.SelectedPath = currentlyselectedFolder;
            var folderSelectionResult = folderBrowserDialog.ShowDialog();
            if (folderSelectionResult == Control.DialogResult.Cancel)
            {
                return String.Empty;
            }
            else
            {
                currentlyselectedFolder = folderBrowserDialog.SelectedPath;
            }
            return currentlyselectedFolder;
            
        }
    }
}
