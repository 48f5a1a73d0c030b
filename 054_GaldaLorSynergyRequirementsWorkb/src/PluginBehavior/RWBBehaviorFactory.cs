/*
 * Hosts the requirements workbench as an exported plugin and builds its workspace view. When the
 * host calls CreateView, the plugin indexes its imported requirement types by identifier. The
 * static factory then records that plugin instance, binds a workspace view model to the view and
 * hooks the owner's save event. Later lookups go through the factory's static plugin reference: a
 * requirement's type identifier picks the matching requirement type, or the generic one when none
 * matches, and that type builds the editing view inside a new details view model. Until a view has
 * been created, the factory's lookups find no plugin and yield null, false or an empty list.
 */
namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.PluginBehavior
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using GaldaLor.Synergy.Plugin.Interfaces;
    using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
    using GaldaLor.Synergy.RequirementsWorkbench.Plugin.View;
    using GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel;

    [Export(typeof(IPlugin))]
    public class RequirementsWorkbenchPlugin : IPlugin
    {
        #region Fields and Autoproperties

        /// <summary>
        /// Built from requirementsPlugins in CreateView, keyed by each type's
        /// RequirementTypeIdentifier; the indexer and GetEnumerator read only this map, not the
        /// imported sequence.
        /// </summary>
        private Dictionary<string, IRequirementsType> pluginsByIdentifier;

        /// <summary>
        /// MEF fills this with every exported IRequirementsType part it can compose.
        /// </summary>
        [ImportMany(typeof(IRequirementsType))]
        private IEnumerable<IRequirementsType> requirementsPlugins;

        #endregion  

        #region Properties

        /// <summary>
        /// Set at the start of CreateView, before the factory subscribes to its SaveState event, so
        /// that subscription sees the current owner.
        /// </summary>
        public IPluginContext PluginOwner { get; private set; }

        public string Id
        {
            get
            {
                return Resources.Properties.Resources.RequirementsWorkbenchPluginId;
            }
        }

        public string Name
        {
            get { return Resources.Properties.Resources.RequirementsWorkbenchName; }
        }

        public System.Version Version { get { return null; } }

        /// <summary>
        ///   Plugins in the legacy tools section are sorted after plugins in the Assess and Analyze tools sections.
        /// </summary>
        public int Order { get { return int.MinValue + 160; } }

        public IPluginCategory Category { get { return GaldaLor.Synergy.Plugin.PluginHelper.LegacyTools; } }

        public string ButtonText
        {
            get { return Resources.Properties.Resources.PluginButtonText; }
        }

        public string MenuText
        {
            get { return Resources.Properties.Resources.PluginMenuText; }
        }

        public string HelpUrl { get { return null; } }

        public string SupportEmailAddress { get { return null; } }

        public bool IsVisible()
        {
            return true;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public System.Windows.Controls.UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            PluginOwner = owner;
            if (requirementsPlugins != null)
            {
                // ToDictionary throws ArgumentException if two imported types share an identifier.
                // When nothing was imported, the map is left as it was, which is null on the first
                // call.
                this.pluginsByIdentifier = this.requirementsPlugins.ToDictionary(rp => rp.RequirementTypeIdentifier, rp => rp);
            }
            RWBWorkspaceView mainView = new RWBWorkspaceView();
            // Records this instance as the factory's static plugin, so every later factory lookup
            // resolves requirement types through this object.
            RWBBehaviorFactory.WireAndReturnView(mainView, this, scenarioModel, project);

            return mainView;
        }

        /// <summary>
        /// The as cast yields null rather than throwing when the shared icon resource is not a
        /// BitmapImage; the other icon sizes below behave the same way.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage JumboPluginBitmap
        {
            get { return GaldaLor.Synergy.Resources.PluginIcons.RequirementsWorkbench128x128 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage LargePluginIcon
        {
            get { return GaldaLor.Synergy.Resources.PluginIcons.RequirementsWorkbench64x64 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage MediumPluginBitmap
        {
            get { return GaldaLor.Synergy.Resources.PluginIcons.RequirementsWorkbench48x48 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage SmallPluginBitmap
        {
            get { return GaldaLor.Synergy.Resources.PluginIcons.RequirementsWorkbench32x32 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage TinyPluginBitmap
        {
            get { return GaldaLor.Synergy.Resources.PluginIcons.RequirementsWorkbench16x16 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public ToolbarCloseButtons ToolbarCloseButtons { get { return ToolbarCloseButtons.CloseToolOnly; } }

        /// <summary>
        /// Yields null for an identifier that has no entry instead of throwing.
        /// CheckIfApplicationExists and GetRequirementType rely on that null to detect a missing
        /// type.
        /// </summary>
        public IRequirementsType this[string requirementTypeIdentifier]
        {
            get
            {
                IRequirementsType result = null;
                if (this.pluginsByIdentifier.ContainsKey(requirementTypeIdentifier))
                {
                    result = this.pluginsByIdentifier[requirementTypeIdentifier];
                }

                return result;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enumerates the registered types in dictionary order; GetValidApplicationTypes walks this
        /// enumerator.
        /// </summary>
        public IEnumerator<IRequirementsType> GetEnumerator()
        {
            return this.pluginsByIdentifier.Values.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Shares one static plugin reference, the one from the most recent WireAndReturnView call,
    /// between the wiring of the view and every later type lookup.
    /// </summary>
    public static class RWBBehaviorFactory
    {
        #region Fields

        private static RequirementsWorkbenchPlugin rwbPlugin;

        #endregion

        #region Properties

        public static RequirementsWorkbenchPlugin PluginInstance { get { return rwbPlugin; } }

        #endregion
        #region Methods

        public static void WireAndReturnView(RWBWorkspaceView mainView, RequirementsWorkbenchPlugin myPlugin, ScenarioModel scenarioModel, Project project)
        {
            rwbPlugin = myPlugin;
            RWBWorkspaceViewModel rwbWorkspaceViewModel = new RWBWorkspaceViewModel(scenarioModel, project);
            mainView.DataContext = rwbWorkspaceViewModel;
            // The welcome or details visibility is set before the first requirement is selected,
            // based on whether the scenario has any requirements.
            ShowHideWelcomeView(rwbWorkspaceViewModel);

            if(scenarioModel.Requirements.Count > 0)
            {
                // Marks the first list entry as selected so GetRequirementViewModel has a selected
                // entry to pass to an editing view.
                rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements[0].IsSelected = true;
            }

            // Save the data for all the plugins when the tool switches to another function tool.
            myPlugin.PluginOwner.SaveState += (s, e) =>
            {
                // Setting Cancelled to true stops the owner's save or tool switch whenever the
                // prompt reports that the user did not resolve the uncommitted changes.
                e.Cancelled = !rwbWorkspaceViewModel.RWBApplicationListViewModel.PromptTheUserToSaveTheChangesIfUncommittedChangesExists();
            };
        }

        public static void ShowHideWelcomeView(RWBWorkspaceViewModel rwbWorkspaceViewModel)
        {
            // Exactly one of the two panels is visible: the welcome view when there are zero
            // requirements, and the details view otherwise.
            if(rwbWorkspaceViewModel.ScenarioModel.Requirements.Count == 0)
            {
                rwbWorkspaceViewModel.WelcomeViewModel.IsVisible = System.Windows.Visibility.Visible;
                rwbWorkspaceViewModel.RWBApplicationDetailsViewModel.IsVisible = System.Windows.Visibility.Collapsed;
            }
            else
            {
                rwbWorkspaceViewModel.WelcomeViewModel.IsVisible = System.Windows.Visibility.Collapsed;
                rwbWorkspaceViewModel.RWBApplicationDetailsViewModel.IsVisible = System.Windows.Visibility.Visible;
            }
        }

        public static void CreateRequirementsDetailsView(Requirement requirement, RWBWorkspaceViewModel rwbWorkspaceViewModel, bool isNewRequirement)
        {
            // The handlers are wired and the editing view is attached before the new details model
            // replaces the workspace's current one. CurrentApplicationView can be null when no
            // requirement type resolves.
            RWBApplicationDetailsViewModel requirementsDetailsViewModel = new RWBApplicationDetailsViewModel(requirement, isNewRequirement);

            requirementsDetailsViewModel.ApplyRevertChanges += new ApplyRevertChangesDelegate(rwbWorkspaceViewModel.ApplyRevertChanges);
            requirementsDetailsViewModel.CancelDetails += new CancelDetailsDelegate(rwbWorkspaceViewModel.CancelDetailsView);
            requirementsDetailsViewModel.CurrentApplicationView = CreateRequirementView(requirement, rwbWorkspaceViewModel);

            rwbWorkspaceViewModel.RWBApplicationDetailsViewModel = requirementsDetailsViewModel;
        }

        private static System.Windows.Controls.UserControl CreateRequirementView(Requirement requirement, RWBWorkspaceViewModel rwbWorkspaceViewModel)
        {
            return CreateApplicationView(requirement, rwbWorkspaceViewModel);
        }

        private static System.Windows.Controls.UserControl CreateApplicationView(Requirement requirement, RWBWorkspaceViewModel rwbWorkspaceViewModel)
        {
            // Resolves the type by the requirement's own identifier, falling back to the generic
            // type. If neither is registered, or no plugin is recorded yet, no editing view is
            // built.
            IRequirementsType requirementType = GetRequirementType(requirement);
            if (requirementType == null)
            {
                return null;
            }
            return requirementType.CreateRequirementEditingView(requirement, GetRequirementViewModel(rwbWorkspaceViewModel));
        }

        private static IRequirementsType GetRequirementType(Requirement requirement)
        {
            // For example, a requirement whose identifier matches no imported type makes this
            // false, so the generic type identifier is looked up instead.
            bool applicationExists = RWBBehaviorFactory.CheckIfApplicationExists(requirement);
            if (rwbPlugin != null)
            {
                if (applicationExists)
                {
                    return rwbPlugin[requirement.RequirementTypeIdentifier];
                }
                else
                {
                    return rwbPlugin[Resources.Properties.Resources.GenericRequirementsTypeIdentifier];
                }
            }

            return null;
        }

        public static bool CheckIfApplicationExists(Requirement requirement)
        {
            bool applicationExists = false;
            if (rwbPlugin != null)
            {
                applicationExists = rwbPlugin[requirement.RequirementTypeIdentifier] != null;
            }

            return applicationExists;
        }

        private static ICheckRequirementName GetRequirementViewModel(RWBWorkspaceViewModel rwbWorkspaceViewModel)
        {
            // Takes the first selected entry in list order, or null when none is selected; that
            // value is handed to the requirement type's editing view.
            ICheckRequirementName requirementViewModel =
                (from req in rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements
                 where req.IsSelected
                 select req).FirstOrDefault();

            return requirementViewModel;
        }

        #region Methods

        /// <summary>
        /// Lists every registered identifier except the generic one, in enumeration order. For
        /// example, registered types A, generic and B give [A, B]. The list is empty when no plugin
        /// has been recorded yet.
        /// </summary>
        public static List<string> GetValidApplicationTypes()
        {
            List<string> validApplicationsTypes = new List<string>();
            if (rwbPlugin != null)
            {
                IEnumerator<IRequirementsType> enumerator = rwbPlugin.GetEnumerator();
                enumerator.Reset();

                while (enumerator.MoveNext())
                {
                    IRequirementsType requirement = enumerator.Current;
                    // string.Equals here is an ordinal, case-sensitive comparison, so only an
                    // exact match with the generic identifier is left out.
                    if (!Resources.Properties.Resources.GenericRequirementsTypeIdentifier.Equals(
                        requirement.RequirementTypeIdentifier))
                    {
                        validApplicationsTypes.Add(requirement.RequirementTypeIdentifier);
                    }
                }
            }

            return validApplicationsTypes;
        }
        #endregion

        #endregion
    }
}
