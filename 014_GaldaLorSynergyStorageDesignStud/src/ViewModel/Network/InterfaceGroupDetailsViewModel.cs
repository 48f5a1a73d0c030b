/*
 * Supplies view models for two network detail panels: one wraps an interface group for editing,
 * the other presents a host adapter card and classifies it by the kinds of ports it holds. Each
 * sets a title and the object being edited, and builds its own view. The adapter model listens
 * weakly to the card's port collection. On any change it raises notifications for every
 * port-derived property, so the bound headers and port lists refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using PostSharp;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class InterfaceGroupDetailsViewModel : NetworkViewModelBase
    {
        public InterfaceGroupDetailsViewModel(InterfaceGroup interfaceGroup)
        {
            ObjectTitle = "Interface Group Details";
            EditingObject = InterfaceGroup = interfaceGroup;
        }

        public override UserControl CreateView()
        {
            return(new InterfaceGroupDetailsView());
        }
        

        public InterfaceGroup InterfaceGroup { get; set; }
    }


    

    public class HostAdapterDetailsViewModel : NetworkViewModelBase, IWeakEventListener
    {
        private ScenarioModel scenarioModel;

        public HostAdapterDetailsViewModel(Card card, ScenarioModel scenarioModel)
        {
            ObjectTitle = "Initiator Details";
            EditingObject = Card = card;
            this.scenarioModel = scenarioModel;
            // The cast requires Card.Ports to implement INotifyCollectionChanged. The weak
            // subscription keeps the card's collection from holding this view model alive.
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)Card.Ports, this);
        }

        public Card Card { get; private set; }
        
        public IEnumerable<PhysicalBlockPort> PhysicalBlockPorts
        {
            get { return (Card.Ports.OfType<PhysicalBlockPort>()); }
        }

        public IEnumerable<PhysicalNetworkPort> PhysicalNetworkPorts
        {
            get { return (Card.Ports.OfType<PhysicalNetworkPort>()); }
        }

        public IProvideUndo UndoProvider
        {
            get { return scenarioModel.UndoProvider; }
        }

        public string HeaderName
        {
            get { return GetHeaderName(); }
        }

        private string GetHeaderName()
        {
            // Only block ports means HBA, only network ports means NIC, and both means CNA. A card
            // with no ports matches none and gets an empty header. For example, two block ports
            // and one network port make IsCNA true, giving "CNA Name".
            if (IsHBA)
            {
                return "HBA Name";
            }
            if (IsNIC)
            {
                return "NIC Name";
            }
            if (IsCNA)
            {
                return "CNA Name";
            }
            return string.Empty;
        }

        public string FirstHeader
        {
            get { return GetFirstHeader(); }
        }

        private string GetFirstHeader()
        {
            // HBA and CNA both carry block ports, so they show "FC WWPN". A NIC or a portless card
            // falls back to "Address".
            if (IsCNAOrHBA)
            {
                return "FC WWPN";
            }
            return "Address";
        }

        public bool IsCNAOrNIC
        {
            get { return IsCNA || IsNIC; }
        }

        public bool IsCNAOrHBA
        {
            get { return IsCNA || IsHBA; }
        }

        private bool IsHBA
        {
            // Each check enumerates the port collection again, so the result always reflects its
            // current contents.
            get { return PhysicalBlockPorts.Count() > 0 && PhysicalNetworkPorts.Count() == 0; }
        }

        private bool IsNIC
        {
            get { return PhysicalBlockPorts.Count() == 0 && PhysicalNetworkPorts.Count() > 0; }
        }

        private bool IsCNA
        {
            get { return PhysicalBlockPorts.Count() > 0 && PhysicalNetworkPorts.Count() > 0; }
        }

        public override UserControl CreateView()
        {
            return(new HostAdapterDetailsView());
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Post.Cast reaches the OnPropertyChanged method that PostSharp introduces into this
            // class at build time.
            IHaveOnPropertyChangedMethod notifier = Post.Cast<HostAdapterDetailsViewModel, IHaveOnPropertyChangedMethod>(this);
            notifier.OnPropertyChanged("PhysicalBlockPorts");
            notifier.OnPropertyChanged("PhysicalNetworkPorts");
            notifier.OnPropertyChanged("HeaderName");
            notifier.OnPropertyChanged("FirstHeader");
            notifier.OnPropertyChanged("IsCNAOrNIC");
            notifier.OnPropertyChanged("IsCNAOrHBA");
            // Returning true tells the weak event manager that the event was handled.
            return true;
        }

    }
}
