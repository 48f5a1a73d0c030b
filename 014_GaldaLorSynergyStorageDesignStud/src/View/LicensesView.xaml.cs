/*
 * Backs the controller licences screen. The constructor loads the XAML-defined content; once
 * loaded, the view hands itself to the view model's LicensesView_Loaded command, which sizes the
 * grid's columns.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

    /// <summary>
    /// Interaction logic for LicensesView.xaml.
    /// </summary>
    public partial class LicensesView : UserControl
    {
        public LicensesView()
        {
            InitializeComponent();
        }

        private void LicensesView_Loaded(object sender, RoutedEventArgs e)
        {
            // A cluster without storage systems leaves the command null.
            var viewModel = DataContext as LicensesViewModel;
            if (viewModel != null && viewModel.LicensesView_Loaded != null)
                viewModel.LicensesView_Loaded.Execute(this);
        }
    }
}
