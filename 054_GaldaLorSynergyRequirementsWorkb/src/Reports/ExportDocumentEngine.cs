/*
 * Builds one Aspose.Words report from a scenario model's requirements and saves it as Word or PDF.
 * The constructor copies the model's requirements, finds the template folder beside the loaded
 * assembly and lists the .doc files in it. BuildDocument opens the title template and then walks
 * the requirement types in a fixed order. For each requirement it loads that type's template,
 * writes custom document properties from the requirement's key/value map through the shared
 * AsposeWordsUtil instance, refreshes fields, and moves the template's sections onto the end of
 * the title document. Profile templates have surplus tables stripped by RemoveUndefinedProfiles;
 * the export methods log a metric, then build and save.
 */
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using Document = Aspose.Words.Document;
using DocumentBuilder = Aspose.Words.DocumentBuilder;
using Section = Aspose.Words.Section;
using Node = Aspose.Words.Node;
using Cell = Aspose.Words.Tables.Cell;
using Row = Aspose.Words.Tables.Row;
using Table = Aspose.Words.Tables.Table;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Metrics;
using System.Security.Principal;


namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.Reports
{
    /// <summary>
    /// Requirements is copied into a new list by the constructor, so requirements added to the
    /// model afterwards do not appear in documents built by this instance.
    /// </summary>
    public class ExportDocumentEngine
    {
        #region Local Variables

        /// <summary>
        /// Kept for LogReportGeneratedMetric, which reads the model's storage systems at export
        /// time rather than at construction.
        /// </summary>
        readonly ScenarioModel model;
        /// <summary>
        /// Supplies the project name and customer name written to the title page.
        /// </summary>
        Project project;

        #endregion

        #region Properties

        /// <summary>
        /// Snapshot taken with ToList in the constructor; BuildDocument filters it by
        /// RequirementTypeIdentifier, so pages of one type appear in this list's order.
        /// </summary>
        public List<Requirement> Requirements
        {
            get;
            private set;
        }

        /// <summary>
        /// Every template path in BuildDocument is combined with this folder, so each template file
        /// must sit directly in it under the exact name used there.
        /// </summary>
        public string TemplateDirPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Full paths of every matching file under TemplateDirPath, including subfolders;
        /// ReadAvailableDocModules replaces the whole list on each call.
        /// </summary>
        public List<string> FileList
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// TemplateDirPath must be set before ReadAvailableDocModules runs, because the scan
        /// searches that folder; if the folder is absent, Directory.GetFiles throws and
        /// construction fails.
        /// </summary>
        public ExportDocumentEngine(ScenarioModel model, Project project)
        {
            Requirements = model.Requirements.ToList();

            this.model = model;
            this.project = project;

            TemplateDirPath = GetFullTemplatePath();
            ReadAvailableDocModules();
        }

        #endregion

        #region Public Methods

        private string GetFullTemplatePath()
        {
            var uri = new Uri(GetType().Assembly.EscapedCodeBase);
            string assemblyFolder = Path.GetDirectoryName(uri.LocalPath);
            // Continuing the example, the result is C:\Apps\My Plugin\DocumentTemplates\English.
            string templateDirPath = Path.Combine(assemblyFolder, "DocumentTemplates", "English");

            return templateDirPath;
        }

        /// <summary>
        /// Public so callers can rescan after the template folder changes; it overwrites FileList
        /// rather than adding to it.
        /// </summary>
        public void ReadAvailableDocModules()
        {
            // The scan below uses a three-letter extension pattern, which Directory.GetFiles on
            // Windows also matches against longer extensions such as .docx.
            string[] fileList = null;

            // Retrieve all the available modules in the templates directory.
            fileList = Directory.GetFiles(TemplateDirPath, "*.doc", SearchOption.AllDirectories);

            //Create a new list of the available requirement modules.
            FileList = fileList.ToList();
        }

        /// <summary>
        /// This will build the document based on the information that's available in ScenarioModel.
        /// </summary>
        /// <returns>A in-memory document that needs to be saved</returns>
        public Document BuildDocument()
        {
            // One utility instance serves every Copy method in this build; each call writes custom
            // properties into whichever template document it is given.
            AsposeWordsUtil util = AsposeWordsUtil.Instance;
            Document doc = null;

            // First page
            doc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_TitlePage_en_letter.doc"));
            // The title document is filled first and then becomes the destination for every later
            // template, so the title page is always the first section of the result.
            PopulateTitle(util, doc);

            // CIFS
            var CIFSInstances = Requirements.Where(req => "CIFS".Equals(req.RequirementTypeIdentifier));
            // Type identifiers are compared exactly and case-sensitively, so requirements with any
            // other identifier produce no pages. A fresh template is loaded for each requirement
            // because AppendDocument drains the template's sections.
            foreach (var currentReq in CIFSInstances)
            {
                var requirement = currentReq;
                var appSpecificReqs = requirement.ApplicationSpecificRequirements;

                var tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_CIFS_en_letter.doc"));
                CopyCIFSRequirements(util, tmpDoc, requirement);
                // Output order is title page, then all requirements of this type, then the next
                // types, then the last page, whatever order the requirements list has across
                // types.
                AppendDocument(doc, tmpDoc);
            }

            // Exchange
            var exchangeInstances = Requirements.Where(req => "Exchange".Equals(req.RequirementTypeIdentifier));
            foreach (var currentReq in exchangeInstances)
            {
                var requirement = currentReq;
                var appSpecificReqs = requirement.ApplicationSpecificRequirements;
                // A missing ExchangeDetails key counts as "Basic"; any other value, even "basic"
                // in lower case, selects the advanced template.
                string exchangeType = appSpecificReqs.ContainsKey("ExchangeDetails") ? appSpecificReqs["ExchangeDetails"] : "Basic";

                Aspose.Words.Document tmpDoc = null;
                if ("Basic".Equals(exchangeType))
                {
                    tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_Exchange_en_letter.doc"));
                    CopyExchangeRequirements(util, tmpDoc, requirement);
                }
                else
                {
                    // The advanced template carries per-profile mailbox fields, which only
                    // CopyExchangeAdvancedRequirements fills.
                    tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_ExchangeAdvanced_en_letter.doc"));
                    CopyExchangeAdvancedRequirements(util, tmpDoc, requirement);
                }

                AppendDocument(doc, tmpDoc);
            }

            // Custom Apps
            var customAppsInstances = Requirements.Where(req => "Custom Application".Equals(req.RequirementTypeIdentifier));
            // Each requirement of this type gets its own copy of the template, filled with up to
            // eight workload profiles.
            foreach (var currentReq in customAppsInstances)
            {
                var requirement = currentReq;
                var appSpecificReqs = requirement.ApplicationSpecificRequirements;

                var tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_CustomApps_en_letter.doc"));
                CopyCustomAppsRequirements(util, tmpDoc, requirement);
                AppendDocument(doc, tmpDoc);
            }

            // Database
            var databaseInstances = Requirements.Where(req => "Database".Equals(req.RequirementTypeIdentifier));
            foreach (var currentReq in databaseInstances)
            {
                var requirement = currentReq;
                var appSpecificReqs = requirement.ApplicationSpecificRequirements;
                // Same rule as above: no DatabaseDetails key means "Basic", and any value other
                // than exactly "Basic" picks the advanced template.
                string databaseType = appSpecificReqs.ContainsKey("DatabaseDetails") ? appSpecificReqs["DatabaseDetails"] : "Basic";

                Aspose.Words.Document tmpDoc = null;
                if ("Basic".Equals(databaseType))
                {
                    tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_Database_en_letter.doc"));
                    CopyDatabaseRequirements(util, tmpDoc, requirement);
                }
                else
                {
                    tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_DatabaseAdv_en_letter.doc"));
                    // The advanced database template receives the common properties plus the I/O,
                    // rate, latency and growth properties.
                    CopyDatabaseAdvancedRequirements(util, tmpDoc, requirement);
                }

                AppendDocument(doc, tmpDoc);
            }

            // Virtual Desktop
            var vdbInstances = Requirements.Where(req => "Virtual Desktop".Equals(req.RequirementTypeIdentifier));
            // Virtual desktop requirements come last among the requirement pages, just before the
            // closing template.
            foreach (var currentReq in vdbInstances)
            {
                var requirement = currentReq;
                var appSpecificReqs = requirement.ApplicationSpecificRequirements;

                var tmpDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_VDI_en_letter.doc"));
                CopyVirtualDesktopRequirements(util, tmpDoc, requirement);
                AppendDocument(doc, tmpDoc);
            }

            // Last page
            var tmpLastPageDoc = new Aspose.Words.Document(Path.Combine(TemplateDirPath, "RWB_LastPage_en_letter.doc"));
            // The closing template is appended unchanged; no properties are written into it.
            AppendDocument(doc, tmpLastPageDoc);

            // The document is only in memory; the export methods save it.
            return doc;
        }

        /// <summary>
        /// This will move all sections of the source Document to the end of the destination Document
        /// </summary>
        public void AppendDocument(Document destDoc, Document srcDoc)
        {
            if (destDoc == null)
            {
                destDoc = srcDoc;
                return;
            }

            // Index 0 is taken on each pass because RemoveAt shifts the remaining sections down,
            // so the loop drains the source front to back, keeps section order and leaves the
            // source empty. The import step is needed because Aspose.Words rejects adding a node
            // that belongs to a different document.
            while (srcDoc.Sections.Count > 0)
            {
                // Section to insert.
                Section sectionToInsert = srcDoc.Sections[0];

                // When you import nodes using this method, you need to specify whether you want to perform a deep import or not.
                // Deep import imports all the children of an imported node into the destination document while making a copy the node.
                // If you want your imported node to be inserted without children then use false as an argument instead.
                Section copySection = (Section)destDoc.ImportNode(sectionToInsert, true);

                // Remove section from source document.
                srcDoc.Sections.RemoveAt(0);

                // Add section to the destination document.
                destDoc.Sections.Add(copySection);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes four custom properties and then updates fields, so fields in the title template
        /// that reference these properties show the new values.
        /// </summary>
        private void PopulateTitle(AsposeWordsUtil util, Document doc)
        {
            // Read when the document is built, so the name shown is that of the user running the
            // export.
            string userFullName = SynergyUserCredentials.Instance.UserInfo.FullName;

            util.SetDocumentProperty(doc, "ProjectName", project.Name);
            util.SetDocumentProperty(doc, "BusinessName", project.CustomerName);
            util.SetDocumentProperty(doc, "SynergyUserFullName", userFullName);
            // A fixed company string, not taken from the project or the user.
            util.SetDocumentProperty(doc, "SynergyUserCompany", "GaldaLor");

            doc.Range.UpdateFields();
        }

        private void CopyCIFSRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;
            // The indexer and int.Parse throw when the key is missing or not numeric, and that
            // exception aborts the whole BuildDocument.
            int profileCount = int.Parse(appSpecificReqs["NumberofUserProfiles"]);
            // Number of profile slots the template is laid out for.
            int totalProfiles = 4;


            // Basic
            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : string.Empty);
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "VirusScanning", appSpecificReqs.ContainsKey("VirusScanning") ? appSpecificReqs["VirusScanning"] : string.Empty);
            util.SetDocumentProperty(doc, "SMBSigning", appSpecificReqs.ContainsKey("SMBSigning") ? appSpecificReqs["SMBSigning"] : string.Empty);
            util.SetDocumentProperty(doc, "SnapMirrored", appSpecificReqs.ContainsKey("SnapMirrored") ? appSpecificReqs["SnapMirrored"] : string.Empty);
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            // Profiles
            for (int i = 1; i <= profileCount; ++i)
            {
                // A slot without a UserType key gets none of its four properties written by this
                // method.
                if (appSpecificReqs.ContainsKey("UserType" + i))
                {
                    util.SetDocumentProperty(doc, "Profile" + i + "_UserType", appSpecificReqs.ContainsKey("UserType" + i) ? appSpecificReqs["UserType" + i] : string.Empty);
                    // Missing counts, sizes and concurrency values are written as "0".
                    util.SetDocumentProperty(doc, "Profile" + i + "_UserCount", appSpecificReqs.ContainsKey("NumberOfUsers" + i) ? appSpecificReqs["NumberOfUsers" + i] : "0");
                    util.SetDocumentProperty(doc, "Profile" + i + "_HomeDirSize", appSpecificReqs.ContainsKey("SizeofHomeDirectory" + i) ? appSpecificReqs["SizeofHomeDirectory" + i] : "0");
                    util.SetDocumentProperty(doc, "Profile" + i + "_Concurrency", appSpecificReqs.ContainsKey("Concurrency" + i) ? appSpecificReqs["Concurrency" + i] : "0");
                }
            }

            // Passing profileCount + 1 keeps one extra leading table. With 2 profiles, 3 is passed
            // and tables 4 and 5 are removed; with 4 profiles only table 5 is removed.
            RemoveUndefinedProfiles(doc, profileCount + 1, totalProfiles);

            // Fields are refreshed once, after every property is written, so each field sees final
            // values.
            doc.Range.UpdateFields();
        }

        /// <summary>
        /// Reads only the keys with suffix 1, i.e. the first mailbox profile, into single-profile
        /// properties.
        /// </summary>
        private void CopyExchangeRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;

            // A missing application name falls back to a fixed default text rather than an empty
            // string.
            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : "Exchange 2010");
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "ExchangeMailboxCount", appSpecificReqs.ContainsKey("NumberofMailbox1") ? appSpecificReqs["NumberofMailbox1"] : "1");
            util.SetDocumentProperty(doc, "ExchangeAvgMailboxSize", appSpecificReqs.ContainsKey("AverageMailboxSize1") ? appSpecificReqs["AverageMailboxSize1"] : "1");
            util.SetDocumentProperty(doc, "ExchangeOutlookMode", appSpecificReqs.ContainsKey("OutlookMode1") ? appSpecificReqs["OutlookMode1"] : "Cached");
            util.SetDocumentProperty(doc, "ExchangeDbSize", appSpecificReqs.ContainsKey("SizeofExchangeDB") ? appSpecificReqs["SizeofExchangeDB"] : "0");
            util.SetDocumentProperty(doc, "ExchangeLogSize", appSpecificReqs.ContainsKey("SizeofExchangeLogs") ? appSpecificReqs["SizeofExchangeLogs"] : "0");
            util.SetDocumentProperty(doc, "ExchangeBackupRetention", appSpecificReqs.ContainsKey("OnlineBackupRetention") ? appSpecificReqs["OnlineBackupRetention"] : "0");
            util.SetDocumentProperty(doc, "ExchangeBackupFailureTolerance", appSpecificReqs.ContainsKey("BackupFailureRetention") ? appSpecificReqs["BackupFailureRetention"] : "0");
            // The stored text goes through bool.Parse, which accepts "True" or "False" in any case
            // and maps them to "Yes" or "No"; text such as "yes" throws FormatException.
            util.SetDocumentProperty(doc, "ExchangeSnapMirrored", appSpecificReqs.ContainsKey("SnapMirrored") ? (bool.Parse(appSpecificReqs["SnapMirrored"]) ? "Yes" : "No") : "No");
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            doc.Range.UpdateFields();
        }

        private void CopyExchangeAdvancedRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;
            if (appSpecificReqs.ContainsKey("NumberofMailboxProfiles"))
                int.Parse(appSpecificReqs["NumberofMailboxProfiles"]);
            int totalProfiles = 4;

            // Basic
            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : "Exchange 2010");
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "ExchangeBackupRetention", appSpecificReqs.ContainsKey("OnlineBackupRetention") ? appSpecificReqs["OnlineBackupRetention"] : "0");
            util.SetDocumentProperty(doc, "ExchangeBackupFailureTolerance", appSpecificReqs.ContainsKey("BackupFailureRetention") ? appSpecificReqs["BackupFailureRetention"] : "0");
            util.SetDocumentProperty(doc, "ExchangeSnapMirrored", appSpecificReqs.ContainsKey("SnapMirrored") ? (bool.Parse(appSpecificReqs["SnapMirrored"]) ? "Yes" : "No") : "No");
            util.SetDocumentProperty(doc, "ExchangeDbSize", appSpecificReqs.ContainsKey("SizeofExchangeDB") ? appSpecificReqs["SizeofExchangeDB"] : "0");
            util.SetDocumentProperty(doc, "ExchangeLogSize", appSpecificReqs.ContainsKey("SizeofExchangeLogs") ? appSpecificReqs["SizeofExchangeLogs"] : "0");
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            // Profiles
            for (int i = 1; i <= totalProfiles; ++i)
            {
                util.SetDocumentProperty(doc, "ExchangeProfile" + i + "MailboxCount", appSpecificReqs.ContainsKey("NumberofMailbox" + i) ? appSpecificReqs["NumberofMailbox" + i] : "1");
                util.SetDocumentProperty(doc, "ExchangeProfile" + i + "AvgMailboxSize", appSpecificReqs.ContainsKey("AverageMailboxSize" + i) ? appSpecificReqs["AverageMailboxSize" + i] : "1");
                util.SetDocumentProperty(doc, "ExchangeProfile" + i + "OutlookMode", appSpecificReqs.ContainsKey("OutlookMode" + i) ? appSpecificReqs["OutlookMode" + i] : "Cached");
                util.SetDocumentProperty(doc, "ExchangeProfile" + i + "AvgMessageSize", appSpecificReqs.ContainsKey("AverageMessageSize" + i) ? appSpecificReqs["AverageMessageSize" + i] : "50");
                util.SetDocumentProperty(doc, "ExchangeProfile" + i + "ActivityLevel", appSpecificReqs.ContainsKey("MailBoxActivityPerDay" + i) ? appSpecificReqs["MailBoxActivityPerDay" + i] : "Light (5sent/20recieved)");
            }

            doc.Range.UpdateFields();
        }

        private void CopyCustomAppsRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;
            // A missing NumberofWorkloads key means one workload; a present but non-numeric value
            // throws FormatException.
            int profileCount = appSpecificReqs.ContainsKey("NumberofWorkloads") ? int.Parse(appSpecificReqs["NumberofWorkloads"]) : 1;
            // Number of workload slots the template is laid out for.
            int totalProfiles = 8;

            // Basic
            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : string.Empty);
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            // Profiles
            for (int i = 1; i <= profileCount; ++i)
            {
                // Each workload writes fourteen properties. Key names differ from property names
                // in places, e.g. Datasize feeds _DataSize and ThroughputType feeds
                // _ThroughputUnit.
                util.SetDocumentProperty(doc, "Profile" + i + "_Protocol", appSpecificReqs.ContainsKey("Protocol" + i) ? appSpecificReqs["Protocol" + i] : string.Empty);
                util.SetDocumentProperty(doc, "Profile" + i + "_DataSize", appSpecificReqs.ContainsKey("Datasize" + i) ? appSpecificReqs["Datasize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_SeqReadPct", appSpecificReqs.ContainsKey("LargeSeqRead" + i) ? appSpecificReqs["LargeSeqRead" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_SeqWritePct", appSpecificReqs.ContainsKey("LargeSequentialWrite" + i) ? appSpecificReqs["LargeSequentialWrite" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomReadPct", appSpecificReqs.ContainsKey("SmallRandomRead" + i) ? appSpecificReqs["SmallRandomRead" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomWritePct", appSpecificReqs.ContainsKey("SmallRandomWrite" + i) ? appSpecificReqs["SmallRandomWrite" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomWriteWorkingSet", appSpecificReqs.ContainsKey("RandomWriteWorkingSet" + i) ? appSpecificReqs["RandomWriteWorkingSet" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_ThroughputValue", appSpecificReqs.ContainsKey("ThroughputValue" + i) ? appSpecificReqs["ThroughputValue" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_ThroughputUnit", appSpecificReqs.ContainsKey("ThroughputType" + i) ? appSpecificReqs["ThroughputType" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_SeqReadSize", appSpecificReqs.ContainsKey("SequentialReadSize" + i) ? appSpecificReqs["SequentialReadSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_SeqWriteSize", appSpecificReqs.ContainsKey("SequentialWriteSize" + i) ? appSpecificReqs["SequentialWriteSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomReadSize", appSpecificReqs.ContainsKey("RandomReadSize" + i) ? appSpecificReqs["RandomReadSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomWriteSize", appSpecificReqs.ContainsKey("RandomWriteSize" + i) ? appSpecificReqs["RandomWriteSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_RandomReadLatency", appSpecificReqs.ContainsKey("RandomReadLatency" + i) ? appSpecificReqs["RandomReadLatency" + i] : "0");
            }

            // Here the count is passed without + 1. With 3 workloads, tables 4 through 9 are
            // removed, keeping 1 to 3; with 0 workloads, tables 1 through 9 go.
            RemoveUndefinedProfiles(doc, profileCount, totalProfiles);

            doc.Range.UpdateFields();
        }

        /// <summary>
        /// The basic database template receives only the common property set.
        /// </summary>
        private void CopyDatabaseRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;

            // Basic
            CopyCommonDatabaseRequirements(util, doc, requirement);

            doc.Range.UpdateFields();
        }

        /// <summary>
        /// Writes the common set first and then the advanced I/O and growth properties into the
        /// same document, followed by one field update.
        /// </summary>
        private void CopyDatabaseAdvancedRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;

            // Basic
            CopyCommonDatabaseRequirements(util, doc, requirement);

            // Advanced.
            util.SetDocumentProperty(doc, "ReadIOPct", appSpecificReqs.ContainsKey("ReadIO") ? appSpecificReqs["ReadIO"] : "0");
            util.SetDocumentProperty(doc, "RandomIOPct", appSpecificReqs.ContainsKey("RandomIO") ? appSpecificReqs["RandomIO"] : "0");
            util.SetDocumentProperty(doc, "DBReadRate", appSpecificReqs.ContainsKey("DatabaseReadRate") ? appSpecificReqs["DatabaseReadRate"] : "0");
            util.SetDocumentProperty(doc, "DBWriteRate", appSpecificReqs.ContainsKey("DatabaseWriteRate") ? appSpecificReqs["DatabaseWriteRate"] : "0");
            util.SetDocumentProperty(doc, "DBLogRate", appSpecificReqs.ContainsKey("LogRate") ? appSpecificReqs["LogRate"] : "0");
            // Latency defaults to "1", unlike the other advanced values, which default to "0".
            util.SetDocumentProperty(doc, "Latency", appSpecificReqs.ContainsKey("Latency") ? appSpecificReqs["Latency"] : "1");
            util.SetDocumentProperty(doc, "ReadGrowthPct", appSpecificReqs.ContainsKey("ReadGrowthRate") ? appSpecificReqs["ReadGrowthRate"] : "0");
            util.SetDocumentProperty(doc, "WriteGrowthPct", appSpecificReqs.ContainsKey("WriteGrowthRate") ? appSpecificReqs["WriteGrowthRate"] : "0");
            util.SetDocumentProperty(doc, "LogsMultiplexed", appSpecificReqs.ContainsKey("IsLogsMultiplexed") ? appSpecificReqs["IsLogsMultiplexed"] : string.Empty);
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            doc.Range.UpdateFields();
        }

        /// <summary>
        /// Shared by both database variants; it does not update fields, so the callers refresh once
        /// after adding their own properties.
        /// </summary>
        private void CopyCommonDatabaseRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;

            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : string.Empty);
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "Protocol", appSpecificReqs.ContainsKey("Protocol") ? appSpecificReqs["Protocol"] : string.Empty);
            util.SetDocumentProperty(doc, "NewOrExisting", appSpecificReqs.ContainsKey("DatabaseType") ? appSpecificReqs["DatabaseType"] : string.Empty);
            util.SetDocumentProperty(doc, "WorkloadType", appSpecificReqs.ContainsKey("WorkloadType") ? appSpecificReqs["WorkloadType"] : string.Empty);
            // Key names carry units (GB, MB) that the property names leave out.
            util.SetDocumentProperty(doc, "SizeOfDatabase", appSpecificReqs.ContainsKey("DatabaseSizeInGB") ? appSpecificReqs["DatabaseSizeInGB"] : "0");
            util.SetDocumentProperty(doc, "TransactionLogSize", appSpecificReqs.ContainsKey("TransactionLogSizeInMB") ? appSpecificReqs["TransactionLogSizeInMB"] : "0");
            util.SetDocumentProperty(doc, "ArchiveLogsKeptOnline", appSpecificReqs.ContainsKey("ArchiveLogsKeptOnline") ? appSpecificReqs["ArchiveLogsKeptOnline"] : "0");
            util.SetDocumentProperty(doc, "ArchiveLogDestinations", appSpecificReqs.ContainsKey("ArchiveLogDestinations") ? appSpecificReqs["ArchiveLogDestinations"] : "0");
            util.SetDocumentProperty(doc, "ExtraSpace", appSpecificReqs.ContainsKey("ExtraSpaceInGB") ? appSpecificReqs["ExtraSpaceInGB"] : "0");
            util.SetDocumentProperty(doc, "SnapshotCount", appSpecificReqs.ContainsKey("SnapshotsKeptOnline") ? appSpecificReqs["SnapshotsKeptOnline"] : "0");
            util.SetDocumentProperty(doc, "ChangeRate", appSpecificReqs.ContainsKey("ChangeRatePerSnapshot") ? appSpecificReqs["ChangeRatePerSnapshot"] : "0");
            // The stored text is written as is, unlike the Yes/No mapping the mailbox methods
            // apply to their snapshot flag.
            util.SetDocumentProperty(doc, "SnapMirrored", appSpecificReqs.ContainsKey("IsSnapMirrored") ? appSpecificReqs["IsSnapMirrored"] : string.Empty);
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);
        }

        private void CopyVirtualDesktopRequirements(AsposeWordsUtil util, Document doc, Requirement requirement)
        {
            var appSpecificReqs = requirement.ApplicationSpecificRequirements;
            // Same failure rule as the CIFS method: a missing or non-numeric NumberofUserProfiles
            // throws and aborts the build.
            int profileCount = int.Parse(appSpecificReqs["NumberofUserProfiles"]);
            // Number of user-profile slots the template is laid out for.
            int totalProfiles = 8;

            // Basic
            util.SetDocumentProperty(doc, "AppFullName", appSpecificReqs.ContainsKey("Application") ? appSpecificReqs["Application"] : string.Empty);
            util.SetDocumentProperty(doc, "AppInstanceName", appSpecificReqs.ContainsKey("AppInstanceName") ? appSpecificReqs["AppInstanceName"] : string.Empty);
            util.SetDocumentProperty(doc, "Protocol", appSpecificReqs.ContainsKey("Protocol") ? appSpecificReqs["Protocol"] : string.Empty);
            util.SetDocumentProperty(doc, "SnapReserve", appSpecificReqs.ContainsKey("SnapReserve") ? appSpecificReqs["SnapReserve"] : "0");
            util.SetDocumentProperty(doc, "ReqNotes", requirement.Notes);

            // Profiles
            for (int i = 1; i <= profileCount; ++i)
            {
                // Profile keys are read as name plus slot number; the user count comes from
                // NumberofUsersforProfile, not the NumberOfUsers key that the CIFS method uses.
                util.SetDocumentProperty(doc, "Profile" + i + "_UserType", appSpecificReqs.ContainsKey("UserType" + i) ? appSpecificReqs["UserType" + i] : string.Empty);
                util.SetDocumentProperty(doc, "Profile" + i + "_UserCount", appSpecificReqs.ContainsKey("NumberofUsersforProfile" + i) ? appSpecificReqs["NumberofUsersforProfile" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_CDriveSize", appSpecificReqs.ContainsKey("CDriveSize" + i) ? appSpecificReqs["CDriveSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_ReadPct", appSpecificReqs.ContainsKey("Read" + i) ? appSpecificReqs["Read" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_WritePct", appSpecificReqs.ContainsKey("Write" + i) ? appSpecificReqs["Write" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_WorkingSetSize", appSpecificReqs.ContainsKey("WorkingSetSize" + i) ? appSpecificReqs["WorkingSetSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_IOPS", appSpecificReqs.ContainsKey("NumberofIOPS" + i) ? appSpecificReqs["NumberofIOPS" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_VMMemorySize", appSpecificReqs.ContainsKey("VMMemorySize" + i) ? appSpecificReqs["VMMemorySize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_UniqueDataPerVM", appSpecificReqs.ContainsKey("UniqueDataperVM" + i) ? appSpecificReqs["UniqueDataperVM" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_ReadIOSize", appSpecificReqs.ContainsKey("ReadIOSize" + i) ? appSpecificReqs["ReadIOSize" + i] : "0");
                util.SetDocumentProperty(doc, "Profile" + i + "_WriteIOSize", appSpecificReqs.ContainsKey("WriteIOSize" + i) ? appSpecificReqs["WriteIOSize" + i] : "0");
                // The read latency property is filled from the RandomReadLatency key of the same
                // slot.
                util.SetDocumentProperty(doc, "Profile" + i + "_ReadLatency", appSpecificReqs.ContainsKey("RandomReadLatency" + i) ? appSpecificReqs["RandomReadLatency" + i] : "0");
            }

            // With 3 profiles, 4 is passed, so tables 5 through 9 are removed and tables 1 to 4
            // stay.
            RemoveUndefinedProfiles(doc, profileCount + 1, totalProfiles);

            doc.Range.UpdateFields();
        }

        /// <summary>
        /// Counts only tables that are direct children of the first section's body, numbering them
        /// from 1. It removes those numbered above profileCount up to totalProfiles + 1; nested
        /// tables, tables in later sections and tables past that range stay.
        /// </summary>
        private void RemoveUndefinedProfiles(Document doc, int profileCount, int totalProfiles)
        {
            var firstSection = doc.Sections[0];
            var body = firstSection.Body;
            var node = body.FirstChild;

            int profileNum = 0;
            while (node != null)
            {
                // The next sibling is captured before any removal, because a removed node is
                // detached and its NextSibling would end the walk early.
                Node nextChild = node.NextSibling;

                if (node.NodeType.Equals(Aspose.Words.NodeType.Table))
                {
                    ++profileNum;
                    // Trace: profileCount 3 and totalProfiles 8 remove tables 4 through 9, while a
                    // tenth table, if any, is kept.
                    if (profileNum > profileCount && profileNum <= totalProfiles + 1)
                        node.Remove();
                }

                node = nextChild;
            }
        }

        public void ExportToWord(string strFilename)
        {
            // The metric is logged before the lock check, so it is recorded even when the export
            // then returns early; the Log result is ignored.
            LogReportGeneratedMetric();
            // If the target exists and Util.IsFileLocked reports it locked, the method returns
            // without building or saving, and the caller gets no error.
            if ((File.Exists(strFilename) == true) && Util.IsFileLocked(strFilename, true))
                return;

            var doc = BuildDocument();
            // Save with only a file name lets Aspose.Words choose the output format from the
            // file's extension.
            doc.Save(strFilename);
        }

        public void ExportToPDF(string strFilename)
        {
            LogReportGeneratedMetric();
            if ((File.Exists(strFilename) == true) && Util.IsFileLocked(strFilename, true))
                return;

            var doc = BuildDocument();

            // The save format is set explicitly, so the output is PDF whatever extension
            // strFilename has.
            Aspose.Words.Saving.SaveOptions saveOptions = new Aspose.Words.Saving.PdfSaveOptions();
            saveOptions.SaveFormat = Aspose.Words.SaveFormat.Pdf;
            doc.Save(strFilename, saveOptions);
        }

        /// <summary>
        /// Passes the report type, whether any storage system has IsImported set, whether any has
        /// IsCMode set, the model's product lines and the plugin id; with no storage systems, both
        /// flags are false.
        /// </summary>
        private bool LogReportGeneratedMetric()
        {
            return ReportGeneratedMetric.Log(ReportGeneratedMetric.ReportType.IIS, model.StorageSystems.Any(s => s.IsImported), model.StorageSystems.Any(s => s.IsCMode), ExtendsModel.GetProductLinesString(model), GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties.Resources.RequirementsWorkbenchPluginId);
        }
        #endregion
    }
}
