/*
 * Abstract implementation of IControlOverallNavigation and INavigateToEditor in which every member
 * does nothing: getters return null, the editor switches return false, and setters and methods
 * discard their arguments. Because it is abstract and internal, it can't be instantiated directly
 * and is visible only within its assembly. It lists the members a navigation controller must
 * supply: breadcrumb and shortcut collections, the current and home navigation view models, editor
 * switching, visibility and welcome-view setters, the scenario model, tree-view state and the view
 * model factory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    internal abstract class IControlOverallNavigationContract : IControlOverallNavigation, INavigateToEditor
    {
        public ObservableCollection<BreadCrumb> BreadCrumbs
        {
            get { return null; }
        }

        public ObservableCollection<BreadCrumb> Shortcuts
        {
            get { return null; }
        }

        public void RemoveElementsMatchingTheParent(BreadCrumb parentBreadCrumb)
        {
        }

        public BaseNavigationViewModel NavigationViewModel
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public HomeNavigationViewModel HomeNavigationViewModel
        {
            get
            {
                return null;
            }
            // The private setter keeps the property read-only to callers outside this class.
            private set
            {
            }
        }

        /// <summary>
        /// Returns false for any editor, so callers see every switch as not performed.
        /// </summary>
        public bool SwitchToEditor(IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null)
        {
            return false;
        }

        /// <summary>
        /// Neither factory delegate is invoked, so no part or editor is created.
        /// </summary>
        public bool SwitchToEditorWithNew<TPart, TEditor>(Func<TPart, TEditor> makeEditor, Func<TPart> makePart = null,
            Action<TPart> connectPart = null)
            where TPart : BelongsToScenario, new()
            where TEditor : IEditModelObjects
        {
            return false;
        }

        /// <summary>
        /// Write-only property: the value is accepted and dropped.
        /// </summary>
        public System.Windows.Visibility WelcomePageVisibility
        {
            set
            {
            }
        }

        public UserControl CurrentWelcomeView
        {
            set
            {
            }
        }

        public System.Windows.Visibility NavigationPageVisibility
        {
            set
            {
            }
        }

        public ScenarioModel ScenarioModel
        {
            get
            {
                return null;
            }
        }

        public Dictionary<string, object> PreservedTreeViewState
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public ViewModelFactory ViewModelFactory
        {
            get
            {
                return null;
            }
        }

        public void RegisterTreeViewState(string name, object selectedItem)
        {
        }
    }
}
