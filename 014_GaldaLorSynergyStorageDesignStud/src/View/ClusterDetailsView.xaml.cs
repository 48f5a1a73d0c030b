/*
 * Code-behind for the cluster detail editor that puts keyboard focus on the cluster name box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
	public partial class ClusterDetailsView : UserControl
	{
		public ClusterDetailsView()
		{
			InitializeComponent();
			clusterName.Focus();
		}
	
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			clusterName.Focus();
			// Selecting all the text lets a new name be typed straight over the old one.
			clusterName.SelectAll();
		}

		private void ClusterLicenseCode_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// This converts all alphabetic letters of the license code to upper-case characters
			clusterLicenseCode.Text = clusterLicenseCode.Text.ToUpper();
		}
	}
}
