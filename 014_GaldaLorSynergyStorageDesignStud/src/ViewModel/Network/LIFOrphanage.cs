/*
 * Gathers logical interfaces that are orphaned and are not cluster management LIFs into a live
 * index for display. Description tells whether any exist. Each change to the index raises
 * PropertyChanged for Description and Visible, through a weak event listener.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class LIFOrphanage : IWeakEventListener, INotifyPropertyChanged
    {
        [AlsoNotifyForDerivedProperties("Visible")]
        public INotifiableCollection<LIF> Orphans { get; private set; }

        public ScenarioModel Model { get; private set; }

        public LIFOrphanage(ScenarioModel model)
        {
            this.Model = model;
            Orphans = model.DeriveIndex<LIF>(l => !l.IsClusterManagementLif() && l.IsOrphaned(), this);

            CollectionChangedEventManager.AddListener(Orphans,this);
        }

        public string Description
        {
            get
            {
                return Orphans.Any() ? "Unassociated LIFs" : "Unassociated LIFs : none";
            }
        }

        /// <summary>
        /// This is always Visible, whatever the orphan count.
        /// </summary>
        public Visibility Visible
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Both names are raised for every event, even when the orphan count stays on the same side
        /// of zero.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, System.EventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
            }
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
