/*
 * Keeps the port set owner combo box's enabled state in step with the port set member check boxes.
 * Both the Checked and the Unchecked handler call one refresh method. That method forces the
 * IsEnabled multi-binding to recompute right away rather than wait for a source change
 * notification, so the owner box follows every check or uncheck in either direction.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for PortSetDetailsView.xaml.
    /// </summary>
    public partial class PortSetDetailsView : UserControl
    {
        public PortSetDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the controllerbox enabled property.
        /// When a port set member is checked or unchecked,
        /// this function must be called so that the multi-binding of the
        /// owner combo box's enabled state is evaluated again.
        /// </summary>
        private void RefreshControllerboxEnabledProperty()
        {
            BindingExpressionBase mb = BindingOperations.GetMultiBindingExpression(this.PortsetOwnerComboBox, ComboBox.IsEnabledProperty);
            // UpdateTarget reads every source of the multi-binding again and reruns its converter,
            // so IsEnabled reflects the current check states.
            mb.UpdateTarget();
        }

        private void PortsetChildItem_Checked(object sender, RoutedEventArgs e)
        {
                RefreshControllerboxEnabledProperty();
        }

        private void PortsetChildItem_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshControllerboxEnabledProperty();
        }
    }
}
