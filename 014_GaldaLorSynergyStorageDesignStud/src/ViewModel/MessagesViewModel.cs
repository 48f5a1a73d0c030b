/*
 * Backs a grid of validation messages. It builds a validator for the scenario model, tracks the
 * message the user selected, and offers editors that can open that message's targets. A right
 * click on any Telerik grid row or cell reaches a static class handler, which finds the
 * MessagesViewModel set as the grid's DataContext and sets its Selection. Setting Selection raises
 * notifications for CanOpenEditor and AvailableEditors, whose getters read the selected Message's
 * targets and ask the EditorFinder for editors. A chosen editor is shown through
 * EditorFinderHelper.SwitchToFoundEditor with the main view model.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Core.Aspects;
    using Core.Interfaces;
    using Core.ViewModelSupport;
    using Model.Things;
    using Model.Validation;
    using Telerik.Windows.Controls.GridView;
    using UILibrary.Util;
    using ViewModel.Navigation;

    [AutoNotifyPropertyChanged]
    public partial class MessagesViewModel
    {
        /// <summary>
        /// One entry of the editors menu, holding the command to run, its caption and whether it
        /// can be clicked.
        /// </summary>
        public class AvailableEditor
        {
            public ComposableCommand Command { get; set; }
            public string Text { get; set; }
            public bool IsEnabled { get; set; }
        }

        private readonly SDSMainViewModel sds;
        private readonly IGetValidationMessages validator;
        private readonly EditorFinder finder;
        /// <summary>
        /// Static, so it is shared by every instance, and only the first view model built with the
        /// main view model registers the handlers.
        /// </summary>
        private static bool classHandlersRegistered;

        public MessagesViewModel(SDSMainViewModel sds)
        {
            this.sds = sds;

            // The validator is built once from the scenario model held at construction time and is
            // exposed as ScenarioValidator.
            this.validator = ModelValidatorFactory.MakeEngine(sds.ScenarioModel);
            this.finder = new EditorFinder();

            this.AttachCommands();

            // Class handlers apply to every GridViewRow and GridViewCell in the application and
            // cannot be removed, so the pair is registered once and acts for the view model behind
            // the clicked grid.
            if (!classHandlersRegistered)
            {
                classHandlersRegistered = true;
                EventManager.RegisterClassHandler(
                    typeof(GridViewRow), UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(Message_MouseRightButtonDown));

                EventManager.RegisterClassHandler(
                    typeof(GridViewCell), UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(Message_MouseRightButtonDown));
            }
        }

        public IGetValidationMessages ScenarioValidator { get { return this.validator; } }
        
        private object selection;
        
        private ComposableCommand openInEditorCommand;

        [AlsoNotifyForDerivedProperties("CanOpenEditor", "AvailableEditors")]
        public object Selection
        {
            get { return this.selection; }
            set
            {
                this.selection = value;
                // What the unwoven aspect would raise, so the editors menu follows the clicked message.
                OnPropertyChanged("Selection");
                OnPropertyChanged("CanOpenEditor");
                OnPropertyChanged("AvailableEditors");
            }
        }

        public ComposableCommand OpenInEditorCommand
        {
            get { return this.openInEditorCommand; }
            private set { this.openInEditorCommand = value; }
        }

        private void AttachCommands()
        {
            OpenInEditorCommand = new ComposableCommand(OpenInEditor);
        }

        /// <summary>
        /// Right-click selects and focuses the row or cell first, so the context menu acts on the
        /// clicked message. Rows and cells of a grid whose DataContext is no MessagesViewModel are
        /// left alone.
        /// </summary>
        private static void Message_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as DependencyObject;
            while (grid != null && !(grid is Telerik.Windows.Controls.RadGridView)) grid = System.Windows.Media.VisualTreeHelper.GetParent(grid);
            // The walk stops at the nearest RadGridView ancestor. If there is none, or its
            // DataContext is not a MessagesViewModel, the click is ignored and left unhandled.
            var vm = grid == null ? null : ((FrameworkElement)grid).DataContext as MessagesViewModel;
            if (vm == null) return;

            var cell = sender as GridViewCell;
            var row = sender as GridViewRow;

            if (cell != null)
            {
                cell.IsSelected = true;
                cell.Focus();
                vm.Selection = cell.DataContext;

                // The cell's click bubbles on to its row. Class handlers registered this way skip
                // handled events, so marking it handled keeps the row handler from overwriting
                // this selection.
                e.Handled = true;
            }
            else if (row != null)
            {
                row.IsSelected = true;
                row.Focus();
                // A row click selects the first cell DataContext that is a Message, or null when
                // no cell holds one, which leaves only the disabled placeholder in the editors
                // menu.
                vm.Selection = row.Cells.Select(c => c.DataContext).OfType<Message>().FirstOrDefault();

                e.Handled = true;
            }
        }

        private void OpenInEditor()
        {
            // Only the finder path is used here. The bool result of OpenInEditorViaFinder is
            // dropped, and nothing happens when the finder does not know the selected target.
            if (FinderContains())
            {
                OpenInEditorViaFinder();
            }
        }

        private bool OpenInEditorViaRegistry()
        {
            var registry = PreferredEditorRegistry.Instance();
            if (Target != null && registry.HasEditorFor(Target.TargetObject))
            {
                registry.OpenEditor(Target.TargetObject, Target.TargetPropertyName, this.sds);
                return true;
            }
            return false;
        }

        private bool OpenInEditorViaFinder()
        {
            // The direct cast throws InvalidCastException when the target object is not a
            // BelongsToScenario.
            if (Target != null && this.finder.Contains((BelongsToScenario)Target.TargetObject))
            {
                var t = (BelongsToScenario)Target.TargetObject;

                var requiredKeys = RequiredKeys(t);
                // RequiredKeys returns null, so this always takes the CreateEditorFor overload
                // without keys.
                var foundEditor = requiredKeys == null
                                      ? this.finder.CreateEditorFor(t)
                                      : this.finder.CreateEditorFor(t, requiredKeys);

                var result =
                    EditorFinderHelper.SwitchToFoundEditor(this.sds, foundEditor);

                return result;
            }
            return false;
        }

        private static string[] RequiredKeys(object target)
        {
            return null;
        }

        /// <summary>
        /// The selected message's main target, or null when nothing is selected or the selection is
        /// not a Message.
        /// </summary>
        private MessageTarget Target
        {
            get
            {
                var m = Selection as Message;
                if (m == null)
                {
                    return null;
                }
                return m.MainTarget;
            }
        }

        private IEnumerable<MessageTarget> Targets
        {
            get
            {
                var m = Selection as Message;
                if (m == null)
                {
                    return null;
                }
                // Unlike Target, this gives all filtered targets of the message, and
                // AvailableEditors offers editors for each distinct one.
                return m.GetFilteredTargets();
            }
        }

        /// <summary>
        /// Re-evaluated by bindings whenever Selection changes, because the setter raises
        /// CanOpenEditor.
        /// </summary>
        public bool CanOpenEditor { get { return FinderContains(); } }

        private bool FinderContains()
        {
            return (Target != null && this.finder.Contains((BelongsToScenario)Target.TargetObject));
        }

        private bool RegistryContains()
        {
            var registry = PreferredEditorRegistry.Instance();
            return (Target != null && registry.HasEditorFor(Target.TargetObject));
        }

        /// <summary>
        /// This parameterless constructor leaves sds, validator, finder and OpenInEditorCommand
        /// null and does not register the class handlers.
        /// </summary>
        public MessagesViewModel()
        {
        }

        private IEditModelObjects[] CreateEditorsFor(BelongsToScenario t)
        {
            var requiredKeys = RequiredKeys(t);
            if (requiredKeys != null)
            {
                return this.finder.CreateEditorsFor(t, requiredKeys);
            }
            else
            {
                return this.finder.CreateEditorsFor(t);
            }
        }

        public IEnumerable<AvailableEditor> AvailableEditors
        {
            get
            {
                if (Target != null)
                {
                    // Distinct drops repeated target objects, so an object named by several
                    // targets has its editors listed once. For example, targets A, A, B give
                    // editors for A and B only.
                    var mSet =
                        Targets.Select(t => t.TargetObject).Distinct();

                    // Pairs are grouped by the target object's runtime type, and each group keeps
                    // all of its pairs. For example, four editors for objects of one type give
                    // four entries, and a single editor stays as one.
                    var allEditors =
                        mSet
                        .SelectMany(t => CreateEditorsFor(t as BelongsToScenario)
                                            .Select(et => Tuple.Create(et, t as BelongsToScenario)))
                        .GroupBy(groupedT => groupedT.Item2.GetType(), groupedT => groupedT)
                        .ToDictionary(g => g.Key)
                        .SelectMany(
                            d =>
                                d.Value.Count() <= 1
                                    ? new[] { d.Value.First() }
                                    : d.Value.ToArray());


                    // The query up to ToDictionary runs on every read of this property, so editors
                    // are created again each time. The final Select is lazy and builds new entries
                    // and commands on each enumeration. A caption uses the editor's type name when
                    // its ObjectTitle is null or empty.
                    return allEditors.Select(e => new AvailableEditor
                        {
                            Command = new ComposableCommand(() =>
                                EditorFinderHelper.SwitchToFoundEditor(this.sds, e.Item1)),
                            Text = string.Format("Open {0} In {1}",
                                e.Item2,
                                string.IsNullOrEmpty(e.Item1.ObjectTitle) ? e.Item1.GetType().Name : e.Item1.ObjectTitle),
                            IsEnabled = true,
                        })
                        .DefaultIfEmpty(new AvailableEditor
                        {
                            Text = string.Format("No editor for {0}", Target.TargetObject),
                            IsEnabled = false,
                        });
                }
                // Reached when no Message with a main target is selected.
                return NoAvailableEditors;
            }
        }

        private static readonly AvailableEditor NonAvailableEditor = new AvailableEditor
        {
            Text = "Open Editor...",
            IsEnabled = false,
        };
        /// <summary>
        /// A single disabled placeholder entry, and the same static array instance is returned to
        /// every caller.
        /// </summary>
        private static readonly AvailableEditor[] NoAvailableEditors = new[] { NonAvailableEditor };
    }
}
