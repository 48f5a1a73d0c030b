namespace GaldaLor.Synergy.Importer.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using GaldaLor.Synergy.Asup.Fetch;
    using GaldaLor.Synergy.Asup.Wrangler;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Portability;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Model.Translation;
    using GaldaLor.Synergy.Plugin.Interfaces;
    using FoundAsupRow = GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults.FoundAsupRow;
    using FoundSystemRow = GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults.FoundSystemRow;

    /// <summary>
    /// The Model for the Importer Plugin
    /// </summary>
    public class ImporterModel
    {
        /// <summary>
        /// SavedSystems variable.
        /// </summary>
        private const string savedSystems = "SavedSystems";

        /// <summary>
        /// Used to handle ASUP functionality and history of the found items.
        /// </summary>
        private AsupSearchAndParseControl asupSearchAndParseControl;

        /// <summary>
        /// The ASUP rows.
        /// </summary>
        private ObservableCollection<FoundAsupRow> asupRows;

        /// <summary>
        /// The scenario model.
        /// </summary>
        private ScenarioModel scenarioModel;

        /// <summary>
        /// Bool for perform cancel operation.
        /// </summary>
        private bool canSaveResult = false;

        /// <summary>
        /// The owner context.
        /// </summary>
        private IPluginContext pluginOwner;

        /// <summary>
        /// The add system complete event.
        /// </summary>
        private EventHandler<SystemEventArgs> addSystemComplete;

        /// <summary>
        /// The Search System Complete Event.
        /// </summary>
        private EventHandler<SystemEventArgs> systemSearchComplete;

        /// <summary>
        /// The Search System cancel Event.
        /// </summary>
        private EventHandler<SystemEventArgs> systemSearchCancel;

        /// <summary>
        /// The Saved Search System Complete Event.
        /// </summary>
        private EventHandler<SystemEventArgs> savedSystemSearchComplete;

        /// <summary>
        /// The Saved System Search System Cancel Event.
        /// </summary>
        private EventHandler<SystemEventArgs> savedSystemSearchCancel;

        /// <summary>
        /// The Import system event.
        /// </summary>
        private EventHandler<ImportSystemEventArgs> importSystemComplete;

        /// <summary>
        /// The Call After Adding System In Synergy Scenario.
        /// </summary>
        private EventHandler<SystemEventArgs> addSystemExternalCall;       

        /// <summary>
        /// Threading Dispatcher.
        /// </summary>
        private Dispatcher idispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// The Found Systems
        /// </summary>
        private ObservableCollection<FoundSystemRow> foundSystems = new ObservableCollection<FoundSystemRow>();

        /// <summary>
        /// The Found Asups
        /// </summary>
        private ObservableCollection<FoundAsupRow> foundAsups = new ObservableCollection<FoundAsupRow>();

        /// <summary>
        /// The Query Text
        /// </summary>
        private string queryText = string.Empty;

        /// <summary>
        /// The Query Type
        /// </summary>
        private string queryType = string.Empty;

        /// <summary>
        /// The Selected Systems
        /// </summary>
        private ObservableCollection<FoundSystemRow> selectedSystems = new ObservableCollection<FoundSystemRow>();

        /// <summary>
        /// The Saved Imported Systems.
        /// </summary>
        private ObservableCollection<SavedImportedSystems> savedImportedSystems = new ObservableCollection<SavedImportedSystems>();

        /// <summary>Initializes a new instance of the <see cref="ImporterModel"/> class.</summary>
        /// <param name="pluginOwner">The owner context.</param>
        /// <param name="scenarioModel">The Scenario Model.</param>
        public ImporterModel(IPluginContext pluginOwner, ScenarioModel scenarioModel)
        {
            this.pluginOwner = pluginOwner;
            this.scenarioModel = scenarioModel;

            if (this.pluginOwner != null)
            {
                this.pluginOwner.AddSystems += (s, e) =>
                {
                    // The host's add-systems request is answered synchronously. Failed is true
                    // when no parsed model is waiting.
                    e.Failed = AddSystemToModel();
                };
                // Saved systems are loaded only when a plugin context exists, because they live in
                // its plugin settings.
                RetriveImportedSystem();
            }
        }

        #region Event Calls
        /// <summary>Occurs when [add system complete].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> AddSystemComplete
        {
            add { this.addSystemComplete += value; }
            remove { this.addSystemComplete -= value; }
        }

        /// <summary>Occurs when [Search system complete].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> SystemSearchComplete
        {
            add { this.systemSearchComplete += value; }
            remove { this.systemSearchComplete -= value; }
        }

        /// <summary>Occurs when [Search system cancel].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> SystemSearchCancel
        {
            add { this.systemSearchCancel += value; }
            remove { this.systemSearchCancel -= value; }
        }

        /// <summary>Occurs when [Saved Systems Search System complete].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> SavedSystemSearchComplete
        {
            add { this.savedSystemSearchComplete += value; }
            remove { this.savedSystemSearchComplete -= value; }
        }

        /// <summary>Occurs when [Saved Systems Search System cancel].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> SavedSystemSearchCancel
        {
            add { this.savedSystemSearchCancel += value; }
            remove { this.savedSystemSearchCancel -= value; }
        }

        /// <summary>Occurs when [import system complete].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<ImportSystemEventArgs> ImportSystemComplete
        {
            add { this.importSystemComplete += value; }
            remove { this.importSystemComplete -= value; }
        }

        /// <summary>Occurs when [external call after adding system is complete].</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler<SystemEventArgs> AddSystemExternalCall
        {
            add { this.addSystemExternalCall += value; }
            remove { this.addSystemExternalCall -= value; }
        }
        #endregion

        /// <summary>Gets or sets the ASUP meta data.</summary>
        /// <value>The ASUP meta data.</value>
        public IEnumerable<AsupMetaData> AsupMetaData { get; set; }

        /// <summary>Gets or sets the portable model.</summary>
        /// <value>The portable model.</value>
        public PortableModel PortableModel { get; set; }

        /// <summary>
        /// Gets the OwnerContext (for plugins)
        /// </summary>
        public IPluginContext PluginOwner
        {
            get { return this.pluginOwner; }
        }

        /// <summary>
        /// Gets FoundSystems
        /// </summary>
        public ObservableCollection<FoundSystemRow> FoundSystems 
        {
            get 
            {
                return foundSystems;
            }
            // The setter ignores assignments, so bindings always see the same collection instance.
            set 
            { 
            }
        }

        /// <summary>
        /// Gets FoundAsups
        /// </summary>
        public ObservableCollection<FoundAsupRow> FoundAsups 
        {
            get 
            {
                return foundAsups;
            }
            // The setter ignores assignments, so the collection filled by search results is kept.
            set 
            { 
            }
        }
        /// <summary>
        /// Gets or sets the SelectedSystems
        /// </summary>
        public ObservableCollection<FoundSystemRow> SelectedSystems
        {
            get
            {
                return selectedSystems;
            }
            set
            {
                selectedSystems = value;
            }
        }

        /// <summary>
        /// Gets or sets the savedImportedSystems
        /// </summary>
        public ObservableCollection<SavedImportedSystems> SavedImportedSystems
        {
            get
            {
                return savedImportedSystems;
            }
            set
            {
                savedImportedSystems = value;
            }
        }
        /// <summary>Systems search.</summary>
        /// <param name="queryText">The query text.</param>
        /// <param name="queryType">Type of the query.</param>
        public void SystemsSearch(string queryText, string queryType)
        {
            //// Clearing Found Systems.
            this.foundSystems.Clear();
            this.foundAsups.Clear();

            this.queryText = queryText;
            this.queryType = queryType;
            // "SavedSerials" routes progress to the saved-system events; every other query type
            // uses the ordinary search events.
            switch (this.queryType)
            {
                case "SavedSerials":
                    this.OnSavedSystemSearch(true, string.Empty);
                    break;

                default:
                    this.OnSystemSearch(true, string.Empty);
                    break;
            }
            // The dispatcher was captured when the model was constructed, so the search is queued
            // on that thread. The start events above are raised before the search itself begins.
            this.idispatcher.BeginInvoke(DispatcherPriority.Normal, new ASUPDelegate(this.AccessSystemProcesses));
        }

        /// <summary>
        /// Save Imported System.
        /// </summary>
        /// <param name="systemsToSave">systemsToSave refers the Systems need to be Saved</param>
        public void SaveImportedSystem(SavedImportedSystems systemsToSave)
        {
            /*** Plugin Settings Saving Systems ***/
            if (this.SavedImportedSystems != null)
            {
                this.SavedImportedSystems.Add(systemsToSave);
            }
            else
            {
                ObservableCollection<SavedImportedSystems> savedImportedSystemsTest = new ObservableCollection<SavedImportedSystems>();
                savedImportedSystemsTest.Add(systemsToSave);
                this.SavedImportedSystems = savedImportedSystemsTest;
            }
            // The whole list is rewritten on every save, as Base64 of the UTF-8 XML produced by
            // ConvertToXml.
            PluginOwner.PluginSettings.SetValue(savedSystems, this.EncodeSystems());
        }
        
        /// <summary>
        /// Remove Imported System.
        /// </summary>
        public void RemoveImportedSystem()
        {
            /*** Plugin Settings Deleting Systems ***/
            if (this.SavedImportedSystems != null)
            {
                this.SavedImportedSystems.Clear();
            }
            // Clearing persists the emptied list rather than removing the setting.
            PluginOwner.PluginSettings.SetValue(savedSystems, this.EncodeSystems());
        }

        /// <summary>
        /// Retrive Imported System.
        /// </summary>
        public void RetriveImportedSystem()
        {
            // If the setting is missing or unreadable, deserialization fails and the collection
            // becomes null. SaveImportedSystem then starts a new collection.
            this.SavedImportedSystems = ConvertToObject(DecodeSystems());
        }

        /// <summary>
        /// Encode Systems.
        /// </summary>
        /// <returns></returns>
        private string EncodeSystems()
        {
            string xmlString = ConvertToXml(this.SavedImportedSystems);
            byte[] encodedString = System.Text.Encoding.UTF8.GetBytes(xmlString);
            return Convert.ToBase64String(encodedString);
        }
        
        /// <summary>
        /// Decode Systems.
        /// </summary>
        /// <returns></returns>
        private string DecodeSystems()
        {
            // A null default marks the setting as absent, which yields an empty string and
            // therefore a null collection.
            var savedSystemsData = PluginOwner.PluginSettings.GetValue(savedSystems, (string)null);
            if (savedSystemsData != null)
            {
                // The stored value is Base64 text, the reverse of EncodeSystems.
                var base64EncodedBytes = Convert.FromBase64String(savedSystemsData);
                return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts to object.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        private ObservableCollection<SavedImportedSystems> ConvertToObject(string xml)
        {
            try
            {
                XmlRootAttribute xmlRoot = new XmlRootAttribute();
                // The root element name must match the one written in ConvertToXml, or reading
                // back fails.
                xmlRoot.ElementName = "ArrayOfSavedImportedSystems";
                xmlRoot.IsNullable = true;
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<SavedImportedSystems>), xmlRoot);
                MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
                memoryStream.Seek(0, SeekOrigin.Begin);
                memoryStream.Position = 0;
                return (ObservableCollection<SavedImportedSystems>)xmlSerializer.Deserialize(memoryStream);
            }
            catch (Exception)
            {
                // Any parse failure, including empty input, returns null instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <param name="savedImportedSystems">The saved imported systems.</param>
        /// <returns></returns>
        private string ConvertToXml(ObservableCollection<SavedImportedSystems> savedImportedSystems)
        {
            MemoryStream memoryStream = null;
            TextWriter tw = null;
            try
            {
                memoryStream = new MemoryStream();
                tw = new StreamWriter(memoryStream, System.Text.Encoding.UTF8);
                XmlRootAttribute xmlRoot = new XmlRootAttribute();
                // The name is kept identical to ConvertToObject so the stored XML round-trips.
                xmlRoot.ElementName = "ArrayOfSavedImportedSystems";
                xmlRoot.IsNullable = true;
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<SavedImportedSystems>), xmlRoot);
                xmlSerializer.Serialize(tw, savedImportedSystems);
                int count = (int)memoryStream.Length;
                memoryStream.Position = 0;
                byte[] arr = new byte[count];
                memoryStream.Seek(0, SeekOrigin.Begin);
                memoryStream.Read(arr, 0, count);
                System.Text.UTF8Encoding utf = new System.Text.UTF8Encoding();
                return utf.GetString(arr).Trim();
            }
            catch (Exception)
            {
                // A serialization failure stores an empty string, which reads back as a null
                // collection.
                return string.Empty;
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }                
                if (tw != null)
                {
                    tw.Close();
                }
            }
        }

        /// <summary>Cancels the systems search.</summary>
        public void CancelSystemsSearch()
        {
            this.asupSearchAndParseControl.CancelSearchData();
        }

        /// <summary>Cancels the systems search succeeded.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void CancelSystemsSearchSucceeded(object sender, EventArgs e)
        {
            switch (this.queryType)
            {
                case "SavedSerials":
                    // The cancel message follows the query type of the last search.
                    this.OnSavedSystemSearch(false, "Loading systems cancelled.");
                    break;

                default:
                    this.OnSystemSearch(false, "Searching systems cancelled.");
                    break;
            }
        }

        /// <summary>Cancels the save systems search.</summary>
        public void CancelSaveSystemsSearch()
        {
            this.asupSearchAndParseControl.CancelSearchData();
        }

        /// <summary>Calls when a [Add system complete].</summary>
        /// <param name="result">true if this instance is [Add system complete]; otherwise, false.</param>
        /// <param name="message">The message.</param>
        public void OnAddSystemComplete(bool result, string message)
        {
            if (this.addSystemComplete != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.addSystemComplete(this, e);
            }
        }

        /// <summary>Calls when a [Search system complete].</summary>
        /// <param name="result">true if this instance is [Search system complete]; otherwise, false.</param>
        /// <param name="message">The message.</param>
        public void OnSystemSearch(bool result, string message)
        {
            if (this.systemSearchComplete != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.systemSearchComplete(this, e);
            }
        }

        /// <summary>Calls when [Search system cancel].</summary>
        /// <param name="result">true if [Search system cancel] is cancelled.</param>
        /// <param name="message">The message.</param>
        public void OnSystemSearchCancel(bool result, string message)
        {
            if (this.systemSearchCancel != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.systemSearchCancel(this, e);
            }
        }

        /// <summary>Calls when a [Saved Search system complete].</summary>
        /// <param name="result">true if this instance is [Saved Search system complete]; otherwise, false.</param>
        /// <param name="message">The message.</param>
        public void OnSavedSystemSearch(bool result, string message)
        {
            if (this.savedSystemSearchComplete != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.savedSystemSearchComplete(this, e);
            }
        }

        /// <summary>Calls when [Saved Systems Search Complete] is cancelled.</summary>
        /// <param name="result">true if [Saved Systems Search Complete] is cancelled.</param>
        /// <param name="message">The message.</param>
        public void OnSavedSystemSearchCancel(bool result, string message)
        {
            if (this.savedSystemSearchCancel != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.savedSystemSearchCancel(this, e);
            }
        }

        /// <summary>Calls when a SYSTEM [Import complete].</summary>
        /// <param name="result">true if this instance is [Import system complete]; otherwise, false.</param>
        /// <param name="message">The message.</param>
        public void OnImportSystem(bool result, string message)
        {
            if (this.importSystemComplete != null)
            {
                ImportSystemEventArgs e = new ImportSystemEventArgs(result, message);
                this.importSystemComplete(this, e);
            }     
        }

        /// <summary>Calls when a [External call after addition of a System].</summary>
        /// <param name="result">true if this instance is [External call]; otherwise, false.</param>
        /// <param name="message">The message.</param>
        public void OnAddSystemExternalCall(bool result, string message)
        {
            if (this.addSystemExternalCall != null)
            {
                SystemEventArgs e = new SystemEventArgs(result, message);
                this.addSystemExternalCall(this, e);
            }
        }

        /// <summary>The delegate for Searching System.</summary>
        public delegate void ASUPDelegate();

        /// <summary>Accesses the system processes.</summary>
        public void AccessSystemProcesses()
        {
            // A new control is created for each search. AccessPortableModel and the cancel methods
            // use whichever control the most recent search created, so a search must have run
            // before an import or a cancel.
            this.asupSearchAndParseControl = new AsupSearchAndParseControl();
            this.asupSearchAndParseControl.SystemResultsAccepted += new EventHandler<AsupSearchAndParseControl.SystemResultsAcceptedEventArgs>(this.AsupSearchAndParseControl_SystemResultsAccepted);
            this.asupSearchAndParseControl.ResultsAccepted += new EventHandler<AsupSearchAndParseControl.ResultsAcceptedEventArgs>(this.AsupSearchAndParseControl_ResultsAccepted);
            this.asupSearchAndParseControl.ImportSystemAccepted += new EventHandler<AsupSearchAndParseControl.ImportSystemResultsEventArgs>(this.ImportedSystem_ResultsAccepted);
            this.asupSearchAndParseControl.SystemSearchCancelSucceeded += new EventHandler<EventArgs>(this.CancelSystemsSearchSucceeded);
            this.asupSearchAndParseControl.CancelRequested += new EventHandler<EventArgs>(this.CancelASUPModelSearchSucceeded);
            this.asupSearchAndParseControl.SearchData(this.queryText, this.queryType);
        }

        /// <summary>Searches the system.</summary>
        /// <param name="asupRows">The ASUP rows.</param>
        public void ASUPModelSearch(ObservableCollection<FoundAsupRow> asupRows)
        {
            this.OnImportSystem(true, string.Empty);
            this.asupRows = asupRows;
            // The rows are stored in a field first because the queued delegate takes no arguments
            // and reads them when it runs.
            this.idispatcher.BeginInvoke(DispatcherPriority.Normal, new ASUPDelegate(this.AccessPortableModel));
        }

        /// <summary>Cancels the ASUP Model search.</summary>
        public void CancelASUPModelSearch()
        {
            this.asupSearchAndParseControl.CancelSearchAsupData();
        }

        /// <summary>Cancels the ASUP model search succeeded.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void CancelASUPModelSearchSucceeded(object sender, EventArgs e)
        {
            // The control's cancel request is reported as a finished import with a cancel message.
            this.OnImportSystem(false, "Importing systems cancelled.");
        }

        /// <summary>Accesses the portable model.</summary>
        public void AccessPortableModel()
        {
            this.asupSearchAndParseControl.SearchAsupData(this.asupRows);
        }

        /// <summary>Add system to the model.</summary>
        /// <returns>True if the value Add System Complete is False otherwise; False.</returns>
        public bool AddSystemToModel()
        {
            // canSaveResult is set only when a parsed model arrives and is cleared after
            // translation, so each parsed model is added to the scenario at most once.
            if (this.canSaveResult == true)
            {
                // The name check must run before translation, because it may delete a scenario
                // system or rename the portable model's controllers.
                CheckSystemNameAlreadyExists();
                // The translated model replaces the held scenario model, so later name checks see
                // the newly added systems.
                this.scenarioModel = ExtendsPortableModel.TranslateToScenarioModel(this.PortableModel, this.scenarioModel);                
                FixesCompatibilityProblems fix = new FixesCompatibilityProblems();
                // Every system in the scenario is passed through FixEverything, not just the
                // imported ones.
                this.scenarioModel.StorageSystems.ToList().ForEach(sys => { 
                    fix.FixEverything(sys);
                });
                this.canSaveResult = false;
                this.OnAddSystemExternalCall(true, string.Empty);
                // The return value feeds e.Failed. False means the system was added, and true
                // means there was nothing to save.
                return false;
            }
            else
            {
                return true;
            }
        }
         
        /// <summary>
        /// Handle the system results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GaldaLor.Synergy.Asup.Wrangler.AsupSearchAndParseControl.SystemResultsAcceptedEventArgs"/> instance containing the event data.</param>
        private void AsupSearchAndParseControl_SystemResultsAccepted(object sender, AsupSearchAndParseControl.SystemResultsAcceptedEventArgs e)
        {
            AsupSearchResults asupResults = e.Result;
            asupResults.FoundSystem.ToList().ForEach(fs => 
            {
                // Results are appended, so systems from earlier batches stay listed until the next
                // search clears them. The found ASUP rows are cleared at the same time.
                this.foundSystems.Add(fs); 
            });
            asupResults.FoundAsup.ToList().ForEach(fa =>
            {
                this.foundAsups.Add(fa);
            });
            
            switch (this.queryType)
            {
                // This is the completion call. It passes false, whereas SystemsSearch passes true
                // to signal that the search has started.
                case "SavedSerials":
                    this.OnSavedSystemSearch(false, string.Empty);
                    break;

                default:
                    this.OnSystemSearch(false, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Handles the ResultsAccepted event of the Imported System control. 
        /// Handling the Imported System.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GaldaLor.Synergy.Asup.Wrangler.AsupSearchAndParseControl.ImportSystemResultsEventArgs"/> instance containing the event data.</param>
        private void ImportedSystem_ResultsAccepted(object sender, AsupSearchAndParseControl.ImportSystemResultsEventArgs e)
        {
            this.OnImportSystem(true, e.Result);
        }

        /// <summary>Handles the ResultsAccepted event of the asupSearchAndParseControl control.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GaldaLor.Synergy.Asup.Wrangler.AsupSearchAndParseControl.ResultsAcceptedEventArgs"/> instance containing the event data.</param>
        private void AsupSearchAndParseControl_ResultsAccepted(object sender, AsupSearchAndParseControl.ResultsAcceptedEventArgs e)
        {
            this.PortableModel = e.Model;
            this.AsupMetaData = e.AsupMetaData;
            // This marks a parsed model as ready for the next add-systems request from the host.
            this.canSaveResult = true;
            if (pluginOwner != null)
            {
                //based on the result provided this informs Synergy to enable or disable the Save, Save As buttons
                pluginOwner.ReportPluginSavingState(true);
            }
            
            // The import-finished event is raised before the identifiers are reported through the
            // add-complete event.
            this.OnImportSystem(false, string.Empty);
            UpdateSystemsData(e.AsupMetaData);
        }

        /// <summary>Update Systems Data.</summary>
        /// <param name="asupMetaData">ASUP Meta Data.</param>
        private void UpdateSystemsData(IEnumerable<AsupMetaData> asupMetaData)
        {
            string strMetaData = string.Empty;
            foreach (AsupMetaData item in asupMetaData)
            {
                // Short identifiers are comma-joined with no leading comma. For example, "a" and
                // "b" give "a,b", and an empty sequence gives an empty string.
                strMetaData = strMetaData + (strMetaData == string.Empty ? item.ShortIdentifier : "," + item.ShortIdentifier);
            }
            this.OnAddSystemComplete(true, strMetaData);
        }

        /// <summary>
        /// Checks Whether system Name already Exists or not in the Scenario.
        /// </summary>
        /// <returns></returns>
        private bool CheckSystemNameAlreadyExists()
        {
            List<string> systemNamesPM = new List<string>();
            foreach (PortableModel.StorageSystemRow system in this.PortableModel.StorageSystem)
            {
                // Each pass adds to systemNamesPM, so every storage system in the
                // portable model is compared against the scenario. A single controller gives its
                // own name. Two or more give the first two names joined by a backslash, for
                // example "ctl1\ctl2".
                systemNamesPM.Add(system.GetControllerRows().Count() == 1 ? system.GetControllerRows()[0].Name : system.GetControllerRows()[0].Name + "\\" + system.GetControllerRows()[1].Name);
            }
            // The scenario side builds the same key, from the first and last controller when
            // HasTwoControllers is set. It must stay in step with the format above, or matching
            // names are never found.
            int count = scenarioModel.StorageSystems.Where(aa => systemNamesPM.Contains(aa.HasTwoControllers ? aa.Controllers.First().Name + "\\" + aa.Controllers.Last().Name : aa.Controllers.First().Name)).Count();
            if (count > 0)
            {
                // Answering Yes deletes, for each imported system, the first scenario system whose
                // name matches and imports under the original name. Answering No keeps both and
                // renames every imported controller instead.
                if (System.Windows.Forms.MessageBox.Show(string.Format("System with the same name is already exists in Scenario, Click Yes if you want to replace it or click no if you want to add system with new name."), "System Name Already Exists", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (string systemNamePM in systemNamesPM)
                    {
                        var deleteComponent = this.scenarioModel.StorageSystems.Where(aa => (aa.HasTwoControllers ? aa.Controllers.First().Name + "\\" + aa.Controllers.Last().Name : aa.Controllers.First().Name) == systemNamePM).FirstOrDefault();
                        if (deleteComponent != null)
                        {                      
                            deleteComponent.Delete();
                        }
                    }                   
                }
                else
                {
                    foreach (PortableModel.StorageSystemRow system in this.PortableModel.StorageSystem)
                    {
                        foreach (PortableModel.ControllerRow controller in system.GetControllerRows())
                        {
                            // The suffix is the scenario's system count before the import. For
                            // example, with 3 systems in the scenario, a controller named "ctl1"
                            // becomes "ctl1(3)".
                            controller.Name = controller.Name + "(" + this.scenarioModel.StorageSystems.Count() + ")";
                        }
                    }
                }
            }
            return false;
        }
                
        /// <summary>
        /// Calls the system event arguments.
        /// </summary>
        public class SystemEventArgs : EventArgs
        {
            /// <summary>Initializes a new instance of the <see cref="SystemEventArgs"/> class.</summary>
            /// <param name="result">The result.</param>
            /// <param name="message">The message.</param>
            public SystemEventArgs(bool result, string message)
            {
                this.Result = result;
                this.Message = message;
            }

            /// <summary>Gets the result.</summary>
            /// <value>The result.</value>
            public bool Result { get; private set; }

            /// <summary>Gets the message.</summary>
            /// <value>The message.</value>
            public string Message { get; private set; }
        }

        /// <summary>
        /// Calls the Import system event arguments.
        /// </summary>
        public class ImportSystemEventArgs : EventArgs
        {
            /// <summary>Initializes a new instance of the <see cref="ImportSystemEventArgs"/> class.</summary>
            /// <param name="result">The result.</param>
            /// <param name="message">The message.</param>
            public ImportSystemEventArgs(bool result, string message)
            {
                this.Result = result;
                this.Message = message;
            }

            /// <summary>Gets the result.</summary>
            /// <value>The result.</value>
            public bool Result { get; private set; }

            /// <summary>Gets the message.</summary>
            /// <value>The message.</value>
            public string Message { get; private set; }            
        }
    }
}
