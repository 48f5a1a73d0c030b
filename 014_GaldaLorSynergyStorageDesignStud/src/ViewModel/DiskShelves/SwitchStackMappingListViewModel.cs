/*
 * Builds the rows of port-to-stack mappings for one switch, on top of the shared stack-mapping
 * list base class. The constructor stores the switch and registers weak listeners for changes to
 * the switch's ports, to its Name and to the storage system's switch list. It then builds the rows
 * at once. The two overrides supply the switch-specific parts: which ports to list and in what
 * order, and how to find the stack module that a port is wired to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.Specialized;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class SwitchStackMappingListViewModel : StackMappingListViewModeBase
    {
        readonly Switch swtch;

        /// <summary>
        /// The switch is dereferenced here before the body runs, so a null switch fails at
        /// construction. The listeners are registered before the rows are built, so changes made
        /// after the first build are still reported to this object.
        /// </summary>
        public SwitchStackMappingListViewModel(ShelfMappingViewModel parent, Switch swtch)
            : base(parent, swtch.StorageSystem, swtch)
        {
            this.swtch = swtch;

            CollectionChangedEventManager.AddListener(this.swtch.Ports, this);
            PropertyChangedEventManager.AddListener(this.swtch, this, "Name");
            CollectionChangedEventManager.AddListener(System.Switches, this);
            
            InitializePortStackMappingDetails();
        }

        public override string PortMappingTitle
        {
            get
            {
                if (swtch == null)
                    return "no switch configured";
                return swtch.Name;
            }
        }

        /// <summary>
        /// Only ports that are PhysicalPortBase are listed, ordered by SwitchPortComparator. The
        /// row collection is replaced as a whole on each call, and ToList runs the lazy Select
        /// exactly once.
        /// </summary>
        protected override void InitializePortStackMappingDetails()
        {
            var portStuff = new List<PhysicalPortBase>(swtch.Ports.OfType<PhysicalPortBase>());
            portStuff.Sort(new SwitchPortComparator());

            var theMappingDetails =
                portStuff.Select(
                    potentialPort => MakePortStackMappingDetails(potentialPort));

            PortStackMappingDetails = new Collection<PortStackMappingDetails> (theMappingDetails.ToList() );
        }

        /// <summary>
        /// Returns the key of the first channel mapping whose value equals the port. First throws
        /// InvalidOperationException when no mapping points at the port, so the port must already
        /// be mapped in this stack.
        /// </summary>
        protected override string FindStackModuleMappedToPort(Stack stack, PhysicalBlockPort port)
        {
            return
                stack.AllChannelMappings.Where(
                        k =>
                        k.Value != null && k.Value == port).First()
                    .Key;
        }
    }
}
