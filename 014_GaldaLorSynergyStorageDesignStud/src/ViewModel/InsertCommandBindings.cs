using System.Windows;
using System.Windows.Input;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel {
    /// <summary>
    /// A utility to support inserting commands into the CommandBindings collection.
    /// These commands will be available throughout the group of widgets attached to a Scenario,
    /// which means they'll be available on most of the UI.  By inserting commands this way, we
    /// allow ourselves the luxury of breaking it up into small chunks, one per command.
    /// </summary>
    public static class InsertCommandBindings
    {
        /// <summary>
        /// Attached property registered as "From", so XAML sets it as InsertCommandBindings.From on
        /// an element.
        /// </summary>
        public static DependencyProperty CommandBindingsProperty =
            DependencyProperty.RegisterAttached("From",
                                                typeof (CommandBindingCollection),
                                                typeof (InsertCommandBindings),
                                                new PropertyMetadata(null, OnFromChanged));

        public static void SetFrom(UIElement element, CommandBindingCollection value) {
            element.SetValue(CommandBindingsProperty, value);
        }
        public static CommandBindingCollection GetFrom(UIElement element) {
            return (CommandBindingCollection)element.GetValue(CommandBindingsProperty);
        }

        /// <summary>
        /// Bindings are only added, never removed, so setting the value again adds the new bindings
        /// next to the old ones. A null new value is passed straight to AddRange.
        /// </summary>
        static private void OnFromChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            ((UIElement)target).CommandBindings.AddRange((CommandBindingCollection)e.NewValue);
        }
    }
}
