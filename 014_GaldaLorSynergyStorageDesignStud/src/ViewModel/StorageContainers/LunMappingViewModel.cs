/*
 * Builds the list of possible mappings of one LUN to initiator groups on the LUN's controller. It
 * makes one proxy for each existing group, plus one proxy for each host initiator that no group
 * lists, each with a new single-member group. The constructor builds this list once and keeps it.
 * A flag either shows all proxies or hides the automatic ones. Turning the flag off also clears
 * Exists on every automatic proxy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public class LunMappingViewModel : IHaveOnPropertyChangedMethod
    {
        /// <summary>
        /// Filled once by the constructor and never reassigned. The same proxy objects are edited
        /// and returned by every read.
        /// </summary>
        private readonly IEnumerable<LunMappingProxy> mappingProxies;
        private bool autoCreate;

        public Lun Lun { get; private set; }

        public IEnumerable<LunMappingProxy> MappingProxies
        {
            get
            {
                // The result depends on this flag, so any view of the proxies must be refreshed
                // when the flag changes.
                if (IGroupCreationEnabled)
                    return mappingProxies;

                return mappingProxies.Where(p => !p.IsAutomatic);
            }
        }

        [AlsoNotifyForDerivedProperties("MappingProxies")]
        public bool IGroupCreationEnabled
        {
            get { return autoCreate; }
            set
            {
                autoCreate = value;
                // Hiding automatic proxies also removes their mappings. A proxy that is later
                // shown again stays at Exists false.
                if (!value)
                {
                    mappingProxies.Where(p => p.IsAutomatic).ToList().ForEach(p => p.Exists = false);
                }
            }
        }

        public LunMappingViewModel(Lun lun)
        {
            Lun = lun;
            // This must run before mappingProxies is assigned, which works only because the setter
            // reads that list only when the value is false.
            IGroupCreationEnabled = true;
            // ToList runs the lazy queries once. Without it, each read would build new proxies and
            // new groups, and Exists changes would be lost.
            mappingProxies = CreateMappingProxies().ToList();
        }

        private IEnumerable<LunMappingProxy> CreateMappingProxies()
        {
            IEnumerable<LunMappingProxy> mappingProxies = CreateMappingsForAllIGroups(Lun);
            // Proxies for existing groups come first, then the per-initiator proxies.
            mappingProxies = mappingProxies.Concat(CreateMappingsForNonExistentIGroups(Lun));

            return mappingProxies;
        }

        private static IEnumerable<LunMappingProxy> CreateMappingsForAllIGroups(Lun lun)
        {
            return lun.Volume.Aggregate.Controller.IGroups
                .Select(igroup => new LunMappingProxy(lun, igroup, GetHostNamesForIGroup(igroup)));
        }

        private static string GetHostNamesForIGroup(IGroup igroup)
        {
            // Each member address is matched to initiators in the model by address. The host names
            // are de-duplicated and sorted, so hosts "b", "a", "a" give "a, b". A group with no
            // matched members gives an empty string.
            var hostNames = igroup.Members
                .SelectMany(address => igroup.Model.OfType<Initiator>().Where(i => i.Address == address))
                .Select(initiator => initiator.Host.Name)
                .Distinct()
                .OrderBy(name => name);

            return string.Join(", ", hostNames);
        }

        private static IEnumerable<LunMappingProxy> CreateMappingsForNonExistentIGroups(Lun lun)
        {
            IModel model = lun.Model;
            // Addresses already in any group on the controller are skipped below. The set is not
            // updated while looping, so two initiators with the same unlisted address each get
            // their own group.
            var groupedInitiatorAddresses = ExtendsIEnumerableOfT.ToHashSet(lun.Volume.Aggregate.Controller.IGroups.SelectMany(igroup => igroup.Members)
                );
            foreach (Host host in model.OfType<Host>())
            {
                var uniqueInitiators = host.Initiators.Where(initiator => !groupedInitiatorAddresses.Contains(initiator.Address));

                foreach (Initiator initiator in uniqueInitiators)
                {
                    // The new group takes the LUN's OS type and holds only this initiator's
                    // address.
                    IGroup igroup = new IGroup
                    {
                        Model = null,
                        SpaceDelimitedMemberList = initiator.Address,
                        OSType = lun.OSType,
                        Name = MakeIGroupName(initiator),
                        Protocol = initiator.Protocol,
                    };

                    yield return new LunMappingProxy(lun, igroup, host.Name);
                }
            }
        }

        private static string MakeIGroupName(Initiator initiator)
        {
            string hostPart = string.IsNullOrEmpty(initiator.Host.Name)
                                     ? string.Empty
                                     : string.Format("{0}_", initiator.Host.Name);

            string wwpnPart = string.IsNullOrEmpty(initiator.Address)
                                     ? string.Empty
                                     : initiator.Address.Replace("-", "_");

            // For example, host "srv1" with address "20-00-ab" gives "srv1_20_00_ab". An empty
            // host name gives only the address part.
            return string.Format("{0}{1}", hostPart, wwpnPart);
        }

        #region AutoNotifyPropertyChanges

        [field: NonSerialized]
        #pragma warning disable 0067
        public event PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        protected virtual void OnPropertyChanged(string propertyName) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue) { }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) { }
        /// <summary>
        /// Forwards the interface call to the overridable protected method.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName) { OnPropertyChanged(propertyName); }
        
        #endregion
    }
}
