/*
 * Drives a whole Visio export from static shared state. RunVisioOutput starts Visio and opens the
 * company template and stencils into the static Document properties. It then runs the front, rear
 * and logical view generators chosen by the IsFrontView, IsRearView and IsLogicalView flags, and
 * finally asks the user where to save. Drawer and generator classes read the stencils, VizApp,
 * PagesObj, CurrentPageObj and Project from here, so StartVisio must fill them before any view is
 * drawn. Failures while starting Visio or drawing views are reported in message boxes rather than
 * passed back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Reports.Util;
using GaldaLor.Synergy.Metrics;
using System.Collections.ObjectModel;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Visio;
using Application = Microsoft.Office.Interop.Visio.Application;
using DialogResult = System.Windows.Forms.DialogResult;
using Interaction = Microsoft.VisualBasic.Interaction;
using MsgBoxStyle = Microsoft.VisualBasic.MsgBoxStyle;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    using Util = GaldaLor.Synergy.Reports.Util.Util;

    public static class VisioEngine
    {
        /// <summary>
        /// Created in RunVisioOutput before StartVisio, because GetFullTemplatePath uses this
        /// instance's assembly to locate the template folder.
        /// </summary>
        static VisioFrontViewGenerator visioFrontViewGenearator;
        /// <summary>
        /// Holds whichever rear-view generator handled the most recent system; a new one is created
        /// for each system.
        /// </summary>
        static VisioRearView rearView;

        public static Document DisksStencil { get; set; }
        public static Document CabStencil { get; set; }
        public static Document EssStencil { get; set; }
        public static Document FASStencil { get; set; }
        public static Document IOStencil { get; set; }
        public static Document VSeriesStencil { get; set; }
        public static Document SwitchesStencil { get; set; }
        public static Document BridgesStencil { get; set; }
        public static Document ESeriesStencil { get; set; }

        public static Application VizApp { get; set; }
        public static Documents DocsObj { get; set; }
        public static Document DocObj { get; set; }
        public static Pages PagesObj { get; set; }
        public static Page CurrentPageObj { get; set; }

        public static Project Project { get; set; }
        public static ScenarioMetadata Scenario { get; set; }
        /// <summary>
        /// The view flags are only read in this class, so they must be set before RunVisioOutput.
        /// With all three false, only the save dialog runs.
        /// </summary>
        public static bool IsFrontView { get; set; }
        public static bool IsRearView { get; set; }
        public static bool IsLogicalView { get; set; }

        public static void RunVisioOutput(ObservableCollection<StorageSystem> selectedSystems, Project project, ScenarioMetadata scenario)
        {

            Util.LogReportGenerated(ReportGeneratedMetric.ReportType.VisioDiagram, selectedSystems, "com.galdalor.pelnevan.synergy.SynergyApp");
            Project = project;
            Scenario = scenario;
            // A set, so systems that share a cluster produce a single cluster entry and a single
            // set of cluster views.
            ISet<Cluster> selectedClusters = new HashSet<Cluster>();

            // This must come before StartVisio, whose template lookup reads the location of this
            // instance's assembly.
            visioFrontViewGenearator = new VisioFrontViewGenerator();
            // If Visio, the template or a stencil cannot be opened, the user has already seen a
            // message and nothing is drawn.
            if (!StartVisio()) return;
            selectedSystems.ToList().ForEach(system =>
            {
                // Only clustered systems with a known platform contribute clusters, which matches
                // the platform filter used for the front and rear views.
                if (system.Cluster != null && system.BoundPlatformIfKnown != null)
                {
                    selectedClusters.Add(system.Cluster);
                }
            });
            try
            {
                // 1. Front View for Storage Systems
                var systemsWithKnownPlatform = new ObservableCollection<StorageSystem>(selectedSystems.Where(s => s.BoundPlatformIfKnown != null));
                // Front and rear views are drawn only for systems whose platform is known.
                if (IsFrontView && systemsWithKnownPlatform.Count() > 0)
                {
                    visioFrontViewGenearator.DoFrontView(systemsWithKnownPlatform);
                }
                //2. Rear View for Storage Systems and Clusters
                if (IsRearView)
                {
                    if (systemsWithKnownPlatform.Count() > 0)
                    {
                        systemsWithKnownPlatform.ToList().ForEach(system =>
                        {
                            // Fabric MetroCluster systems get a dedicated rear-view generator; all
                            // other systems use the standard one.
                            if (ExtendsStorageSystem.IsFabricMetroCluster(system))
                            {
                                rearView = new VisioRearViewFMCGenerator(system);
                            } else
                            {
                                rearView = new VisioRearViewGenerator(system);
                            }
                            rearView.DoRearView();
                        });
                    }
                    // Each cluster gets a cluster rear view and then a cluster-switch rear view.
                    selectedClusters.ToList().ForEach(cluster =>
                    {
                        var visioClusterRearViewGenerator = new ClusterRearViewGenerator(cluster);
                        visioClusterRearViewGenerator.DoRearView();
                        var visioClusterSwitchRearViewGenerator = new ClusterSwitchRearViewGenerator(cluster);
                        visioClusterSwitchRearViewGenerator.DoRearView();
                    });
                }
                //3. Logical View
                if (IsLogicalView)
                {
                    var visioLogicalViewGenerator = new VisioLogicalViewGenerator();
                    // The logical view receives every selected system, including those with an
                    // unknown platform.
                    visioLogicalViewGenerator.DoLogicalView(selectedSystems);
                    var visioClusterLogicalViewGenerator = new ClusterLogicalViewGenerator();
                    visioClusterLogicalViewGenerator.DoLogicalView(selectedClusters);
                }
                // Saving happens only if every requested view finished. Any exception skips the
                // save and shows the message below with the exception text.
                SaveVisio();
            }
            catch (Exception e)
            {
                Interaction.MsgBox("Cannot generate Visio Diagram because the Visio generation was disrupted. " + e.Message, MsgBoxStyle.OkOnly);
            }
        }

        static bool StartVisio()
        {
            try
            {
                // CreateObject starts Visio through COM late binding by its ProgID, and the result
                // is cast to the Visio interop Application type.
                VizApp = (Application)Microsoft.VisualBasic.Interaction.CreateObject("visio.application", "");
            }
            catch (Exception exception)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Cannot Start Microsoft Visio. " + exception.Message, MsgBoxStyle.OkOnly);
                return false;
            }
            if (VizApp == null)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Cannot start Visio. Microsoft Visio must be installed in order to generate Visio Diagrams!", MsgBoxStyle.OkOnly);
                return false;
            }

            DocsObj = VizApp.Documents;
            try
            {
                // The new drawing is based on the template in the VisioStencils folder beside the
                // assembly.
                DocObj = DocsObj.Add(GetFullTemplatePath() + "GaldaLor-Template.vst");
            }
            catch (Exception e)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Cannot find default Visio template. " + e.Message, MsgBoxStyle.OkOnly);
                return false;
            }

            try
            {
                // OpenStencils passes on stencil failures with the file name, so they are reported
                // here.
                OpenStencils();
            }
            catch (Exception e)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Cannot open Visio Stencils. " + e.Message, MsgBoxStyle.OkOnly);
                return false;
            }

            // The view generators use PagesObj to look up and create pages by name.
            PagesObj = VizApp.ActiveDocument.Pages;
            return true;
        }

        static void SaveVisio()
        {
            try
            {
                var objSaveFile = new SaveFileDialog();
                objSaveFile.Title = "Save Visio File";
                objSaveFile.Filter = "Visio Document (*.vsd)|*.vsd";
                var outputLocation = Util.CreateDefaultOutputLocation(Project, Scenario.Name, "Visio");
                objSaveFile.FilterIndex = 1;
                objSaveFile.InitialDirectory = outputLocation;
                var prjName = string.Empty;
                // For example, customer "C1" and project "P1" give "C1_P1.vsd", and an empty
                // customer gives "Untitled_P1.vsd". An empty project name leaves the suggested
                // file name blank.
                if (!string.IsNullOrEmpty(Project.Name))
                {
                    prjName = string.Format("{0}_{1}.vsd", string.IsNullOrEmpty(Project.CustomerName) ? "Untitled" : Project.CustomerName, Project.Name);
                }
                objSaveFile.FileName = prjName;
                var objResult = objSaveFile.ShowDialog();

                // Cancelling the dialog leaves the drawing unsaved. On OK the file is saved and
                // Explorer opens its folder.
                if (objResult == DialogResult.OK)
                {
                    var objDirectory = System.IO.Path.GetDirectoryName(objSaveFile.FileName);
                    DocObj.SaveAs(objSaveFile.FileName);
                    System.Diagnostics.Process.Start("explorer.exe", objDirectory);
                }
            }
            catch (Exception e)
            {
                // Any failure while building the dialog, saving or opening Explorer ends up here.
                Microsoft.VisualBasic.Interaction.MsgBox("Another instance of visio is open with the same filename. " + e.Message);
            }
            // The static application reference is cleared after every save attempt, whether or not
            // the user saved.
            VizApp = null;
        }

        static string GetFullTemplatePath()
        {
            // EscapedCodeBase is a file URI; Uri.LocalPath turns it into a local path so that its
            // directory can be taken.
            Uri u = new Uri(visioFrontViewGenearator.GetType().Assembly.EscapedCodeBase);
            var dir = System.IO.Path.GetDirectoryName(u.LocalPath);
            // The trailing backslash lets callers append a file name directly.
            var templatePath = System.IO.Path.Combine(dir, "VisioStencils" + '\\');
            return templatePath;
        }

        static void OpenStencils()
        {
            // Every stencil is opened with the read-only (2) and docked (4) flags added together,
            // giving 6.
            const short visOpenRO = 2;
            const short visOpenDocked = 4;
            // fileSpec is reassigned before each open so that the wrapped exception names the
            // stencil that failed.
            var fileSpec = string.Empty;
            var templatePath = GetFullTemplatePath();
            try
            {
                fileSpec = templatePath + "GaldaLor-Disk-Shelves.vss";
                DisksStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-Cabinets.vss";
                CabStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-Essentials.vss";
                EssStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-FAS-series.vss";
                FASStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-IO-cards.vss";
                IOStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-V-series.vss";
                VSeriesStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                fileSpec = templatePath + "GaldaLor-Network.vss";
                SwitchesStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
                // Bridges and switches share the network stencil, so both properties refer to the
                // same document.
                BridgesStencil = SwitchesStencil;
                fileSpec = templatePath + "GaldaLor-E-Series.vss";
                ESeriesStencil = VizApp.Documents.OpenEx(fileSpec, visOpenDocked + visOpenRO);
            }
            catch (Exception e)
            {
                // The caught exception is kept as the inner exception, and StartVisio shows this
                // message to the user.
                throw new Exception(string.Format("{0} {1}", fileSpec, e.Message), e);
            }


        }
    }
}
