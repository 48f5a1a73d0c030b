/*
 * Lets XAML run a ComposableCommand when a TextBox loses focus. The HandleLostFocus attached
 * property subscribes or unsubscribes the TextBox's LostFocus event to a shared static handler,
 * while CommandToRunOnLostFocus stores the command on the same element. When focus leaves, the
 * handler reads the command from the sender and executes it with a null parameter if CanExecute
 * permits.
 */
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class LostFocusCommandBehavior
    {
        /// <summary>
        /// The registered name is "LostFocus", while the accessors below are GetHandleLostFocus and
        /// SetHandleLostFocus.
        /// </summary>
        public static readonly DependencyProperty HandleLostFocus =
                                DependencyProperty.RegisterAttached("LostFocus", typeof(bool),
                                typeof(LostFocusCommandBehavior),
                                          new FrameworkPropertyMetadata(false, OnHandleLostFocusChanged));


        public static void OnHandleLostFocusChanged(DependencyObject obj,
                                        DependencyPropertyChangedEventArgs e)
        {
            var TextBox = obj as System.Windows.Controls.TextBox;

            if (TextBox != null)
            {
                // The handler is always removed first and re-added only for true, so setting false
                // detaches it and repeated true values never stack subscriptions.
                TextBox.LostFocus -= OnLostFocus;
                if ((bool)e.NewValue)
                    TextBox.LostFocus += OnLostFocus;
            }
        }

        public static void OnLostFocus(object sender, RoutedEventArgs e)
        {
            var d = sender as DependencyObject;
            // Read at the moment focus is lost, so a command changed after hooking is honoured; a
            // missing command is ignored.
            var command = (ICommand)d.GetValue(CommandToRunOnLostFocus);
            if (command != null)
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
        }

        public static readonly DependencyProperty CommandToRunOnLostFocus =
       DependencyProperty.RegisterAttached("CommandToRunOnLostFocus", typeof(ComposableCommand),
                                         typeof(LostFocusCommandBehavior),
                                         new FrameworkPropertyMetadata((object)null));

        public static ComposableCommand GetCommandToRunOnLostFocus(DependencyObject d)
        {
            return (ComposableCommand)d.GetValue(CommandToRunOnLostFocus);
        }

        public static void SetCommandToRunOnLostFocus(DependencyObject d, ComposableCommand value)
        {
            d.SetValue(CommandToRunOnLostFocus, value);
        }

        public static bool GetHandleLostFocus(DependencyObject d)
        {
            return (bool)d.GetValue(HandleLostFocus);
        }

        public static void SetHandleLostFocus(DependencyObject d, bool value)
        {
            d.SetValue(HandleLostFocus, value);
        }
    }
}
