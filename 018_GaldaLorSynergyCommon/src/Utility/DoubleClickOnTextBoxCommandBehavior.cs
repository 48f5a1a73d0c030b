/*
 * Lets XAML run a ComposableCommand when a TextBox is double-clicked, using two attached
 * properties. Setting HandleDoubleClickTextBox on a TextBox hooks its MouseDoubleClick event to
 * one shared static handler, and CommandDoubleClick holds the command on that same element. On
 * each double-click the handler reads the command back from the clicked TextBox and runs it with a
 * null parameter if CanExecute allows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class DoubleClickOnTextBoxCommandBehavior
    {
        public static readonly DependencyProperty CommandDoubleClick =
      DependencyProperty.RegisterAttached("CommandDoubleClick",
                                     typeof(ComposableCommand),
                                     typeof(DoubleClickOnTextBoxCommandBehavior),
                                         new FrameworkPropertyMetadata((ComposableCommand)null)); 
        public static ComposableCommand GetCommandDoubleClick(DependencyObject d)
        {
            return (ComposableCommand)d.GetValue(CommandDoubleClick);
        }

        public static void SetCommandDoubleClick(DependencyObject d, ComposableCommand value)
        {
            d.SetValue(CommandDoubleClick, value);
        }
        
        /// <summary>
        /// Changing this property is what attaches the handler; a command set through
        /// CommandDoubleClick does nothing until this property is also set on the TextBox.
        /// </summary>
        public static readonly
            DependencyProperty HandleDoubleClickTextBoxProperty =
                DependencyProperty.RegisterAttached("HandleDoubleClickTextBox",
                                                    typeof(bool),
                                                    typeof(DoubleClickOnTextBoxCommandBehavior),
                                                    new FrameworkPropertyMetadata(false, OnClickTextBox));

        public static void OnClickTextBox(DependencyObject d,
                                          DependencyPropertyChangedEventArgs e)
        {
            var TextBox = d as TextBox;

            if (TextBox != null && e.NewValue != null)
            {
                // Removing before adding keeps a single subscription per TextBox, so changing the
                // property again never makes one double-click run the command twice.
                TextBox.MouseDoubleClick -= OnMouseDoubleClickTextBox;
                TextBox.MouseDoubleClick += OnMouseDoubleClickTextBox;
            }
        }
        
        public static bool GetHandleDoubleClickTextBox(DependencyObject d)
        {
            return (bool)d.GetValue(HandleDoubleClickTextBoxProperty);
        }

        public static void SetHandleDoubleClickTextBox(DependencyObject d, bool value)
        {
            d.SetValue(HandleDoubleClickTextBoxProperty, value);
        }

        public static void OnMouseDoubleClickTextBox(object sender, MouseButtonEventArgs e)
        {
            var d = sender as DependencyObject;
            // The command is read from the sender at click time, so a command bound or replaced
            // after hooking is still used; a null command means nothing runs.
            var command = (ICommand)d.GetValue(CommandDoubleClick);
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
