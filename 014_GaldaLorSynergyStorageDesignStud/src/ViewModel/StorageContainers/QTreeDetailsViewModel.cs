/*
 * Presents one Qtree for editing in a details view and derives its choice lists from the qtree's
 * volume. The constructor stores the qtree both as Qtree and as the base EditingObject. The mode
 * comes from the volume: IsCMode needs a volume whose IsCMode returns true, and Is7Mode is its
 * negation, so a qtree with no volume counts as 7-Mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public partial class QTreeDetailsViewModel : StorageContainersViewModelBase
    {
        public QTreeDetailsViewModel(Qtree qtree)
            : base()
        {
            ObjectTitle = "Qtree Details";

            // A chained assignment, so EditingObject and Qtree refer to the same instance.
            EditingObject = Qtree = qtree;
        }

        public Qtree Qtree { get; private set; }

        public override UserControl CreateView()
        {
            return new QTreeDetailsView();
        }

        public IEnumerable<string> SecurityStyles
        {
            // Enum.GetNames lists the enum's names ordered by their underlying values.
            get { return Enum.GetNames(typeof(GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport.SecurityStyles)); }
        }

        public bool IsCMode
        {
            get { return Qtree.Volume != null && Qtree.Volume.IsCMode(); }
        }

        public bool Is7Mode
        {
            // Also true when Qtree.Volume is null.
            get { return !IsCMode; }
        }

        public IEnumerable<Volume> Volumes
        {
            get
            {
                // Returns null when Qtree.Volume is null, as IsCMode tolerates. It uses the virtual
                // server's volumes when one is set and falls back to the controller's volumes
                // otherwise.
                if (Qtree.Volume == null)
                    return null;
                if (Qtree.Volume.VServer != null)
                    return Qtree.Volume.VServer.Volumes;
                else
                    return Qtree.Volume.Aggregate.Controller.Volumes;
            }
        }

        public IEnumerable<VServer> VServers
        {
            get
            {
                // Checking IsCMode first guarantees Volume is non-null; Aggregate, Controller,
                // StorageSystem and Cluster must also be set, and 7-Mode yields null.
                if (IsCMode)
                    return Qtree.Volume.Aggregate.Controller.StorageSystem.Cluster.VServers;
                else
                    return null;
            }
        }
    }
}
