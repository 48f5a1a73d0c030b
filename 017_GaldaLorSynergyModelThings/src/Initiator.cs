/*
 * Models an initiator whose address is either set by hand or mirrored from an optional address
 * provider. Assigning AddressProvider detaches a weak Address listener from the old provider,
 * attaches one to the new provider and copies its address. It then raises change notices for
 * DefaultAddress and AddressProvider. ReceiveWeakEvent copies the address again whenever the
 * provider reports a change. IGroups is a lazy index that DeclareIndexes must set up before it is
 * read. It holds the groups whose member list contains the current Address, and Delete uses it to
 * strip that address from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class Initiator : BelongsToScenario, IHaveAddress, IWantToRegisterIndexes
    {
        private IHaveAddress addressProvider;
        private string address;

        [NonSerialized]
        private Lazy<INotifiableCollection<IGroup>> igroups;

        public Host Host { get; set; }

        public Initiator()
        {
            this.Protocol = "iscsi";
            // No provider exists yet, so this takes the generated default built from Identifier.
            this.Address = this.DefaultAddress;
        }

        public INotifiableCollection<IGroup> IGroups
        {
            get { return this.igroups.Value; }
        }

        [Obsolete("DO NOT USE. Instead, add this.Address in the IGroup's Members collection.")]
        public IGroup IGroup { get; set; }

        public override void Delete()
        {
            // Iterates a snapshot so the loop survives the index collection changing as members
            // are removed.
            foreach (var igroup in this.IGroups.ToList())
            {
                igroup.Members.Remove(this.Address);
            }
            this.Host = null;
            base.Delete();
        }

        public string Name { get; set; }

        [Obsolete("DO NOT USE. Either the Initiator has an AddressProvider, or it gets its Address manually.")]
        public int PortCount { get; set; }

        public OptionDictionary PortOptions { get; set; }

        // x implementation detail of IHaveAddress
        public string DefaultAddress
        {
            // Without a provider the default is derived locally; with one, the provider's default
            // wins.
            get { return this.addressProvider == null ? "iqn.2012-02.com.galdalor.synergy:default-" + Identifier : this.addressProvider.DefaultAddress; }
        }

        public string Address
        {
            get { return this.address; }
            set
            {
                this.address = value;
                // Writes through to the provider so both stay in step.
                if (this.addressProvider != null) this.addressProvider.Address = value;
            }
        }

        [Obsolete("Use Protocol")]
        public InitiatorType InitiatorType { get; set; }

        [GetValuesFromStringConstantsOn(typeof (IGroup.Protocols))]
        public string Protocol { get; set; }

        public IHaveAddress AddressProvider
        {
            get { return this.addressProvider; }
            set
            {
                // Reassigning the same provider exits early, so no listener churn and no
                // notifications.
                if (ReferenceEquals(value, this.addressProvider)) return;

                // Captured before the swap because DefaultAddress depends on which provider is
                // set.
                var originalDefaultAddress = this.DefaultAddress;
                var originalValue = this.addressProvider;
                this.UnhookFromOldAddressProvider();
                this.addressProvider = value;
                this.HookUpNewAddressProviderAndCopyAddress();
                this.AdvertiseChangeOfDefaultAddress(originalDefaultAddress);
                OnExtendedPropertyChanged("AddressProvider", originalValue);
            }
        }

        private void UnhookFromOldAddressProvider()
        {
            // The provider must implement INotifyPropertyChanged, or this cast throws.
            if (this.addressProvider != null) PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged) this.addressProvider, this, "Address");
        }

        private void HookUpNewAddressProviderAndCopyAddress()
        {
            if (this.addressProvider == null) return;

            PropertyChangedEventManager.AddListener((INotifyPropertyChanged) this.addressProvider, this, "Address");
            this.CopyAddressFromProviderAndIssueNotifications();
        }

        private void AdvertiseChangeOfDefaultAddress(string oldDefaultAddress)
        {
            // part of IHaveAddress contract -- follow the protocol!
            ((IHaveOnExtendedPropertyChangedMethod) this).OnExtendedPropertyChanged("DefaultAddress", oldDefaultAddress);
        }

        private void CopyAddressFromProviderAndIssueNotifications()
        {
            // involve notifications for others!
            this.Address = this.addressProvider.Address;
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof (PropertyChangedEventManager))
            {
                if (ReferenceEquals(sender, this.addressProvider))
                {
                    var pc = e as ExtendedPropertyChangedEventArgs;
                    // Only extended change args that carry an original value trigger a copy; plain
                    // PropertyChanged args are ignored.
                    if (pc != null && pc.IsOriginalValuePresent)
                    {
                        // provider's address property has changed
                        this.CopyAddressFromProviderAndIssueNotifications();
                    }
                }
            }

            // Every event is still passed to the base class, including the ones handled here.
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            this.igroups = registry.DeclareIndex<IGroup>(this, this.IGroupIncludesOurAddress);
        }

        private bool IGroupIncludesOurAddress(IGroup igroup)
        {
            // A null member list counts as empty. Matching is exact and case-sensitive: for
            // example, the list "a b" with Address "b" matches, but "B" does not.
            var list = igroup.SpaceDelimitedMemberList ?? string.Empty;
            return list.Split(' ').Contains(this.Address);
        }

        /// <summary>
        /// Method executed before the deserialization of the object.
        ///             You can assign values to non serialized fields here.
        /// 
        /// </summary>
        /// <param name="streamingContext">Not used. Remove it if not required.</param>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            // Runs before any fields are restored.
            InitializeAspects();
        }
    }
}
