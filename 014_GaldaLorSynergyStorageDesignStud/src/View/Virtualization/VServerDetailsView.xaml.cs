/*
 * Keeps a virtual server's aggregate mapping in step with aggregate check boxes. Checking and
 * unchecking both run RefreshProxy, which takes the box's AggregateContext and the view model's
 * VServer, then edits the names in MappedAggregates. Presence is judged by
 * GetVServerAggregateList, so an aggregate can be listed there without being named in
 * MappedAggregates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization
{
    public partial class VServerDetailsView : UserControl
    {

        public VServerDetailsView() {
            InitializeComponent();
        }

        private void Aggregate_Checked(object sender, RoutedEventArgs e)
        {
            RefreshProxy(sender, e);
        }

        private void Aggregate_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshProxy(sender, e);
        }

        private void RefreshProxy(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            var aggregate = checkbox.Content as AggregateContext;
            var vServer = (DataContext as VServerDetailsViewModel).VServer;

            // An indeterminate (null) box is treated as checked.
            if (checkbox.IsChecked != false)
            {
                // Only an aggregate missing from GetVServerAggregateList gets its name added, so
                // checking one already listed changes nothing.
                if (!vServer.GetVServerAggregateList().Contains(aggregate.Aggregate))
                {
                    vServer.MappedAggregates.Add(aggregate.Aggregate.Name);
                }
            }
            else
            {
                if (vServer.GetVServerAggregateList().Contains(aggregate.Aggregate))
                {
                    // An aggregate named in MappedAggregates is simply removed. Otherwise it is
                    // listed without being named, and the names of every other aggregate in the
                    // same cluster that has a controller are added instead. For example, with A, B
                    // and C in the cluster, unchecking an unnamed B adds A and C.
                    if (vServer.MappedAggregates.Contains(aggregate.Aggregate.Name))
                    {
                        vServer.MappedAggregates.Remove(aggregate.Aggregate.Name);
                    }
                    else
                    {
                        // find a new aggregate to move the mapping onto
                        var newAggregates =
                            vServer.Cluster.Model.OfType<Aggregate>().Where(
                                (a) => (a.Controller != null) &&
                                       (a.Controller.StorageSystem.Cluster == vServer.Cluster
                                        && (a != aggregate.Aggregate))).ToList();
                        newAggregates.ForEach(a => vServer.MappedAggregates.Add(a.Name));
                    }
                }
            }
        }
    }
}
