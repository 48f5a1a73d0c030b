/*
 * Provides a read-only attached boolean, AllowDropTargetSelection, for RadTreeViewItem. It is true
 * only on the item that is the current drag target while the drag's effects are not None. Class
 * handlers for preview drag enter, over, leave and drop on every RadTreeViewItem update two shared
 * static fields: the target item and whether a drop is possible. After updating them, the handlers
 * invalidate the property on the old and new items, and the coerce callback recomputes each value
 * from those fields. Items with children expand while a drag is over them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public static class TreeViewItemDragDropSelectionBehavior
    {
        /// <summary>
        /// The key stays private so that only this class can affect the value. The coerce callback,
        /// not a setter, determines what readers see.
        /// </summary>
        private static readonly DependencyPropertyKey AllowDropTargetSelection =
            DependencyProperty.RegisterAttachedReadOnly("AllowDropTargetSelection", typeof (bool),
                                                        typeof (TreeViewItemDragDropSelectionBehavior),
                                                        new FrameworkPropertyMetadata(null, IsDropTargetSelectionAllowed));

        public static readonly DependencyProperty AllowDropTargetSelectionProperty =
            AllowDropTargetSelection.DependencyProperty;

        /// <summary>
        /// This is shared by every tree view in the process, so at most one item is the target at
        /// any moment.
        /// </summary>
        private static RadTreeViewItem targetDropTreeviewItem = null;
        private static bool isDropPossible;

        public static bool GetAllowDropTargetSelection(DependencyObject obj)
        {
            return (bool) obj.GetValue(AllowDropTargetSelectionProperty);
        }

        /// <summary>
        /// The proposed value is ignored. Invalidating the property on an item is what re-runs this
        /// callback, so the value only changes after a handler below invalidates it.
        /// </summary>
        private static object IsDropTargetSelectionAllowed(DependencyObject item, object value)
        {
            // if this item is the one that's a potential recpient of the drop
            if (item == targetDropTreeviewItem && isDropPossible)
                return true;

            return false;
        }

        static TreeViewItemDragDropSelectionBehavior()
        {
            // Passing true means the handlers still run when another handler has already marked
            // the event handled. Enter and over share one handler, and leave and drop share the
            // other, so a completed drop clears the flag.
            EventManager.RegisterClassHandler(typeof (RadTreeViewItem), UIElement.PreviewDragEnterEvent, new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof (RadTreeViewItem), UIElement.PreviewDragLeaveEvent, new DragEventHandler(OnDragLeave), true);
            EventManager.RegisterClassHandler(typeof (RadTreeViewItem), UIElement.PreviewDragOverEvent, new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof (RadTreeViewItem), UIElement.PreviewDropEvent, new DragEventHandler(OnDragLeave), true);
        }

        private static void OnDragEvent(object sender, DragEventArgs args)
        {
            // Locking on the property object serializes changes to the two static fields. The
            // fields must change together before any invalidation.
            lock (AllowDropTargetSelectionProperty)
            {
                // The flag and the target are both cleared before the old item is invalidated, so
                // the old item coerces to false.
                isDropPossible = false;
                if (targetDropTreeviewItem != null)
                {
                    DependencyObject oldTargetTreeview = targetDropTreeviewItem;
                    targetDropTreeviewItem = null;
                    oldTargetTreeview.InvalidateProperty(AllowDropTargetSelectionProperty);
                }

                if (args.Effects != DragDropEffects.None)
                {
                    isDropPossible = true;
                }

                // Preview events tunnel from the root down, so each ancestor item gets this
                // handler first. The innermost item under the pointer is therefore the one left as
                // the target.
                RadTreeViewItem newTargetTreeviewItem = sender as RadTreeViewItem;
                if (newTargetTreeviewItem != null)
                {
                    targetDropTreeviewItem = newTargetTreeviewItem;

                    // Expanding an item with children lets the drag continue down to its child
                    // items.
                    if  (targetDropTreeviewItem.HasItems)
                    {
                        targetDropTreeviewItem.IsExpanded = true;
                    }
                    targetDropTreeviewItem.InvalidateProperty(AllowDropTargetSelectionProperty);
                }
            }
        }

        private static void OnDragLeave(object sender, DragEventArgs args)
        {
            lock (AllowDropTargetSelectionProperty)
            {
                // The flag stays false on leave and drop. The sender is still recorded as the
                // target, but it coerces to false until the next enter or over event.
                isDropPossible = false;
                if (targetDropTreeviewItem != null)
                {
                    DependencyObject oldTargetTreeview = targetDropTreeviewItem;
                    targetDropTreeviewItem = null;
                    oldTargetTreeview.InvalidateProperty(AllowDropTargetSelectionProperty);
                }

                RadTreeViewItem newTargetTreeviewItem = sender as RadTreeViewItem;
                if (newTargetTreeviewItem != null)
                {
                    targetDropTreeviewItem = newTargetTreeviewItem;
                    targetDropTreeviewItem.InvalidateProperty(AllowDropTargetSelectionProperty);
                }
            }
        }
    }
}
