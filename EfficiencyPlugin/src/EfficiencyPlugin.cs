/*
 * The storage efficiency plug-in: creates the engine (optimized and un-optimized vendor, the
 * workload types the engine sizes), restores it from the plug-in state, and hosts its Windows
 * Forms view through LegacyPluginView. The view's StartWizard runs the use case wizard (adding a
 * new workload, or editing one), StartWorkbench shows the charts, ExportToFile writes the slide
 * report as PPT or PDF, and SaveToMyPortfolio (like the host's SaveState) keeps the engine in the
 * plug-in state.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.EfficiencyPlugin.Interface;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using Forms = System.Windows.Forms;

namespace GaldaLor.Synergy.EfficiencyPlugin
{
    /// <summary>
    /// Hosts the efficiency engine for one scenario view. CreateView stores the owner and engine in
    /// fields that every handler after it reads, so it must run before any view or host event
    /// fires. The engine comes from the saved plug-in state when there is one, and its vendors and
    /// workload factories are then set in code. The view's save button and the host's SaveState
    /// both end in SaveEngine, which writes the whole engine back to the owner.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class EfficiencyPlugin : IPlugin
    {
        private const string TemplateFileName = "StorEffTemplate.ppt";

        private IPluginContext owner;
        private EfficiencyEngine engine;

        public System.Windows.Controls.UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            this.owner = owner;
            // A null from LoadEngine, meaning no restorable engine, falls back to a new empty
            // engine.
            engine = EfficiencyPluginState.LoadEngine(owner.SerializedPluginState) ?? new EfficiencyEngine();
            // Vendors and use case factories are assigned on every CreateView, whether the engine
            // was restored or just created. The engine never keeps them from the saved state.
            engine.Vendors = new IVendor[] { new GaldaLorVendor(), new UnOptimizedGaldaLorVendor() };
            engine.UseCaseFactories = EfficiencyPluginState.MakeUseCaseFactories();

            var view = new EfficiencyPluginControl(engine);
            view.StartWizard += View_StartWizard;
            view.StartWorkbench += (s, e) => view.ShowWorkbench();
            view.ExportToFile += View_ExportToFile;
            view.SaveToMyPortfolio += (s, e) => SaveEngine();
            // The host's own save and the view's button both call SaveEngine, so either one leaves
            // the same serialized engine in the owner.
            owner.SaveState += (s, e) => SaveEngine();
            return new LegacyPluginView(view);
        }

        private void View_StartWizard(object sender, StartWizardEventArgs e)
        {
            // In edit mode the wizard gets the existing use case. Otherwise it gets null and
            // builds a new one.
            var wizard = new UseCaseWizard(engine, e.EditWizardMode ? e.UseCase : null) { Dock = Forms.DockStyle.Fill };
            using (var form = new Forms.Form { Text = "Workload", Width = 720, Height = 540 })
            {
                // Setting DialogResult on the modal form closes ShowDialog and returns that value.
                wizard.Finished += (s, a) => form.DialogResult = Forms.DialogResult.OK;
                wizard.Cancelled += (s, a) => form.DialogResult = Forms.DialogResult.Cancel;
                form.Controls.Add(wizard);
                // Only a finished wizard in add mode with a use case adds it to the engine. An
                // edited use case is not added a second time, and a null CurrentUseCase adds
                // nothing.
                if (form.ShowDialog() == Forms.DialogResult.OK && wizard.CurrentUseCase != null && !e.EditWizardMode)
                {
                    engine.AddUseCase(wizard.CurrentUseCase);
                }
            }
        }

        private void View_ExportToFile(object sender, EventArgs e)
        {
            using (var dialog = new Forms.SaveFileDialog { Filter = "PowerPoint (*.ppt)|*.ppt|PDF (*.pdf)|*.pdf", FileName = "Storage Efficiency" })
            {
                if (dialog.ShowDialog() != Forms.DialogResult.OK)
                {
                    return;
                }
                var exporter = new EngineSlideExporter(engine, TemplateFileName, null);
                // FilterIndex counts filter entries from 1, so 2 is the PDF entry. For example,
                // choosing "PDF (*.pdf)" gives 2 and exports PDF, while index 1 writes PowerPoint.
                if (dialog.FilterIndex == 2)
                {
                    exporter.ExportToPDF(dialog.FileName);
                }
                else
                {
                    exporter.ExportToPowerPoint(dialog.FileName);
                }
            }
        }

        private void SaveEngine()
        {
            // Each save replaces the whole stored state with the engine as it is now.
            owner.SerializedPluginState = EfficiencyPluginState.SerializeEngine(engine);
        }

        public string Id { get { return "GaldaLor.Synergy.EfficiencyPlugin"; } }
        public string Name { get { return "Storage Efficiency"; } }
        public Version Version { get { return null; } }
        public int Order { get { return 0; } }
        public IPluginCategory Category { get { return PluginHelper.Efficiency; } }
        public string ButtonText { get { return "Storage Efficiency"; } }
        public string MenuText { get { return ButtonText; } }
        public string HelpUrl { get { return null; } }
        public string SupportEmailAddress { get { return null; } }
        public bool IsVisible() { return true; }
        public bool IsEnabled() { return true; }
        /// <summary>
        /// The as cast yields null when the resource is not a BitmapImage.
        /// </summary>
        public BitmapImage JumboPluginBitmap { get { return PluginIcons.StorEff128x128 as BitmapImage; } }
        public BitmapImage LargePluginIcon { get { return PluginIcons.StorEff64x64 as BitmapImage; } }
        public BitmapImage MediumPluginBitmap { get { return PluginIcons.StorEff48x48 as BitmapImage; } }
        public BitmapImage SmallPluginBitmap { get { return PluginIcons.StorEff32x32 as BitmapImage; } }
        public BitmapImage TinyPluginBitmap { get { return PluginIcons.StorEff16x16 as BitmapImage; } }
        public ToolbarCloseButtons ToolbarCloseButtons { get { return ToolbarCloseButtons.Close; } }
    }
}
