/*
 * Drives one Visio report run through shared static state. RunVisioOutput loads the template and
 * every stencil into static properties, then runs the front, rear and logical view generators,
 * which draw into DocObj and take masters from these stencils. Finally it asks the user where to
 * save DocObj as a VDX file. StartVisio must succeed before any generator runs. The front view
 * generator field must be created before the template path is built, because that path comes from
 * its assembly's location. Failures in loading, drawing and saving are reported in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using Microsoft.VisualBasic;
using GaldaLor.Synergy.Reports.Util;

using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public static class VisioEngine
    {
        /// <summary>
        /// Created anew on each run before StartVisio; GetFullTemplatePath reads this object's
        /// assembly location, so it must be set before the template and stencils are opened.
        /// </summary>
        static VisioFrontViewGenerator visioFrontViewGenearator;
        static VisioRearView rearView;
        /// <summary>
        /// Reset to an empty list by StartVisio on every run.
        /// </summary>
        public static List<Diagram> listDiagram;
        public static long nextID = 0;
        /// <summary>
        /// Set back to false by StartVisio and to true by SaveVisio once it has set the document's
        /// top page, so that setting is applied at most once per run.
        /// </summary>
        public static bool TopPage = false;

        // Visio variables
        /// stencil to use
        public static Diagram DisksStencil { get; set; }
        public static Diagram CabStencil { get; set; }
        public static Diagram EssStencil { get; set; }
        public static Diagram FASStencil { get; set; }
        public static Diagram IOStencil { get; set; }
        public static Diagram BasicStencil { get; set; }
        public static Diagram VSeriesStencil { get; set; }
        /// switches
        public static Diagram SwitchesStencil { get; set; }
        /// bridges
        public static Diagram BridgesStencil { get; set; }

        /// document object, base on template
        public static Diagram DocObj { get; set; }
        /// pages objects in document
        public static PageCollection PagesObj { get; set; }
        /// current page object
        public static Page CurrentPageObj { get; set; }

        /// <summary>
        /// Kept for SaveVisio, which builds the default folder and file name from it; the front
        /// view generator also passes its name to every new page.
        /// </summary>
        public static Project Project { get; set; }
        public static ScenarioMetadata Scenario { get; set; }

        /// <summary>
        /// RunVisioOutput reads these flags to decide which views to draw; nothing in this class
        /// sets them, so they must be set before the run starts.
        /// </summary>
        public static bool IsFrontView { get; set; }
        public static bool IsRearView { get; set; }
        public static bool IsLogicalView { get; set; }

        /// virtual Visio Template Path
        public static string TemplatePath { get; set; }

        /// <summary>
        /// Entrance method to initiating the Visio diagram.
        /// Open Visio template.
        /// Open front view stencil.
        /// </summary>
        public static void RunVisioOutput(ObservableCollection<StorageSystem> selectedSystems, Project project, ScenarioMetadata scenario)
        {
            // log a metric for telerik report generation process
            Util.Util.LogReportGenerated(Metrics.ReportGeneratedMetric.ReportType.ReportVisio, selectedSystems, "com.galdalor.pelnevan.synergy.SynergyApp");

            Project = project;
            Scenario = scenario;

            // A set, so a cluster shared by several selected systems gets only one cluster rear
            // view.
            ISet<Cluster> selectedClusters = new HashSet<Cluster>();

            // Initial the VisioFrontViewGenerator
            visioFrontViewGenearator = new VisioFrontViewGenerator();

            // StartVisio has already shown its own message on failure, so the run ends here with
            // nothing drawn or saved.
            if (!StartVisio())
            {
                return;
            }

            selectedSystems.ToList().ForEach(system =>
            {
                // Only clusters of systems with a bound platform are collected, which matches the
                // filter applied to the system views below.
                if (system.Cluster != null && system.BoundPlatformIfKnown != null)
                {
                    selectedClusters.Add(system.Cluster);
                }
            });

            try
            {
                // The front and rear views see only systems with a bound platform; the logical
                // view below receives the full selection.
                ObservableCollection<StorageSystem> filteredSystems = new ObservableCollection<StorageSystem>(selectedSystems.Where(s => s.BoundPlatformIfKnown != null));
                if (IsFrontView)
                {
                    if (filteredSystems.Count() > 0)
                    {
                        visioFrontViewGenearator.DoFrontView(filteredSystems);
                    }
                }

                if (IsRearView)
                {
                    if (filteredSystems.Count() > 0)
                    {
                        filteredSystems.ToList().ForEach(system =>
                        {
                            // Fabric MetroCluster systems use their own rear view generator; each
                            // system gets a separate rear view pass, in selection order.
                            if (system.IsFabricMetroCluster())
                            {
                                rearView = new VisioRearViewFMCGenerator(system);
                            }
                            else
                            {
                                rearView = new VisioRearViewGenerator(system);
                            }
                            rearView.DoRearView();
                        });
                    }

                    // Cluster rear views are drawn after all per-system rear views, and only when
                    // the rear view is chosen.
                    selectedClusters.ToList().ForEach(cluster =>
                    {
                        ClusterRearViewGenerator clusterRearView = new ClusterRearViewGenerator(cluster);
                        clusterRearView.DoRearView();
                    });
                }

                if (IsLogicalView)
                {
                    VisioLogicalViewGenerator visioLogicalViewGenearator = new VisioLogicalViewGenerator();
                    visioLogicalViewGenearator.DoLogicalView(selectedSystems);
                }
                
                // Reached only if every chosen view finished. An exception from any generator
                // skips saving and goes to the message box below, for example the
                // NotSupportedException the front view throws for an unknown rack item.
                SaveVisio();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Cannot generate Visio Diagram because the Visio generation was disrupted. " + ex.Message, MsgBoxStyle.OkOnly, null);
            }
        }

        /// <summary>
        /// Pull the Visio template file Drawing1.vst
        /// Used for combining Diagrams
        /// </summary>
        private static bool StartVisio()
        {
            // Each scenario generates a new "DocObj", so the template and all the stencils
            // are re-opened for each new "DocObj".

            try
            {
                // All of this state is static, so anything left from a previous run is cleared
                // here.
                listDiagram = new List<Diagram>();
                TopPage = false;
                LoadOptions loadOptions = new LoadOptions(LoadFileFormat.VST);
                string templatePath = GetFullTemplatePath();
                // The file name is appended directly because GetFullTemplatePath returns a folder
                // ending in a path separator.
                DocObj = new Diagram(templatePath + @"Drawing1.vst", loadOptions);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Cannot find default Visio template. " + ex.Message, MsgBoxStyle.OkOnly, null);
                return false;
            }

            try
            {
                // OpenStencils passes on a stencil that fails to load with its file name, so this
                // catch reports it and stops the run.
                OpenStencils();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Cannot open Visio Stencils. " + ex.Message, MsgBoxStyle.OkOnly, null);
                return false;
            }

            // PagesObj is taken only after DocObj and all stencils have loaded.
            PagesObj = DocObj.Pages;
            return true;
        }

        /// <summary>
        /// Save the current Visio files to selected location
        /// </summary>
        private static void SaveVisio()
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save Visio File";
                saveFileDialog.Filter = "Visio Document (*.vdx)|*.vdx";

                // The default folder comes from the project and scenario name, so Scenario must
                // already be set, as RunVisioOutput does.
                string projectPath = Util.Util.CreateDefaultOutputLocation(Project, Scenario.Name, "Visio");
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.InitialDirectory = projectPath;

                string filename = string.Empty;

                // A default file name needs both names: customer "North" and project "Lab" give
                // "North_Lab.vdx". If either is empty, the dialog starts with no name.
                if (!string.IsNullOrEmpty(Project.CustomerName) && !string.IsNullOrEmpty(Project.Name))
                {
                    filename = string.Format("{0}_{1}.vdx", Project.CustomerName, Project.Name);
                }

                saveFileDialog.FileName = filename;

                SaveFileFormat saveFileFormat = SaveFileFormat.VDX;
                DiagramSaveOptions options = new DiagramSaveOptions(saveFileFormat);
                options.AutoFitPageToDrawingContent = true;

                // Top page
                if (!TopPage)
                {
                    TopPage = true;
                    // The top page is set before the dialog opens, so it is set even when the user
                    // cancels; StartVisio clears the flag for the next run.
                    DocObj.DocumentSettings.TopPage = (PagesObj == null ? DocObj.Pages.Count : DocObj.Pages.Count + PagesObj.Count);
                }

                // Write file to disk
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    projectPath = Path.GetDirectoryName(saveFileDialog.FileName);

                    // delete the file if exist
                    if (File.Exists(saveFileDialog.FileName))
                    {
                        // An existing file is deleted first so the save replaces it. If the file
                        // is held open elsewhere, File.Delete throws and the catch below reports
                        // it.
                        File.Delete(saveFileDialog.FileName);
                    }

                    DocObj.Save(saveFileDialog.FileName, options);

                    // Opens the folder the user picked, which may differ from the default folder.
                    Process.Start("explorer.exe", projectPath);
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Another instance of visio is open with the same filename. " + ex.Message, MsgBoxStyle.OkOnly, null);
            }
        }

        /// <summary>
        /// Get full template path
        /// </summary>
        /// <returns> path </returns>
        private static string GetFullTemplatePath()
        {
            // EscapedCodeBase is a file URI; its LocalPath gives a plain path to the assembly
            // file, and that file's folder holds the AsposeVisioStencils folder.
            var u = new Uri(visioFrontViewGenearator.GetType().Assembly.EscapedCodeBase);
            string path = Path.GetDirectoryName(u.LocalPath);
            // The trailing backslash lets callers append file names by plain string concatenation.
            var result = Path.Combine(path, @"AsposeVisioStencils\");
            return result;
        }

        /// <summary>
        /// Open several stencils
        /// Disks, Cabinets, Essentials, FAS, IO, Basic, V-Series, Switches
        /// </summary>
        private static void OpenStencils()
        {
            // The stencils are loaded from the folder the reports assembly is located in.

            string stencilPath = string.Empty;
            string templatePath = GetFullTemplatePath();
            // Also published through the TemplatePath property.
            TemplatePath = templatePath;

            // stencilPath is updated before each load, so if a load throws, the message below
            // names the file that failed.
            try
            {
                // shelves
                stencilPath = templatePath + @"GaldaLor-Disk-Shelves.vss";
                DisksStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // cabinets
                stencilPath = templatePath + @"GaldaLor-Cabinets.vss";
                CabStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // Essentials
                stencilPath = templatePath + @"GaldaLor-Essentials.vss";
                EssStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // FAS Series
                stencilPath = templatePath + @"GaldaLor-FAS-series.vss";
                FASStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // IO cards
                stencilPath = templatePath + @"GaldaLor-IO-cards.vss";
                IOStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // V-Series
                stencilPath = templatePath + @"GaldaLor-V-series.vss";
                VSeriesStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // basic shapes
                stencilPath = templatePath + @"Basic Shapes.vss";
                BasicStencil = new Diagram(stencilPath, LoadFileFormat.VSS);

                // cisco switches
                stencilPath = templatePath + @"GaldaLor-Network.vss";
                SwitchesStencil = new Diagram(stencilPath, LoadFileFormat.VSS);
            }
            catch (Exception ex)
            {
                // The stencils after the failing one are unset, so the error is passed on to
                // StartVisio, which then reports failure.
                throw new Exception(string.Format("{0} {1}", stencilPath, ex.Message), ex);
            }
        }

        /// <summary>
        /// Proof of Concept
        /// </summary>
        public static string GetFullTemplatePathPOC()
        {
            // Builds the same path as GetFullTemplatePath, and likewise needs RunVisioOutput to
            // have created the front view generator first.
            var u = new Uri(visioFrontViewGenearator.GetType().Assembly.EscapedCodeBase);
            string path = Path.GetDirectoryName(u.LocalPath);
            var result = Path.Combine(path, @"AsposeVisioStencils\");
            return result;
        }
    }
}
