/*
 * Builds the onboard-port configuration proxies shown for the primary and partner controllers of a
 * storage system, and rebuilds them when its platform or ports change. The constructor builds both
 * lists right away. Weak listeners on the system's BoundPlatformIfKnown property and on each
 * controller's Ports collection start a delay timer that later calls SetPortProxyReports again.
 * That method makes fresh proxies, pairs each one with the proxy of the same port identifier on
 * the other controller, and raises change notifications so the view rebinds.
 * IsApplyingChangeToPartner is pushed into every current proxy and into each proxy made later.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public partial class ControllerOnboardPortViewModel : IWeakEventListener
    {
        public StorageSystem StorageSystem { get; private set; }
        /// <summary>
        /// Starts as true only on a two-controller system, so by default a change to one
        /// controller's port is copied to its partner.
        /// </summary>
        private bool isApplyingChangeToPartner;
        public IEnumerable<OnboardPortIsConfiguredForSANProxy> OnboardPortsOnPrimaryController { get; private set; }
        public IEnumerable<OnboardPortIsConfiguredForSANProxy> OnboardPortsOnPartnerController { get; private set; }
        private ActionTimer delayTimer;

        public ControllerOnboardPortViewModel(StorageSystem system)
        {
            StorageSystem = system;
            // Set before the first SetPortProxyReports call, because CreateOnboardPortProxy reads
            // it for each proxy it makes.
            isApplyingChangeToPartner = system.HasTwoControllers;
            PropertyChangedEventManager.AddListener(StorageSystem, this, "BoundPlatformIfKnown");
            // The listeners are added only to controllers present now, so a controller added later
            // does not trigger rebuilds.
            StorageSystem.Controllers.ToList().ForEach(c => CollectionChangedEventManager.AddListener(c.Ports, this));
            SetPortProxyReports();
            // The timer is made after the first build, so SetPortProxyReports never reads
            // delayTimer.
            delayTimer = new ActionTimer(5, SetPortProxyReports);
        }

        private IEnumerable<OnboardPortIsConfiguredForSANProxy> CreateOnboardPortProxyReports(Controller c)
        {
            if (c != null)
            {
                var onboardPortProxyReports = new ConvertedObservableCollection<IPort, OnboardPortIsConfiguredForSANProxy>(GetOnboardPorts(c), CreateOnboardPortProxy);
                // The proxies are built in the order of PortIdentifier and kept in a list: the
                // converted collection makes new proxies on every enumeration, and the view must
                // show the ones that SetPortProxyReports pairs with the partner's and that
                // IsApplyingChangeToPartner updates.
                return onboardPortProxyReports.OrderBy(p => p.Port.PortIdentifier).ToList();
            }
            return null;
        }

        private OnboardPortIsConfiguredForSANProxy CreateOnboardPortProxy(IPort port)
        {
            // Each port is cast to Controller and PhysicalPortBase, which GetOnboardPorts' filter
            // guarantees for the port.
            return new OnboardPortIsConfiguredForSANProxy(((Controller)port.Controller).OnboardPortConfiguration, (PhysicalPortBase)port, IsApplyingChangeToPartner);    
        }
        
        private INotifiableCollection<IPort> GetOnboardPorts(Controller controller)
        {
            // Derives a filtered view of the controller's ports that keeps only ports passing
            // IsOnboardPort.
            return controller.Ports.DeriveIndex(IsOnboardPort, this);
        }

        private static bool IsOnboardPort(IPort port)
        {
            // A port counts as onboard when it is physical and its card sits in slot 0. A port
            // flagged CNAPort must also pass IsCNAPort. For example, a slot-0 port is kept and a
            // slot-1 port is dropped.
            return (port is PhysicalPortBase) && ((PhysicalPortBase)port).Card.Slot == 0 && 
                (!port.Type.HasFlag(PortType.CNAPort) || ((PhysicalPortBase)port).IsCNAPort());
        }

        public Controller PrimaryController
        {
            get
            {
                if (StorageSystem.Model == null)
                    return null;
                // ElementAtOrDefault gives null rather than throwing when the system has no
                // controllers yet.
                return StorageSystem.Controllers.ElementAtOrDefault(0);
            }
        }
        public Controller PartnerController
        {
            get
            {
                if (StorageSystem.Model == null)
                    return null;
                return StorageSystem.Controllers.ElementAtOrDefault(1);
            }
        }
        public bool IsApplyingChangeToPartner
        {
            get => isApplyingChangeToPartner;
            set
            {
                isApplyingChangeToPartner = value;
                // The getter may return null before a controller exists or on a system with one
                // controller, so a null list is skipped.
                OnboardPortsOnPrimaryController?.ToList().ForEach(proxy => proxy.CopyChangeOnPartnerPort = value);
                OnboardPortsOnPartnerController?.ToList().ForEach(proxy => proxy.CopyChangeOnPartnerPort = value);
            }
        }

        private void OnSystemPlatformChanged()
        {
            // Only the port lists wait for the timer; the controller properties are re-raised at
            // once.
            delayTimer.Start();
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PrimaryController");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PartnerController");
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager) && sender == StorageSystem)
            {
                if(e is PropertyChangedEventArgs && (e as PropertyChangedEventArgs).PropertyName == "BoundPlatformIfKnown"
                        && !e.EventCanBeIgnored() )
                {
                    OnSystemPlatformChanged();
                }
                // System property changes return here, so they never reach the collection check
                // below.
                return true;
            }
            // Only Add actions trigger a rebuild; removals and resets leave the lists as they are.
            // The sender is not checked, so any watched controller's Ports collection counts.
            if (managerType == typeof(CollectionChangedEventManager) && e is NotifyCollectionChangedEventArgs && ((NotifyCollectionChangedEventArgs)e).Action == NotifyCollectionChangedAction.Add)
            {
                OnSystemPlatformChanged();
            }
            return true;
        }

        private void SetPortProxyReports()
        {
            OnboardPortsOnPrimaryController = CreateOnboardPortProxyReports(PrimaryController);
            OnboardPortsOnPartnerController = CreateOnboardPortProxyReports(PartnerController);
            // Pairing needs both lists. With one controller, MatchedPortOnPartnerController stays
            // unset.
            if (OnboardPortsOnPartnerController != null)
            {
                // Both directions are paired. For example, a primary proxy for port 0a gets the
                // partner's 0a proxy, and that proxy gets the primary's 0a proxy.
                OnboardPortsOnPrimaryController.ToList().ForEach(p => p.MatchedPortOnPartnerController = FindMatchedProxy(p.Port.PortIdentifier, OnboardPortsOnPartnerController));
                OnboardPortsOnPartnerController.ToList().ForEach(p => p.MatchedPortOnPartnerController = FindMatchedProxy(p.Port.PortIdentifier, OnboardPortsOnPrimaryController));
            }
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("OnboardPortsOnPrimaryController");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("OnboardPortsOnPartnerController");
        }

        private OnboardPortIsConfiguredForSANProxy FindMatchedProxy(string portIdentifier, IEnumerable<OnboardPortIsConfiguredForSANProxy> onboardPortsProxys)
        {
            // Returns the first proxy with an equal identifier, or null when the other controller
            // has no such port.
            return onboardPortsProxys.Where(p => p.Port.PortIdentifier == portIdentifier).FirstOrDefault();
        }
    }
}
