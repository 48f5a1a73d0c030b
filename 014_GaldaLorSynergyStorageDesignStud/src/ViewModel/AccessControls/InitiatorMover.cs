/*
 * Decides whether a dragged selection of hosts and initiators may be dropped and, if so, adds the
 * dragged initiators' addresses to a group. AttemptMove accepts either a single host alone or one
 * or more initiators that all share a host; anything else invokes the cancel callback. An accepted
 * drop is split by protocol, iscsi first and then fcp, and each non-empty set is mapped
 * separately. A drop on a Controller builds a new IGroup per protocol, a drop on an IGroup adds to
 * that group, and other targets are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class InitiatorMover
    {
        private readonly ScenarioModel model;
        public InitiatorMover(ScenarioModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// item must be an enumerable of dragged objects. For example, two initiators from host A
        /// pass, while one initiator from A plus one from B, two hosts, or a host plus an initiator
        /// all call cancel instead of mapping.
        /// </summary>
        public virtual void AttemptMove(object item, object position, Action cancel)
        {
            var hosts = (item as IEnumerable<object>).OfType<Host>();
            var initiators = (item as IEnumerable<object>).OfType<Initiator>();
            // The Count() > 0 test is evaluated first, so InitiatorsBelongToSameHost always
            // receives at least one initiator and its FirstOrDefault is never null there.
            if ((hosts.Count() == 0 && initiators.Count() > 0 && this.InitiatorsBelongToSameHost(initiators)) || (hosts.Count() == 1 && initiators.Count() == 0))
            {
                this.ProcessDroppedHostOnControllerOrIGroup(item, position);
            }
            else
            {
                cancel();
            }
        }

        private void ProcessDroppedHostOnControllerOrIGroup(object draggedItem, object droppedItem)
        {
            //Protocol needs to be taken into consideration. 
            //Dragged hosts are broken into initiators based on the protocol type before they are mapped to an IGroup
            this.MapInitiatorsForAProtocolToRespectiveIGroup(draggedItem, droppedItem);
        }

        private void MapInitiatorsForAProtocolToRespectiveIGroup(object draggedItem, object droppedItem)
        {
            var hosts = (draggedItem as IEnumerable<object>).OfType<Host>();
            var initiators = (draggedItem as IEnumerable<object>).OfType<Initiator>();

            List<Initiator> iscsiInitiators = new List<Initiator>();
            // A dragged host's own initiators and separately dragged initiators are pooled per
            // protocol. Protocol strings are matched exactly, so initiators with any other value
            // are not mapped.
            var iscsiHostInitiators = hosts.SelectMany(
                host => host.Initiators.Where(
                    initiator => initiator.Protocol == "iscsi"));
            iscsiInitiators.AddRange(iscsiHostInitiators);
            iscsiInitiators.AddRange(initiators.Where(
                initiator => initiator.Protocol == "iscsi"));

            if (iscsiInitiators.Count() > 0)
            {
                // Each protocol gets its own call, so a host with both iscsi and fcp initiators
                // dropped on a Controller yields two new groups, named for example srv1_iscsi and
                // srv1_fcp.
                this.CreateIGroupsIfRequiredAndMapInitiators(
                                                iscsiInitiators,
                                                droppedItem);
            }

            List<Initiator> fibreChannelInitiators = new List<Initiator>();
            var fibreChannelHostInitiators = hosts.SelectMany(
                host => host.Initiators.Where(
                    initiator => initiator.Protocol == "fcp"));
            fibreChannelInitiators.AddRange(fibreChannelHostInitiators);
            fibreChannelInitiators.AddRange(initiators.Where(
                initiator => initiator.Protocol == "fcp"));

            if (fibreChannelInitiators.Count() > 0)
            {
                this.CreateIGroupsIfRequiredAndMapInitiators(
                                                fibreChannelInitiators,
                                                droppedItem);

            }
        }

        /// <summary>
        /// Callers pass a non-empty list of a single protocol. The first initiator supplies the
        /// protocol and, for a new group, the host name and OS type.
        /// </summary>
        private void CreateIGroupsIfRequiredAndMapInitiators(IEnumerable<Initiator> initiators, object droppedItem)
        {
            Initiator initiator = initiators.FirstOrDefault();
            IGroup igroup = null;
            if (droppedItem is IGroup || droppedItem is Controller)
            {
                if (droppedItem is Controller)
                {
                    //User has dropped the host on the controller level. Need to create a new IGroup
                    igroup = this.CreateIGroup(droppedItem as Controller, initiator);
                }
                else
                {
                    igroup = droppedItem as IGroup;
                    // A non-empty group keeps its protocol yet still receives the initiators
                    // below.
                    if (igroup.Protocol != initiator.Protocol && igroup.Members.Count == 0)
                    {
                        //If the IGroup has zero members, then let us set the same protocol as the initiator
                        igroup.Protocol = initiator.Protocol;
                    }
                }
                this.MapInitiatorsToIGroup(igroup, initiators);
            }
        }

        /// <summary>
        /// Members stores addresses rather than initiators, and addresses already present are
        /// skipped, so dropping the same host twice adds nothing the second time. Each Add raises
        /// Members' CollectionChanged, which a converted proxy collection mirrors.
        /// </summary>
        private void MapInitiatorsToIGroup(IGroup igroup, IEnumerable<Initiator> initiators)
        {
            initiators.Where(
                    i => !igroup.Members.Contains(i.Address))
                  .ToList().ForEach(initiator =>
                  {
                      igroup.Members.Add(initiator.Address);
                  });
        }

        private bool InitiatorsBelongToSameHost(IEnumerable<Initiator> initiators)
        {
            var sameHost = true;
            // Hosts are compared with Equals against the first initiator's host, and the loop
            // stops at the first mismatch.
            Host host = initiators.FirstOrDefault().Host;
            foreach (var initiator in initiators)
            {
                if (!initiator.Host.Equals(host))
                {
                    sameHost = false;
                    break;
                }
            }
            return sameHost;
        }

        /// <summary>
        /// For example, host Name srv1 with protocol fcp gives the group Name srv1_fcp. OSType
        /// stores the enum member's name as text, such as windows.
        /// </summary>
        private IGroup CreateIGroup(Controller controller, Initiator initiator)
        {
            var iGroup = new IGroup();
            iGroup.Name = string.Format("{0}_{1}", initiator.Host.Name, initiator.Protocol);
            iGroup.Controller = controller;
            iGroup.Protocol = initiator.Protocol;
            iGroup.OSType = (GetIGroupOSTypeForASelectedHost(initiator.Host)).ToString();

            iGroup.Model = model;
            return iGroup;
        }

        private static IGroupOSTypes GetIGroupOSTypeForASelectedHost(Host host)
        {
            // host.OS must match an OperatingSystemType member name, because Enum.Parse throws
            // ArgumentException for unknown text. For example, Windows_2008 maps to windows and
            // AIX maps to linux.
            var operatingSystem = (Host.OperatingSystemType)Enum.Parse(typeof(Host.OperatingSystemType), host.OS);
            switch (operatingSystem)
            {
                case Host.OperatingSystemType.AIX:
                case Host.OperatingSystemType.Redhat_Linux:
                case Host.OperatingSystemType.VMWare:
                    return IGroupOSTypes.linux;
                case Host.OperatingSystemType.Solaris_10:
                    return IGroupOSTypes.solaris;
                // Model.Things' OperatingSystemType has no HPUX or NonDisruptiveUpgrade member.
                // case Host.OperatingSystemType.HPUX:
                //     return IGroupOSTypes.hpux;
                case Host.OperatingSystemType.Windows_2008:
                    return IGroupOSTypes.windows;
                // case Host.OperatingSystemType.NonDisruptiveUpgrade:
                case Host.OperatingSystemType.unspecified:
                    return IGroupOSTypes.netware;
            }
            // Any parsed member without a case above falls through to linux.
            return IGroupOSTypes.linux;
        }
    }
}
