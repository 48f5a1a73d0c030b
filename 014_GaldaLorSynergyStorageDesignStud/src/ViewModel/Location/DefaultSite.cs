/*
 * Stands in the site navigation for every model object that is at no site. Members is a live index
 * of items for which IsAtSite(null) is true. Any change to that index raises PropertyChanged for
 * Description, so views bound to this object refresh.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location {

    public class DefaultSite : IWeakEventListener , INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public INotifiableCollection<IBelongToSite> Members { get; private set; }
        public ScenarioModel Model { get; private set; }

        public DefaultSite(ScenarioModel model)
        {
            this.Model = model;
            Members = model.DeriveIndex<IBelongToSite>(m => m.IsAtSite(null), this);
            CollectionChangedEventManager.AddListener(Members, this);
        }

        public string Description { get { return "Default Site"; } }

        /// <summary>
        /// Whatever event arrives, only a Description change is announced. Returning true tells the
        /// weak event manager that the event was handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
            return true;
        }
    }
}
