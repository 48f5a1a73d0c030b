/*
 * Contract for managing scenario windows. It covers showing and closing them per scenario with a
 * project list view model, closing all of them, and asking whether any are open. It also sets a
 * window title for a scenario view model and exposes the window list, a shared model-and-saver
 * object, and a main-window close flag.
 */
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    public interface IManageScenarioWindows
    {
        void Show(ScenarioMetadata scenario, string pluginId, ProjectsListViewModel projectsListViewModel);
        void Close(ScenarioMetadata scenario, ProjectsListViewModel projectsListViewModel);
        void CloseAll();

        bool HasOpenScenarioWindows();

      

        ModelAndSaver ModelAndSaver { get; set; }

        void SetWindowTitle(string title, ScenarioViewModel scenarioViewModel);

        bool CloseMainWindow { get; set; }

        /// <summary>
        /// Only a getter is declared, but it returns a concrete List, so callers can still add or
        /// remove windows in it.
        /// </summary>
        List<RadRibbonWindow> WindowsList { get; }

    }
}
