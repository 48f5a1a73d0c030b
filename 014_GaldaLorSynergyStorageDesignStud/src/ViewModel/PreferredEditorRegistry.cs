/*
 * Maps model objects to the action that opens an editor for them and runs that action on request.
 * A caller takes the one shared instance from Instance and calls the public OpenEditor with the
 * object, an optional property name and the main view model. That call stores the navigation
 * context, finds the entry for the object's exact runtime type (preferring one that lists the
 * property) and invokes its action. Most actions build a details view model and hand it to
 * SwitchToEditor; the Card action instead opens the controller list page and selects the card's
 * controller.
 */
using System;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    [Obsolete("use newer GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation.EditorFinder")]
    public class PreferredEditorRegistry
    {
        private static PreferredEditorRegistry instance;

        /// <summary>
        /// Set by each public OpenEditor call before an action runs, because every action reaches
        /// the navigation through it; it is null when the context is not an SDSMainViewModel.
        /// </summary>
        private IControlOverallNavigation nav;

        /// <summary>
        ///   List of associations (Tuple) between points that can be navigated (a Action that "opens" the editor) and
        ///   the object types that can be edited with those points. Later the list is checked for currently used instances of those types.
        ///   For a special case (when the indicated type and editableProperty are provided) a dedicated navigation point
        ///   is chosen for that property.
        /// </summary>
        private List<Tuple<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>> reg =
            new List<Tuple<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>>()
            {
                Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (v,r) => r.OpenEditor(new VolumeDetailsViewModel((Volume)v)),
                                        typeof(Volume), null),
                Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (a,r) => r.OpenEditor(new AggregateDetailsViewModel((Aggregate)a)),
                                        typeof(Aggregate), null),
                Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (l,r) => r.OpenEditor(new LunDetailsViewModel((Lun)l)),
                                        typeof(Lun), null),
                 Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (q,r) => r.OpenEditor(new QTreeDetailsViewModel((Qtree)q)),
                                        typeof(Qtree), null),
                //the special case
                Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (a,r) => r.OpenEditor(new AggregateDetailsViewModel((Aggregate)a)),
                                        typeof(Aggregate), new List<string>(){ "Name" }),
                Tuple.Create<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>>(
                                        (c,r) =>
                                        {
                                                var vm = r.nav.ViewModelFactory.GetViewModel<ClusterControllerListViewModel>();
                                                r.nav.NavigationViewModel.NavigateToNewPage(vm);
                                                // Selection is set after navigating, on the same
                                                // view model instance that was just shown.
                                                vm.SelectedItem = ((Card)c).Controller;
                                        }
                                        ,typeof(Card), null),
            };

        private PreferredEditorRegistry()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards.
        /// </summary>
        public static PreferredEditorRegistry Instance()
        {
            if (instance == null)
            {
                instance = new PreferredEditorRegistry();
            }
            return instance;
        }

        public void OpenEditor(object editable, string editableProperty, object context)
        {
            this.nav = context as SDSMainViewModel;
            FindAndOpenEditor(editable, editableProperty);
        }

        private void OpenEditor(IEditModelObjects e)
        {
            nav.SwitchToEditor(e);
        }

        public bool HasEditorFor(object editable, string editableProperty = null)
        {
            // The property name is not forwarded, so this is true whenever any entry matches the
            // runtime type.
            return FindEditorEntry(editable) != null;
        }

        public Tuple<Action<BelongsToScenario, PreferredEditorRegistry>, Type, List<string>> FindEditorEntry(object editable, string editableProperty = null)
        {
            // Exact type equality, so a subclass of a registered type finds no entry.
            var entries = reg.Where(r => editable.GetType() == r.Item2);

            // Priority is an entry listing the property, then the entry with no list, then the
            // first match. For example, an Aggregate with "Name" gets the special entry, and an
            // Aggregate with a null property gets the first Aggregate entry. SingleOrDefault
            // throws if two entries qualify at the same step.
            return
                    entries.SingleOrDefault(p => editableProperty != null && p.Item3 != null && p.Item3.Contains(editableProperty))
                        ?? (
                                entries.SingleOrDefault(p => p.Item3 == null)
                                    ?? entries.FirstOrDefault());
        }

        private void FindAndOpenEditor(object editable, string editableProperty = null)
        {
            //what is being tested: if editable is of the type related to this registry row
            //also, verification editableProperty desired name if the entry has a list of valid ones
            var selectedNavigationAndType = FindEditorEntry(editable, editableProperty);

            // With no matching entry the request is ignored and no editor opens.
            if (selectedNavigationAndType != null)
            {
                selectedNavigationAndType.Item1((BelongsToScenario)editable, this);
            }
        }
    }
}
