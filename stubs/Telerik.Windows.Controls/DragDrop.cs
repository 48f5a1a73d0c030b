// Stand-in for Telerik's drag-and-drop manager (Telerik.Windows.Controls.DragDrop in
// Telerik.Windows.Controls.dll), run on WPF's own drag-drop: an element with AllowDrag starts a
// drag when the DragQuery handlers agree, and an element with AllowDrop asks DropQuery and reports
// DropPossible/DropImpossible, DropComplete or DropCancel through DropInfo; the source gets
// DragComplete or DragCancel through DragInfo. The payload is the dragged element's data, as a
// one-item list when it is a tree item (Telerik's trees hand over their dragged items as a list).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus
    {
        DragQuery,
        DragInProgress,
        DragComplete,
        DragCancel,
        DropDestinationQuery,
        DropPossible,
        DropImpossible,
        DropComplete,
        DropCancel
    }

    /// <summary>
    /// This holds only status, payload and destination; Telerik's options also carry the source,
    /// the drag cue and the pointer positions.
    /// </summary>
    public class DragDropOptions
    {
        public DragStatus Status { get; set; }

        public object Payload { get; set; }

        public FrameworkElement Destination { get; set; }

        internal bool DropPossible { get; set; }
    }

    public class DragDropEventArgs : RadRoutedEventArgs
    {
        public DragDropEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source)
        {
            Options = options;
        }

        public DragDropOptions Options { get; private set; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        public DragDropQueryEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source, options)
        {
        }

        public bool? QueryResult { get; set; }
    }

    public static class RadDragAndDropManager
    {
        public static readonly RoutedEvent DragQueryEvent = Register<DragDropQueryEventArgs>("DragQuery");
        public static readonly RoutedEvent DragInfoEvent = Register<DragDropEventArgs>("DragInfo");
        public static readonly RoutedEvent DropQueryEvent = Register<DragDropQueryEventArgs>("DropQuery");
        public static readonly RoutedEvent DropInfoEvent = Register<DragDropEventArgs>("DropInfo");

        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached(
            "AllowDrag", typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached(
            "AllowDrop", typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAllowDropChanged));

        private static FrameworkElement pressedElement;
        private static Point pressedPoint;

        private static RoutedEvent Register<T>(string name) where T : DragDropEventArgs
        {
            return EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(EventHandler<T>), typeof(RadDragAndDropManager));
        }

        public static void AddDragQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            ((UIElement)target).AddHandler(DragQueryEvent, handler);
        }

        public static void AddDragInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            ((UIElement)target).AddHandler(DragInfoEvent, handler);
        }

        public static void AddDropQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            ((UIElement)target).AddHandler(DropQueryEvent, handler);
        }

        public static void AddDropInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            ((UIElement)target).AddHandler(DropInfoEvent, handler);
        }

        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowDragProperty, value);
        }

        public static void SetAllowDrop(DependencyObject element, bool value)
        {
            element.SetValue(AllowDropProperty, value);
        }

        private static void OnAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)d;
            element.PreviewMouseLeftButtonDown -= OnSourceMouseDown;
            element.PreviewMouseMove -= OnSourceMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnSourceMouseDown;
                element.PreviewMouseMove += OnSourceMouseMove;
            }
        }

        private static void OnAllowDropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)d;
            element.AllowDrop = (bool)e.NewValue;
            element.DragEnter -= OnTargetDragOver;
            element.DragOver -= OnTargetDragOver;
            element.DragLeave -= OnTargetDragLeave;
            element.Drop -= OnTargetDrop;
            if ((bool)e.NewValue)
            {
                element.DragEnter += OnTargetDragOver;
                element.DragOver += OnTargetDragOver;
                element.DragLeave += OnTargetDragLeave;
                element.Drop += OnTargetDrop;
            }
        }

        // The press tunnels from the outer elements to the inner ones, so the innermost draggable
        // element is the one kept.
        private static void OnSourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            pressedElement = (FrameworkElement)sender;
            pressedPoint = e.GetPosition(null);
        }

        private static void OnSourceMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                pressedElement = null;
            if (sender != pressedElement)
                return;
            var moved = e.GetPosition(null) - pressedPoint;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            var source = pressedElement;
            pressedElement = null;
            var options = new DragDropOptions
            {
                Status = DragStatus.DragQuery,
                Payload = source is TreeViewItem ? new List<object> { source.DataContext } : source.DataContext
            };
            var query = new DragDropQueryEventArgs(DragQueryEvent, source, options);
            source.RaiseEvent(query);
            if (query.QueryResult != true)
                return;

            options.Status = DragStatus.DragInProgress;
            source.RaiseEvent(new DragDropEventArgs(DragInfoEvent, source, options));
            // WPF's DoDragDrop blocks until the drop or cancel, so DragInfo reports DragInProgress
            // just once here, before the drag. Telerik's manager reports it again as the mouse
            // moves and shows a drag cue, which this stub never does.
            System.Windows.DragDrop.DoDragDrop(source, new DataObject(typeof(DragDropOptions), options), DragDropEffects.All);

            options.Status = options.Status == DragStatus.DropComplete ? DragStatus.DragComplete : DragStatus.DragCancel;
            source.RaiseEvent(new DragDropEventArgs(DragInfoEvent, source, options));
        }

        private static void OnTargetDragOver(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            if (options == null)
                return;
            // DropQuery is asked once each time the drag enters a new destination; Telerik's
            // manager asks it again as the pointer moves over the same element.
            if (options.Destination != sender)
                QueryDrop(options, (FrameworkElement)sender);
            e.Effects = options.DropPossible ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private static void OnTargetDragLeave(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            var element = (FrameworkElement)sender;
            if (options == null || options.Destination != element)
                return;
            // Leaving for one of the element's own children is no leave.
            if (new Rect(element.RenderSize).Contains(e.GetPosition(element)))
                return;
            CancelDrop(options);
            e.Handled = true;
        }

        private static void OnTargetDrop(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            if (options == null)
                return;
            var target = (FrameworkElement)sender;
            if (options.Destination != target)
                QueryDrop(options, target);
            e.Effects = DragDropEffects.None;
            if (options.DropPossible)
            {
                options.Status = DragStatus.DropComplete;
                target.RaiseEvent(new DragDropEventArgs(DropInfoEvent, target, options));
                e.Effects = DragDropEffects.Move;
            }
            e.Handled = true;
        }

        private static void QueryDrop(DragDropOptions options, FrameworkElement target)
        {
            if (options.Destination != null)
                CancelDrop(options);
            options.Destination = target;
            options.Status = DragStatus.DropDestinationQuery;
            var query = new DragDropQueryEventArgs(DropQueryEvent, target, options);
            target.RaiseEvent(query);
            options.DropPossible = query.QueryResult == true;
            options.Status = options.DropPossible ? DragStatus.DropPossible : DragStatus.DropImpossible;
            target.RaiseEvent(new DragDropEventArgs(DropInfoEvent, target, options));
        }

        private static void CancelDrop(DragDropOptions options)
        {
            var destination = options.Destination;
            options.Status = DragStatus.DropCancel;
            destination.RaiseEvent(new DragDropEventArgs(DropInfoEvent, destination, options));
            options.Destination = null;
            options.DropPossible = false;
        }
    }
}
