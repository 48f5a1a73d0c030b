/*
 * Drag-drop behaviour for an ItemsControl host. It backs the abstract drag command, drop command
 * and drag cue template with dependency properties so they can be set by binding. It exposes the
 * host's ItemsSource as the collection passed to those commands.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public partial class BaseItemsControlCommandDragDropBehavior : CommandDragDropBehavior
    {
        /// <summary>
        /// The default is null, and the base class then skips CanExecute and Execute. Until a
        /// command is bound, drags on the host are not accepted.
        /// </summary>
        public static readonly DependencyProperty DragCommandProperty =
            DependencyProperty.Register("DragCommand", typeof(ICommand), typeof(CommandDragDropBehavior),
                                        new PropertyMetadata(null));
        /// <summary>
        /// As with the drag command, a null value means drop queries never set QueryResult and
        /// drops run nothing.
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty =
           DependencyProperty.Register("DropCommand", typeof(ICommand), typeof(CommandDragDropBehavior),
                                       new PropertyMetadata(null));
        public static readonly DependencyProperty DragCueTemplateProperty =
           DependencyProperty.Register("DragCueTemplate", typeof(DataTemplate), typeof(CommandDragDropBehavior),
                                       new PropertyMetadata(null));

        /// <summary>
        /// The items source of the items control the behaviour is attached to.
        /// </summary>
        public override IEnumerable ItemsSource
        {
            get
            {
                // This is null before AddBehaviorsTo has set AssociatedObject, or when the host is
                // not an ItemsControl. That null is then handed to the commands as
                // DragDropParameter.ItemsSource.
                var itemsControl = AssociatedObject as ItemsControl;
                return itemsControl == null ? null : itemsControl.ItemsSource;
            }
        }

        /// <summary>
        /// The base class reads this getter on every drag query and drag info event. A binding
        /// change therefore takes effect on the next drag event, with no re-attachment.
        /// </summary>
        public override ICommand DragCommand
        {
            get
            {
                return (ICommand) GetValue(DragCommandProperty);
            }
            set
            {
                SetValue(DragCommandProperty, value);
            }
        }

        public override ICommand DropCommand
        {
            get
            {
                return (ICommand)GetValue(DropCommandProperty);
            }
            set
            {
                SetValue(DropCommandProperty, value);
            }
        }

        public override DataTemplate DragCueTemplate
        {
            get
            {
                return (DataTemplate)GetValue(DragCueTemplateProperty);
            }
            set
            {
                SetValue(DragCueTemplateProperty, value);
            }
        }
    }
}
