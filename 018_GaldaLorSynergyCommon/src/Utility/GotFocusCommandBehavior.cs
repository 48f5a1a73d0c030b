/*
 * Lets XAML run a ComposableCommand when a Selector such as a ListBox or ComboBox receives focus.
 * Setting HandleGotFocus to true hooks the control's GotFocus event to a shared static handler,
 * and CommandToRunOnGotFocus holds the command on the same element. Each time focus arrives, the
 * handler reads that command from the sender and executes it with a null parameter when CanExecute
 * returns true.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class GotFocusCommandBehavior
    {
        public static readonly DependencyProperty HandleGotFocusProperty =
            DependencyProperty.RegisterAttached("HandleGotFocus",
                typeof(bool),
                typeof(GotFocusCommandBehavior),
                new FrameworkPropertyMetadata(false, OnHandleGotFocusChanged));

        public static bool GetHandleGotFocus(DependencyObject d)
        {
            return (bool)d.GetValue(HandleGotFocusProperty);
        }

        public static void SetHandleGotFocus(DependencyObject d, bool value)
        {
            d.SetValue(HandleGotFocusProperty, value);
        }

        /// <summary>
        /// Looked up on the sender inside OnGotFocus, so it must be set on the same Selector that
        /// has HandleGotFocus.
        /// </summary>
        public static readonly DependencyProperty CommandToRunOnGotFocus =
       DependencyProperty.RegisterAttached("CommandToRunOnGotFocus",
                                     typeof(ComposableCommand),
                                     typeof(GotFocusCommandBehavior),
                                         new FrameworkPropertyMetadata((object)null));

        public static ComposableCommand GetCommandToRunOnGotFocus(DependencyObject d)
        {
            return (ComposableCommand)d.GetValue(CommandToRunOnGotFocus);
        }

        public static void SetCommandToRunOnGotFocus(DependencyObject d,
                                                        ComposableCommand cmd)
        {
            d.SetValue(CommandToRunOnGotFocus, cmd);
        }

        public static void OnHandleGotFocusChanged(DependencyObject d,
                                        DependencyPropertyChangedEventArgs e)
        {
            var Selector = d as Selector;

            // Only a change to true subscribes, and removing first keeps one subscription; setting
            // the property back to false leaves the existing subscription in place.
            if (Selector != null && (bool)e.NewValue)
            {
                Selector.GotFocus -= OnGotFocus;
                Selector.GotFocus += OnGotFocus;
            }
        }

        public static void OnGotFocus(object sender, RoutedEventArgs e)
        {

            var d = sender as DependencyObject;
            // GotFocus is a bubbling routed event, so this also runs when an item inside the
            // Selector takes focus, not only the Selector itself.
            var command = (ICommand)d.GetValue(CommandToRunOnGotFocus);
            if (command != null)
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
        }
    }
}
