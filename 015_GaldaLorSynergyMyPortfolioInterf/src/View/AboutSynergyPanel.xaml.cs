/*
 * Code-behind for a WPF panel that, once loaded in the running program, writes the program version
 * into its Version label.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Core.Interfaces;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    public partial class AboutSynergyPanel : System.Windows.Controls.UserControl
    {
        public AboutSynergyPanel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The version lookup is skipped in the designer, so the label keeps its authored
            // content there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // The label reads "Version " followed by the version object's string form.
                Version.Content = string.Format("Version {0}", AssemblyUtil.Instance.GetSynergyVersion().ToString());
            }
        }
    }
}
