using System.Collections;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Subclasses CommandDragDropBehavior for items controls.
    /// Behavior object contain whose Drag and/or Drop commands reside in a viewmodel
    /// and get received by a dynamically loaded control thorugh a databound
    /// DragDropBehavior dependency property.
    /// </summary>
    public class ItemsControlCommandDragDropBehavior:CommandDragDropBehavior
    {
        /// <summary>
        /// The owner type given is the base class, so these registrations share the base owner
        /// while the overrides below store values in them.
        /// </summary>
        public static readonly DependencyProperty DragCommandProperty = DependencyProperty.Register(
            "DragCommand", typeof(ICommand), typeof(CommandDragDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DropCommandProperty = DependencyProperty.Register(
            "DropCommand", typeof(ICommand), typeof(CommandDragDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DragCueTemplateProperty = DependencyProperty.Register(
         "DragCueTemplate", typeof(DataTemplate), typeof(CommandDragDropBehavior), new PropertyMetadata(null));

        #region Public Properties

        /// <summary>
        /// The items source of the items control the behaviour is attached to.
        /// </summary>
        public override IEnumerable ItemsSource
        {
            get
            {
                var itemsControl = AssociatedObject as ItemsControl;
                return itemsControl == null ? null : itemsControl.ItemsSource;
            }
        }

        /// <summary>
        /// Gets or sets the drag command.
        /// </summary>
        /// <value>The drag command.</value>
        public override ICommand DragCommand
        {
            // The override keeps the command in a dependency property so it can be data bound from
            // a view model.
            get { return (ICommand)GetValue(DragCommandProperty); }
            set { SetValue(DragCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the drop command.
        /// </summary>
        /// <value>The drop command.</value>
        public override ICommand DropCommand
        {
            get { return (ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the drag cue template.
        /// </summary>
        /// <value>The drag cue template.</value>
        public override DataTemplate DragCueTemplate
        {
            get { return (DataTemplate)GetValue(DragCueTemplateProperty); }
            set { SetValue(DragCueTemplateProperty, value); }
        }
        #endregion 
    }
}
