/*
 * An abstract network-style port in a scenario model. It tracks its relations to other objects
 * through four lazy indexes that the registry fills: derivation bindings in both directions,
 * attached LIFs and initiators. It also owns a single configuration object and builds a default
 * address from its identifier according to its type flags. DeclareIndexes has to run before
 * DerivedPorts, LIFs, Initiators or Delete are used. SetBasePorts is only allowed on ports that
 * are also IDerivedNetworkPort.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// The class is also its own reference-equality comparer, which it passes to the dictionary and
    /// hash set it builds over base ports.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    public abstract class PortBase : BelongsToScenario, IWantToRegisterIndexes, IPort, IHaveAddress, IEqualityComparer<object>
    {
        /// <summary>
        /// These index fields are not serialized, so each one stays null until DeclareIndexes
        /// assigns it.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<PortDerivation>> bindingsToDerivedPorts;

        [NonSerialized]
        private Lazy<INotifiableCollection<PortDerivation>> bindingsToBasePorts;

        [NonSerialized]
        private Lazy<INotifiableCollection<LIF>> logicalInterfaces;

        [NonSerialized]
        private Lazy<INotifiableCollection<Initiator>> initiators;

        private PortType portType;

        private PortRole portRole;

        private IPSpace ipspace;

        private LIF7 configuration;

        private string address;

        /// <summary>
        /// portType still holds its default value here, so the initial address comes from whichever
        /// DefaultAddress branch that value selects. The Type setter recomputes the address later
        /// if it still equals the default.
        /// </summary>
        public PortBase()
        {
            Address = this.DefaultAddress;
        }

        /// <summary>
        /// Reconciles the current base ports with the wanted set. It deletes bindings to ports that
        /// are no longer wanted and creates bindings for new ones. It then raises Controller as
        /// well, because Controller is derived from the base ports.
        /// </summary>
        public void SetBasePorts(IEnumerable<IDerivableNetworkPort> basePorts)
        {
            if (!(this is IDerivedNetworkPort))
            {
                throw new InvalidOperationException("cannot set base ports of non-derived port type");
            }
            DeleteUnwantedBindingsToBasePorts(basePorts);
            CreateBindingsToWantedBasePorts(basePorts);
            OnPropertyChanged("BasePorts");
            OnPropertyChanged("Controller");
        }

        private void DeleteUnwantedBindingsToBasePorts(IEnumerable<IDerivableNetworkPort> wantedBasePorts)
        {
            // A null index means DeclareIndexes has not run, so there are no bindings to delete.
            // Creation below still works because BasePorts is then empty.
            if (bindingsToBasePorts == null)
            {
                return;
            }
            // The bindings are keyed by base port under reference equality. ToDictionary needs at
            // most one binding per base port.
            var currentBindingsByBasePort = bindingsToBasePorts.Value.ToDictionary<PortDerivation, object>(b => b.BasePort, this);
            var unwantedBasePorts = this.BasePorts.Except(wantedBasePorts);
            var unwantedBindings = unwantedBasePorts.Select(p => currentBindingsByBasePort[p]);
            // The query is copied to a list first, so each Delete runs after the lazy query has
            // finished reading the binding collection.
            unwantedBindings.ToList().ForEach(b => b.Delete());
        }

        private void CreateBindingsToWantedBasePorts(IEnumerable<IDerivableNetworkPort> wantedBasePorts)
        {
            // Adding each new port to the set means a port listed twice in wantedBasePorts gets
            // only one derivation. For example, [A, A] creates one binding to A.
            var currentBasePorts = new HashSet<IDerivableNetworkPort>(BasePorts, this);
            foreach (var wantedBasePort in wantedBasePorts)
            {
                if (!currentBasePorts.Contains(wantedBasePort))
                {
                    // Only the construction matters here; the local is not used afterwards.
                    var ignored = new PortDerivation(wantedBasePort, (IDerivedNetworkPort)this);
                    currentBasePorts.Add(wantedBasePort);
                }
            }
        }

        /// <summary>
        /// This returns a new projection of the bindings on each call, and it needs DeclareIndexes
        /// to have run.
        /// </summary>
        public IEnumerable<IDerivedNetworkPort> DerivedPorts => new ConvertedObservableCollection<PortDerivation, IDerivedNetworkPort>(bindingsToDerivedPorts.Value, binding => binding.DerivedPort);

        public IEnumerable<IDerivableNetworkPort> BasePorts => bindingsToBasePorts == null ? Enumerable.Empty<IDerivableNetworkPort>() : new ConvertedObservableCollection<PortDerivation, IDerivableNetworkPort>(bindingsToBasePorts.Value, binding => binding.BasePort);

        public INotifiableCollection<LIF> LIFs => logicalInterfaces.Value;

        public INotifiableCollection<Initiator> Initiators => initiators.Value;

        /// <summary>
        /// Each index gathers the objects whose predicate returns true for this port. The
        /// predicates compare by reference, so only this exact instance matches.
        /// </summary>
        public void DeclareIndexes(IHandleIndexRegistrations registry)
        {
            bindingsToDerivedPorts = registry.DeclareIndex<PortDerivation>(this, DerivationPointsToMeAsABasePort);
            bindingsToBasePorts = registry.DeclareIndex<PortDerivation>(this, DerivationPointsToMeAsADerivedPort);
            logicalInterfaces = registry.DeclareIndex<LIF>(this, LifIsAttachedToMe);
            initiators = registry.DeclareIndex<Initiator>(this, InitiatorGetsItsAddressFromMe);
        }

        private bool DerivationPointsToMeAsABasePort(PortDerivation derivation)
        {
            return ReferenceEquals(derivation.BasePort, this);
        }

        private bool DerivationPointsToMeAsADerivedPort(PortDerivation derivation)
        {
            return ReferenceEquals(derivation.DerivedPort, this);
        }

        private bool LifIsAttachedToMe(LIF lif)
        {
            return ReferenceEquals(this, lif.Port);
        }

        private bool InitiatorGetsItsAddressFromMe(Initiator initiator)
        {
            return ReferenceEquals(this, initiator.AddressProvider);
        }

        /// <summary>
        /// Dependents go first: LIFs, derivation bindings in both directions, the owned
        /// configuration, and cables at either end. The port itself is removed through base.Delete
        /// only when it belongs to a Model.
        /// </summary>
        public override void Delete()
        {
            LIFs.DeleteAll();
            bindingsToDerivedPorts.Value.Cast<BelongsToScenario>().DeleteAll();
            bindingsToBasePorts.Value.Cast<BelongsToScenario>().DeleteAll();
            if (Configuration != null)
            {
                Configuration.Delete();
            }
            if (Model != null)
            {
                Model.OfType<Cable>().Where(c => c.Head == this).DeleteAll();
                Model.OfType<Cable>().Where(c => c.Tail == this).DeleteAll();
                base.Delete();
            }
        }

        /// <summary>
        /// A port counts as physical unless its type carries the IsVirtual flag.
        /// </summary>
        public virtual bool IsPhysical => !Type.HasFlag(PortType.IsVirtual);

        public LIF7 Configuration
        {
            get
            {
                return configuration;
            }

            set
            {
                if (configuration != value)
                {
                    var originalValue = configuration;
                    // A configuration that has already moved to another port is released, not
                    // deleted.
                    if (configuration != null && (configuration.Port == null || configuration.Port == this))
                    {
                        configuration.Delete();
                    }
                    configuration = value;
                    // The new configuration is pointed back at this port only when it is not
                    // already, so a configuration that is already linked is not set again.
                    if (value != null && configuration.Port != this)
                    {
                        configuration.Port = (INetworkPort)this;
                    }
                    // The old value is passed along so listeners can see what was replaced.
                    OnExtendedPropertyChanged("Configuration", originalValue);
                }
            }
        }

        public string Address
        {
            get
            {
                return address;
            }

            set
            {
                address = value;
            }
        }

        /// <summary>
        /// The first matching flag wins, in the order Network, FibreChannel, SAS. A type with both
        /// Network and FibreChannel therefore gets an Ethernet-style address. A type with none of
        /// these flags falls back to DefaultName.
        /// </summary>
        public virtual string DefaultAddress
        {
            get
            {
                if (portType.HasFlag(PortType.Network))
                {
                    return ConstructDefaultEthernetAddressFromIdentifier();
                }
                if (portType.HasFlag(PortType.FibreChannel))
                {
                    return ConstructDefaultWWNNAddressFromIdentifier();
                }
                if (portType.HasFlag(PortType.SerialAttachedSCSI))
                {
                    return ConstructDefaultSASWWNAddressFromIdentifier();
                }
                return DefaultName;
            }
        }

        private string ConstructDefaultEthernetAddressFromIdentifier()
        {
            // Identifier bytes 0A 1B 2C 3D 4E 5F give "0A:1B:2C:3D:4E:5F".
            return GetOctetsFromIdentifier(6);
        }

        private string ConstructDefaultWWNNAddressFromIdentifier()
        {
            // Five octets give "AB:CD:EF:12:34". Dropping the first hex digit leaves
            // "B:CD:EF:12:34", which yields "50:00:00:0B:CD:EF:12:34".
            var truncatedBytes = GetOctetsFromIdentifier(5).Substring(1, 13);
            return $"50:00:00:0{truncatedBytes}";
        }

        private string ConstructDefaultSASWWNAddressFromIdentifier()
        {
            var rawOctets = GetRawOctetsFromIdentifier().Take(5).ToArray();
            // The first four octets are joined and cut to seven digits, then the fifth octet is
            // appended. For AB CD EF 12 34 this gives "ABCDEF1:34", so the result is
            // "5:000000:ABCDEF1:34".
            var truncatedBytes = $"{string.Join(string.Empty, rawOctets.Take(4)).Substring(0, 7)}:{rawOctets[4]}";
            return $"5:000000:{truncatedBytes}";
        }

        private string GetOctetsFromIdentifier(int count)
        {
            var rawOctets = GetRawOctetsFromIdentifier();
            return string.Join(":", rawOctets.Take(count));
        }

        private IEnumerable<string> GetRawOctetsFromIdentifier()
        {
            return Identifier.ToByteArray().Select(ConvertByteToHexString);
        }

        private static string ConvertByteToHexString(byte value)
        {
            // The value is formatted as two uppercase hex digits, so 10 becomes "0A".
            return $"{value:X2}";
        }

        public IPSpace IPSpace
        {
            get
            {
                return ipspace;
            }

            set
            {
                ipspace = value;
            }
        }

        /// <summary>
        /// Subclasses must override both accessors, because the base versions throw.
        /// </summary>
        public virtual string Name
        {
            get
            {
                throw new NotImplementedException("lack of subclass override");
            }

            set
            {
                throw new InvalidOperationException("lack of subclass override");
            }
        }

        [AlsoNotifyForDerivedProperties("DefaultAddress")]
        public virtual PortType Type
        {
            get
            {
                return portType;
            }

            set
            {
                // The address is reset only if it still equals the default for the old type, so an
                // address the user set survives a type change. For example, a Network port still
                // at its MAC-style default that becomes FibreChannel gets the WWNN-style default
                // instead.
                var shouldResetAddress = Address == DefaultAddress;
                portType = value;
                if (shouldResetAddress)
                {
                    Address = DefaultAddress;
                }
            }
        }

        public virtual PortRole Role
        {
            get
            {
                return portRole;
            }

            set
            {
                portRole = value;
            }
        }

        /// <summary>
        /// Lets other objects raise the DerivedPorts change, since that property is a fresh
        /// projection and has no setter to raise it.
        /// </summary>
        public void NotifyPropertyChangeForDerivedPortsProperty()
        {
            OnPropertyChanged("DerivedPorts");
        }

        public virtual IHaveCards Controller
        {
            get
            {
                if (this is IDerivedNetworkPort)
                {
                    // All base ports must share one controller. No base ports gives null, and base
                    // ports on different controllers make SingleOrDefault throw. Non-derived ports
                    // throw unless a subclass overrides this property.
                    return ((IDerivedNetworkPort)this).BasePorts.Select(p => p.Controller).Distinct().SingleOrDefault();
                }
                throw new InvalidOperationException();
            }
        }

        bool IEqualityComparer<object>.Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        int IEqualityComparer<object>.GetHashCode(object obj)
        {
            return obj.GetHashCode();
        }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
        }
    }
}
