/*
 * Connects Telerik RadDragAndDropManager events on a host element to two commands. The query
 * events ask CanExecute whether a drag may start or a drop is allowed, and the info events call
 * Execute. The path runs from AddBehaviorsTo, which stores the host and registers the four
 * handlers in OnAttached. Each handler then builds a DragDropParameter from the drag options and
 * the subclass's ItemsSource. Subclasses supply the commands, the cue template and the items
 * source.
 */
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public abstract partial class CommandDragDropBehavior : BehaviorInjector
    {
        public UIElement AssociatedObject { get; set; }
        public abstract IEnumerable ItemsSource { get; }
        public abstract ICommand DragCommand { get; set; }
        public abstract ICommand DropCommand { get; set; }
        public abstract DataTemplate DragCueTemplate { get; set; }

        public override void AddBehaviorsTo(UIElement element)
        {
            // AssociatedObject has to be set before OnAttached, because the handlers are
            // registered on it and ItemsSource reads it.
            AssociatedObject = element;
            // Each call registers the handlers again, so attaching the same behaviour twice would
            // deliver every drag event twice.
            OnAttached();
        }

        protected virtual void OnAttached()
        {
            RadDragAndDropManager.AddDragQueryHandler(AssociatedObject, OnDragQuery);
            RadDragAndDropManager.AddDragInfoHandler(AssociatedObject, OnDragInfo);

            RadDragAndDropManager.AddDropQueryHandler(AssociatedObject, OnDropQuery);
            RadDragAndDropManager.AddDropInfoHandler(AssociatedObject, OnDropInfo);

            // Tree view items appear as they are prepared. For a RadTreeView, each prepared item
            // is marked as both a drag source and a drop target.
            if (AssociatedObject is RadTreeView)
            {
                (AssociatedObject as RadTreeView).ItemPrepared += new System.EventHandler<Telerik.Windows.Controls.RadTreeViewItemPreparedEventArgs>(CommandDragDropBehavior_ItemPrepared);
            }

        }
        private void CommandDragDropBehavior_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            // Any exception from setting the item's drag-drop flags is discarded, and that item is
            // left with whatever flags it had.
            try
            {
                RadDragAndDropManager.SetAllowDrag(e.PreparedItem, true);
                RadDragAndDropManager.SetAllowDrop(e.PreparedItem, true);
            }
            catch
            {
            }
        }

        public void OnDragQuery(object sender, DragDropQueryEventArgs args)
        {
            // No payload is included at query time. The drag command decides only from the drag
            // status and the items source.
            var parameter = new DragDropParameter
            {
                ItemsSource = ItemsSource,
                DragStatus = args.Options.Status
            };
            if (DragCommand != null && DragCommand.CanExecute(parameter))
            {
                // QueryResult is only ever set to true here. When there is no command or
                // CanExecute refuses, the value is left as it was.
                args.QueryResult = true;
            }
        }

        /// <summary>
        /// Hands each stage of the drag (in progress, complete, cancelled) with the dragged payload
        /// to the drag command, when it accepts it.
        /// </summary>
        public void OnDragInfo(object sender, DragDropEventArgs args)
        {
            // The command receives the payload and the current status, and is consulted again for
            // every stage reported.
            var parameter = new DragDropParameter
                                {
                                    DraggedItem = args.Options.Payload,
                                    ItemsSource = ItemsSource,
                                    DragStatus = args.Options.Status
                                };

            if (DragCommand != null && DragCommand.CanExecute(parameter))
            {
                DragCommand.Execute(parameter);
            }
        }

        public void OnDropQuery(object sender, DragDropQueryEventArgs args)
        {
            // DroppedItem is the DataContext of the element under the pointer, so the command can
            // judge a drop from both the dragged and the target data.
            var parameter = new DragDropParameter()
                                {
                                    DraggedItem = args.Options.Payload,
                                    DroppedItem = args.Options.Destination.DataContext,
                                    ItemsSource = ItemsSource,
                                    DragStatus = args.Options.Status
                                };

            if (DropCommand != null && DropCommand.CanExecute(parameter))
            {
                args.QueryResult = true;
            }
        }

        public void OnDropInfo(object sender, DragDropEventArgs args)
        {
            var parameter = new DragDropParameter()
                                {
                                    DraggedItem = args.Options.Payload,
                                    DroppedItem = args.Options.Destination.DataContext,
                                    ItemsSource = ItemsSource,
                                    DragStatus = args.Options.Status
                                };

            // Like the drag path, a drop runs only if CanExecute agrees again with the final
            // parameter.
            if (DropCommand != null && DropCommand.CanExecute(parameter))
            {
                DropCommand.Execute(parameter);
            }
        }
    }
}
