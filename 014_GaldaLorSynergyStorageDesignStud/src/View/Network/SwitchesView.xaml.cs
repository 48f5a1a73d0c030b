/*
 * SwitchesView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    public partial class SwitchesView : UserControl
    {
        public SwitchesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection goes to the view model, which opens the selected item's editor.
        /// </summary>
        private void Switches_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((SwitchesViewModel)DataContext).SwitchToEditorWindow(e.NewValue);
        }
    }
}
