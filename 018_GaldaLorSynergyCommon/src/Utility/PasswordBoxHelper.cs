using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Common.Utility
{
    /// <summary>
    /// Makes PasswordBox.Password, which is not a dependency property, bindable through the
    /// attached Password property. Bind must be true for typed text to flow back to the binding.
    /// </summary>
    public static class PasswordBoxHelper
    {
        // an attached behavior: 
        // declaring and register a dependency property, in this case of type string and named Password

        // Specify the Default value and the method to call when the value is
        // changed by using the override on the PropertyMetadata
        // this is the method that gets called when the Password is databound
        // in your XAML
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached
            ("Password", typeof (string), typeof (PasswordBoxHelper), new FrameworkPropertyMetadata(string.Empty,
                                                                                                    OnPasswordPropertyChanged));

        public static readonly DependencyProperty BindProperty = DependencyProperty.RegisterAttached
            ("Bind", typeof (bool), typeof (PasswordBoxHelper), new PropertyMetadata(false, OnBindChanged));

        /// <summary>
        /// Set while a change comes from the box itself, so the echoed value is not written back
        /// into the box.
        /// </summary>
        private static readonly DependencyProperty UpdatingProperty = DependencyProperty.RegisterAttached
            ("Updating", typeof (bool), typeof (PasswordBoxHelper));

        /// <summary>
        /// This method gets called when the password is changed by us,
        /// e.g. when the view logic changes ther password and asks us
        /// to use this state
        /// 
        /// Handles DependencyPropertyChangedEventArgs.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void OnPasswordPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var pwd = obj as PasswordBox;

            if (pwd == null)
                return;

            // The handler is detached while Password is written so the write does not raise
            // PasswordChanged and loop back into this method, then attached again.
            pwd.PasswordChanged -= PasswordChanged;

            if (!GetUpdating(pwd))
            {
                // A null value is written as an empty string.
                pwd.Password = (e.NewValue as string) ?? string.Empty;
            }
            pwd.PasswordChanged += PasswordChanged;
        }

        private static void OnBindChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = obj as PasswordBox;

            if (passwordBox == null)
            {
                return;
            }

            // Detaching for the old value and attaching for the new one keeps toggling Bind from
            // stacking handlers.
            if ((bool)e.OldValue)
            {
                passwordBox.PasswordChanged -= PasswordChanged;
            }

            if ((bool)e.NewValue)
            {
                passwordBox.PasswordChanged += PasswordChanged;
            }
        }

        /// <summary>
        /// Copies the typed text into the attached property. Updating is raised around the write so
        /// OnPasswordPropertyChanged leaves the box's text untouched.
        /// </summary>
        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            var password = sender as PasswordBox;
            SetUpdating(password, true);
            SetPassword(password, password.Password);
            SetUpdating(password, false);
        }

        #region Accessors

        public static void SetBind(DependencyObject obj, bool value)
        {
            obj.SetValue(BindProperty, value);
        }

        public static bool GetBind(DependencyObject obj)
        {
            return (bool)obj.GetValue(BindProperty);
        }

        public static string GetPassword(DependencyObject obj)
        {
            // use cast to string instead of ToString(), because its null-safe
            return (string)obj.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject obj, string value)
        {
            obj.SetValue(PasswordProperty, value);
        }

        private static bool GetUpdating(DependencyObject obj)
        {
            return (bool)obj.GetValue(UpdatingProperty);
        }

        private static void SetUpdating(DependencyObject obj, bool value)
        {
            obj.SetValue(UpdatingProperty, value);
        }
        #endregion
    }
}
