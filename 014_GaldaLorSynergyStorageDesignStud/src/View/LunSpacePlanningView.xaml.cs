/*
 * Code-behind for a WPF user control that undoes any edit making BackupCount times
 * ChangeRatePerBackup exceed 100.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for LunSpacePlanningView.xaml
    /// </summary>
    public partial class LunSpacePlanningView : UserControl
    {
        public LunSpacePlanningView()
        {
            this.InitializeComponent();
        }

        private void BackupCount_ValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            // E.g. with ChangeRatePerBackup at 20, raising BackupCount from 5 to 6 gives 120, so
            // it returns to 5; a product of exactly 100 is allowed.
            if (e.NewValue * this.ChangeRatePerBackup.Value > 100)
            {
                this.BackupCount.Value = e.OldValue;            
            }
        }

        private void ChangeRatePerBackup_ValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
           // Same cap, checked against the current backup count.
           if (e.NewValue * this.BackupCount.Value > 100)
            {
               this.ChangeRatePerBackup.Value = e.OldValue;
            }
        }
    }
}
