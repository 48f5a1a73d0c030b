using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Translation;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    
    public class ImporterForm : System.Windows.Forms.UserControl
    {
        ImporterPlugin plugin;
        ImporterPluginForSDS5 pluginForSDS5;
        ScenarioModel scenarioModel;
        IPluginContext owner;
        GaldaLor.Synergy.Model.Portability.PortableModel portableModel;
        ScenarioModel parsedScenarioModel;
        List<GaldaLor.Synergy.Core.ModelSupport.BelongsToModel> modelObjectsList;
        bool canSaveResult;
        ParserType TypeOfParser;// 0- Portable model, 1- ScenarioModel

        public ImporterForm(ImporterPlugin plugin, ScenarioModel scenarioModel, IPluginContext owner)
        {
            this.plugin = plugin;
            this.scenarioModel = scenarioModel;
            this.owner = owner;
            TypeOfParser = ParserType.ParseToPortableModel;
            this.owner.AddSystems += (s, e) => e.Failed = AddSystemToModel();
        }

        public ImporterForm(ImporterPluginForSDS5 plugin, ScenarioModel scenarioModel, IPluginContext owner)
        {
            pluginForSDS5 = plugin;
            this.scenarioModel = scenarioModel;
            this.owner = owner;
            TypeOfParser = ParserType.ParseToScenarioModel;
            this.owner.AddSystems += (s, e) => e.Failed = AddSystemToModel();
        }

        public void LoadForm()
        {
            InitializeComponent();

            asupSearchAndParseControl.SearchEnabled = FrameworkContextTools.GetFrameworkContext().Equals(FrameworkContext.Web); 
            asupSearchAndParseControl.TypeOfParser = TypeOfParser;
        }

        private bool AddSystemToModel()
        {
            owner.PluginUsed(scenarioModel.GetMetricsSystemsCompositionDataString());
            if (canSaveResult)
            {
                if (TypeOfParser.Equals(ParserType.ParseToPortableModel))
                    AddSystemToModelFromPortableModel();
                else
                    AddSystemToModelFromScenarioModel();

                FixesCompatibilityProblems fix = new FixesCompatibilityProblems();
                scenarioModel.StorageSystems.Where(sys => sys.IsImported).ToList().ForEach(delegate(StorageSystem sys) { fix.FixEverything(sys);  });//Fix HConVM and VMwarevmdk SCa DFMStores

                canSaveResult = false;
                return false; //Return success
            }
            else
                return true;
        }
        private void AddSystemToModelFromScenarioModel()
        {
            CheckSystemNameAlreadyExists();
            // get only model objects that need to re related to the new scenario
            // (exclude the scenario root objects that already correctly hold reference to the new scenario)
            var filteredObjects = parsedScenarioModel.OfType<BelongsToModel>()
                .Where(o => !o.GetType().ToString().Contains("ScenarioModel+ScenarioRoot")).ToArray();

            // clear previous Scenario reference IN PARSED SCENARIOMODEL
            foreach (var item in filteredObjects)
                item.Model = null;
            
            // re-relate model objects to the new scenario (make them appear in the new scenario)
            foreach (var item in filteredObjects)
                item.Model = scenarioModel;
        }

        private void AddSystemToModelFromPortableModel()
        {
            CheckSystemNameAlreadyExists();
            scenarioModel = ExtendsPortableModel.TranslateToScenarioModel(portableModel, scenarioModel);
        }

        void AsupSearchAndParseControl_ResultsAccepted(object sender, AsupSearchAndParseControl.ResultsAcceptedEventArgs e)
        {
            if (TypeOfParser.Equals(ParserType.ParseToPortableModel))
                portableModel = e.Model;
            else
                parsedScenarioModel = e.ScenarioModel;
            canSaveResult = true;
            owner.ReportPluginSavingState(true);
        }

        bool CheckSystemNameAlreadyExists()
        {
            string systemName = GetParsedSystemNameBasedOnParserType();
            int foundSystemNameInScenarioModel = scenarioModel.StorageSystems.Where(aa => (aa.HasTwoControllers ?
                aa.Controllers.First().Name + @"\" + aa.Controllers.Last().Name : aa.Controllers.First().Name) == systemName).Count();
                if (foundSystemNameInScenarioModel > 0)
                {
                    if (MessageBox.Show("System with the same name is already exists in Scenario, Click Yes if you want to replace it or click no if you want to add system with new name.", "System Name Already Exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        StorageSystem found =  scenarioModel.StorageSystems.Where(aa => (aa.HasTwoControllers ?
                        aa.Controllers.First().Name + @"\" + aa.Controllers.Last().Name : aa.Controllers.First().Name) == systemName).First();
                        if (found != null)
                            found.Delete();//Replace by deleting the old system
                    }
                    else
                        UpdateControllersNameBasedOnParserType();//Add by updating the controllers name
                }
            return false;
        }

        void UpdateControllersNameBasedOnParserType()
        {
            if (TypeOfParser.Equals(ParserType.ParseToPortableModel))
                foreach (PortableModel.StorageSystemRow row in portableModel.StorageSystem)
                    foreach (PortableModel.ControllerRow controllerRow in row.GetControllerRows())
                        controllerRow.Name = controllerRow.Name + " (" + scenarioModel.StorageSystems.Count() + ")";
            else
                foreach (Controller controller in parsedScenarioModel.OfType<Controller>())
                    controller.Name = controller.Name + " (" + scenarioModel.StorageSystems.Count() + ")";
        }

        string GetParsedSystemNameBasedOnParserType()
        {
            string systemName = string.Empty;
            if (TypeOfParser.Equals(ParserType.ParseToPortableModel))
                foreach (PortableModel.StorageSystemRow row in portableModel.StorageSystem)
                    systemName = row.GetControllerRows().Count() == 1 ? row.GetControllerRows()[0].Name : row.GetControllerRows()[0].Name + @"\" + row.GetControllerRows()[1].Name;
            else
            {
                StorageSystem system = parsedScenarioModel.StorageSystems.Single();
                systemName = system.HasTwoControllers ? system.Controllers.First().Name + @"\" + system.Controllers.Last().Name : system.Controllers.First().Name;
            }
            return systemName;
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.asupSearchAndParseControl = new GaldaLor.Synergy.Asup.Wrangler.AsupSearchAndParseControl();
            this.SuspendLayout();
            // 
            // asupSearchAndParseControl
            // 
            this.asupSearchAndParseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asupSearchAndParseControl.Font = new System.Drawing.Font("Arial", 9.75F);
            this.asupSearchAndParseControl.Location = new System.Drawing.Point(0, 0);
            this.asupSearchAndParseControl.Name = "asupSearchAndParseControl1";
            this.asupSearchAndParseControl.MinimumSize = new System.Drawing.Size(400, 300);
            this.asupSearchAndParseControl.Size = new System.Drawing.Size(777, 359);
            this.asupSearchAndParseControl.TabIndex = 1;
            this.asupSearchAndParseControl.ResultsAccepted += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.AsupSearchAndParseControl.ResultsAcceptedEventArgs>(this.AsupSearchAndParseControl_ResultsAccepted);
            // 
            // ImporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(777, 359);
            this.Controls.Add(this.asupSearchAndParseControl);
            this.Name = "ImporterForm";
            this.Text = "frmImporter";
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        private AsupSearchAndParseControl asupSearchAndParseControl;
    }
}
