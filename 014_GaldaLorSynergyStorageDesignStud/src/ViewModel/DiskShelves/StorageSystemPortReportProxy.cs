/*
 * Compares what a storage system needs with what it has for three things: Fibre Channel ports, SAS
 * ports and FC bridges. It exposes each count as a property, plus a "Red" or "Black" color per
 * pair. Refresh reads the model through the base class's Fetch helpers and assigns each count
 * through a private setter. The setter packs the value into PostSharp interception arguments and
 * hands it to the per-instance autoNotifyAspect. The field is written only when the aspect calls
 * back into the matching nested Binding_* class, whose SetValue calls a Set*Value helper; getters
 * read the field straight through Get*Value. The aspect must exist before any setter runs, which
 * is why the constructor initializes it first.
 */
#pragma warning disable 1591

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    
    using global::System;
    using global::System.Diagnostics;
    using global::System.Linq;
    using global::System.Collections.Generic;
    using global::System.Windows;
    using global::GaldaLor.Synergy.Data;
    using global::GaldaLor.Synergy.Model.Things;
    using global::GaldaLor.Synergy.CommonMath;
    using global::GaldaLor.Synergy.Core.Aspects;
    using global::GaldaLor.Synergy.Core.ModelSupport;
    using global::GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using global::PostSharp.Aspects;
    using global::PostSharp.Aspects.Advices;
    using global::PostSharp.Aspects.Configuration;
    using global::PostSharp.Aspects.Dependencies;
    using global::PostSharp.Aspects.Internals;
    using global::PostSharp.Extensibility;
    using global::PostSharp.Reflection;
    
    /// <summary>
    /// Declares that the class carries an inherited aspect attribute, identified by the numeric key
    /// the PostSharp attribute takes; the key is opaque here and is left as is.
    /// </summary>
    [global::PostSharp.Extensibility.HasInheritedAttributeAttribute(new long[] { -293050251754562614L })]
    public class StorageSystemPortReportProxy : global::GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util.WiringSummaryProxy<global::GaldaLor.Synergy.Model.Things.StorageSystem>
    {
        // Backing field for StorageSystem; Refresh fills it with system.ToString(), not with the
        // fetched Name.
        private string storageSystem;
        
        // Count of physical ports that have the FibreChannel flag and report themselves as
        // currently configured initiators.
        private int fcPortsConfigured;
        
        // FC stacks that hold at least one shelf, times two ports per controller.
        private int fcPortsRequired;
        
        // Count of physical ports that have the SAS flag; unlike the FC count, no initiator check
        // is applied.
        private int sasPortsConfigured;
        
        // SAS stacks that hold at least one shelf, times two ports per controller.
        private int sasPortsRequired;
        
        // Two per non-empty SAS stack when the system is a fabric MetroCluster, otherwise zero.
        private int fcBridgeRequired;
        
        // Number of entries in the system's Bridges collection.
        private int fcBridgeConfigured;
        
        #line hidden
        // Excluded from serialization, so an instance that did not go through the constructor
        // holds null here until InitializeAspects runs, and any setter would then throw.
        [global::System.NonSerialized]
        private global::GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute autoNotifyAspect;
        
        // Display text for the system; the setter is private, so only Refresh changes it.
        public string StorageSystem
        {
            [DebuggerNonUserCode()]
            get
            {
                // Reads the backing field directly; the aspect is only involved on writes.
                string value = this.GetStorageSystemValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // The setter never writes storageSystem itself: it builds interception arguments
                // and lets the aspect decide, so the field changes only if the aspect calls
                // Binding_StorageSystem.SetValue.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                // Arguments.Empty marks this as a plain property with no index arguments.
                LocationInterceptionArgsImpl<string> __a = new LocationInterceptionArgsImpl<string>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                // Location carries the reflected PropertyInfo, resolved once by the nested
                // LocationInfo class, so the aspect can tell which property is being set.
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_StorageSystem.LocationInfo;
                // TypedBinding is the singleton that knows how to read and write the backing
                // field; the aspect uses it in place of direct field access.
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_StorageSystem.Value;
                __a.TypedValue = value;
                // Throws NullReferenceException if InitializeAutoNotifyAspect has not run on this
                // instance.
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        // FCPortsRequiredTextColor has no setter and no field of its own, so this attribute is
        // what ties a change here to that name. Both FCPortsConfigured and FCPortsRequired carry
        // it because the color reads both; any new input to that color needs the same attribute.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("FCPortsRequiredTextColor")]
        public int FCPortsConfigured
        {
            [DebuggerNonUserCode()]
            get
            {
                // Plain field read through the helper that Binding_FCPortsConfigured also uses.
                int value = this.GetFCPortsConfiguredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // Same route as the other setters: the value travels through the aspect and
                // Binding_FCPortsConfigured before it reaches fcPortsConfigured.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_FCPortsConfigured.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsConfigured.Value;
                __a.TypedValue = value;
                // The aspect receives the new value in TypedValue; reading the property before
                // this call returns still gives the old count.
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        // Paired with FCPortsConfigured's attribute, so the FC color is announced again when
        // either side of the comparison changes.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("FCPortsRequiredTextColor")]
        public int FCPortsRequired
        {
            [DebuggerNonUserCode()]
            get
            {
                int value = this.GetFCPortsRequiredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // Assigned only from Refresh; the value is the product computed there and reaches
                // the field through Binding_FCPortsRequired.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_FCPortsRequired.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsRequired.Value;
                __a.TypedValue = value;
                // Same aspect entry point as every other setter in the class; the binding passed
                // in decides which field is written.
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        // SASPortsRequiredTextColor depends on this count and on SASPortsRequired, hence the same
        // attribute on both.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("SASPortsRequiredTextColor")]
        public int SASPortsConfigured
        {
            [DebuggerNonUserCode()]
            get
            {
                int value = this.GetSASPortsConfiguredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // Routed through the aspect; the field write happens in
                // Binding_SASPortsConfigured.SetValue.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_SASPortsConfigured.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsConfigured.Value;
                __a.TypedValue = value;
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        // Shares the SAS color name with SASPortsConfigured.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("SASPortsRequiredTextColor")]
        public int SASPortsRequired
        {
            [DebuggerNonUserCode()]
            get
            {
                int value = this.GetSASPortsRequiredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // Routed through the aspect; the field write happens in
                // Binding_SASPortsRequired.SetValue.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_SASPortsRequired.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsRequired.Value;
                __a.TypedValue = value;
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        // FCBridgeRequiredTextColor compares this with FCBridgeConfigured, so both carry this
        // attribute.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("FCBridgeRequiredTextColor")]
        public int FCBridgeRequired
        {
            [DebuggerNonUserCode()]
            get
            {
                int value = this.GetFCBridgeRequiredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // Routed through the aspect; the field write happens in
                // Binding_FCBridgeRequired.SetValue.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_FCBridgeRequired.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeRequired.Value;
                __a.TypedValue = value;
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }

        // Second input to FCBridgeRequiredTextColor.
        [global::GaldaLor.Synergy.Core.Aspects.AlsoNotifyForDerivedPropertiesAttribute("FCBridgeRequiredTextColor")]
        public int FCBridgeConfigured
        {
            [DebuggerNonUserCode()]
            get
            {
                int value = this.GetFCBridgeConfiguredValue();
                return value;
            }
            [DebuggerNonUserCode()]
            private set
            {
                // The value is routed through the aspect, which stores it via
                // Binding_FCBridgeConfigured and also notifies FCBridgeRequiredTextColor.
                global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy __instance = this;

                LocationInterceptionArgsImpl<int> __a = new LocationInterceptionArgsImpl<int>(__instance, global::PostSharp.Aspects.Arguments.Empty);
                __a.Location = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.LocationInfo_FCBridgeConfigured.LocationInfo;
                __a.TypedBinding = global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeConfigured.Value;
                __a.TypedValue = value;
                this.autoNotifyAspect.OnSetValue(__a);

            }
        }
        
        /// <summary>Initializes a new instance of the <see cref="StorageSystemPortReportProxy" /> class.</summary>
        /// <param name="system">The system.</param>
        [DebuggerStepThrough()]
        public StorageSystemPortReportProxy(StorageSystem system) : 
                base(system)
        {
            // Must come before InitializeObject: every private setter dereferences
            // autoNotifyAspect, so any property assignment made during initialization would
            // otherwise throw.
            this.InitializeAutoNotifyAspect();
            // Runs only after the aspect and its callbacks are in place.
            this.InitializeObject();
        }
        
        /// <summary>
        /// Override to refresh must update the View Model's properties that are 
        /// necessary for construction of this summary
        /// </summary>
        protected override void Refresh()
        {
            // Refresh fetches the name first, then derives every count in order. Example: 2
            // controllers give 4 ports per stack. Three non-empty FC stacks then need 12 FC ports,
            // and one non-empty SAS stack needs 4 SAS ports.
            this.StorageSystem = this.FetchSystemNameWithExtraWiring();
            int controllerCount;
            // With zero controllers, instancePortCount is 0 and both port requirements drop to 0
            // whatever the stacks are.
            controllerCount = this.Fetch(s => s.Controllers).Count;
            int instancePortCount;
            // Each stack needs two ports on every controller, hence the factor 2.
            instancePortCount = controllerCount * 2;
            global::System.Collections.Generic.Dictionary<ShelfConnectionType, IGrouping<ShelfConnectionType, Stack>> stacksByType;
            // Stacks without shelves are dropped before grouping, so an empty stack adds no
            // requirement. The dictionary then maps each connection type to the stacks of that
            // type; a type with no remaining stacks has no key at all.
            stacksByType = this.FetchStacks().Where(stack => this.FetchShelves(stack).Any()).GroupBy(this.FetchStackType).ToDictionary(group => group.Key, group => group);
            global::System.Func<ShelfConnectionType, int> GetInstancesRequiredForStackType;
            // Returns 0 for a missing key instead of letting the indexer throw
            // KeyNotFoundException. Example: a system with only FC stacks gets 0 SAS instances.
            GetInstancesRequiredForStackType =
                connType => stacksByType.ContainsKey(connType) ? stacksByType[connType].Count() : 0;
            int fcStackInstances;
            fcStackInstances = GetInstancesRequiredForStackType(global::GaldaLor.Synergy.Data.ShelfConnectionType.FC);
            int sasStackInstances;
            sasStackInstances = GetInstancesRequiredForStackType(global::GaldaLor.Synergy.Data.ShelfConnectionType.SAS);
            // Example: 3 FC stacks × 4 ports = 12.
            this.FCPortsRequired = fcStackInstances * instancePortCount;
            this.SASPortsRequired = sasStackInstances * instancePortCount;
            global::System.Collections.Generic.IEnumerable<IPort> physicalPorts;
            // Virtual ports are removed by flag, so only physical ports count as configured. The
            // query is deferred: each Count below enumerates it again, re-running FetchPorts and
            // FetchPortType.
            physicalPorts = this.FetchPorts().Where(port => !this.FetchPortType(port).HasFlag(global::GaldaLor.Synergy.CommonMath.PortType.IsVirtual));
            // A physical FC port counts only while it is configured as an initiator; an FC port
            // with the FibreChannel flag but not set as an initiator adds nothing here.
            this.FCPortsConfigured =
                physicalPorts.Count(
                    port =>
                    port.Type.HasFlag(global::GaldaLor.Synergy.CommonMath.PortType.FibreChannel) &&
                    port.IsCurrentlyConfiguredAsAnInitiator());
            // Any physical port with the SAS flag counts, whatever its role.
            this.SASPortsConfigured =
                physicalPorts.Count(port => port.Type.HasFlag(global::GaldaLor.Synergy.CommonMath.PortType.SAS));
            // Fetch(s => s) yields the system itself. Example: fabric MetroCluster with 1 SAS
            // stack needs 2 bridges; any other system needs 0, which keeps its color Black.
            this.FCBridgeRequired = this.Fetch(s => s).IsFabricMetroCluster() ? sasStackInstances * 2 : 0;
            // Every bridge the system holds is counted; no filtering by type is applied.
            this.FCBridgeConfigured = this.FetchATTOBridges().Count();
        }
        
        /// <summary>
        /// Fetch system name, but also fetch the names of each of the system's controllers
        /// </summary>
        private string FetchSystemNameWithExtraWiring()
        {
            // The return value is not used; the call is made for its effect through the base
            // Fetch.
            this.Fetch(s => s.Name);
            StorageSystem system;
            system = this.Fetch(s => s);
            INotifiableCollection<Controller> controllers;
            controllers = this.Fetch(s => s.Controllers);
            // ToList forces the deferred Select, so FetchControllerName runs once per controller.
            // A bare Select would never execute it. The resulting list is discarded.
            controllers.Select(this.FetchControllerName).ToList();
            // The returned text comes from ToString on the system, not from the Name fetched
            // above.
            return system.ToString();
        }
        
        /// <summary>
        /// Fetch the system's stacks
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<Stack> FetchStacks()
        {
            // Used by Refresh before filtering out shelf-less stacks.
            return this.Fetch(s => s.Stacks);
        }
        
        /// <summary>
        /// Fetch the stack's shelves
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<Shelf> FetchShelves(Stack stack)
        {
            // Uses the Fetch overload that takes the item to read from, here a stack, instead of
            // the system.
            return this.Fetch(stack, s => s.Shelves);
        }
        
        /// <summary>
        /// Fetch the type of a given stack.
        /// </summary>
        private ShelfConnectionType FetchStackType(Stack stack)
        {
            // The grouping key in Refresh; a stack type other than FC or SAS is grouped but never
            // read.
            return this.Fetch(stack, s => s.Type);
        }
        
        /// <summary>
        /// Fetch the ports of all of the system's controllers.
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<IPort> FetchPorts()
        {
            // Flattens the ports of every controller into one sequence; no controllers yields an
            // empty sequence.
            INotifiableCollection<Controller> controllers;
            controllers = this.Fetch(s => s.Controllers);
            // Method-group call to the per-controller overload below; evaluation stays deferred
            // until enumerated.
            return controllers.SelectMany(this.FetchPorts);
        }
        
        /// <summary>
        /// Fetch the ports of a given controller.
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<IPort> FetchPorts(Controller controller)
        {
            // Reads one controller's Ports through the item-based Fetch overload.
            return this.Fetch(controller, c => c.Ports);
        }
        
        /// <summary>
        /// Fetch the type of a given port.
        /// </summary>
        private PortType FetchPortType(IPort port)
        {
            // Used only for the IsVirtual filter in Refresh.
            return this.Fetch(port, p => p.Type);
        }
        
        /// <summary>
        /// Fetch the system's bridges
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<Bridge> FetchATTOBridges()
        {
            // Returns the full Bridges collection of the system.
            return this.Fetch(s => s.Bridges);
        }
        
        /// <summary>
        /// Determine the text color based on whether ports required has been met by ports configured
        /// </summary>
        private string DetermineTextColor(int required, int configured)
        {
            // Strictly greater: equal counts or a surplus give "Black". Examples: required 12,
            // configured 10 gives "Red"; 12 and 12 give "Black"; 0 and 0 give "Black".
            if ((required > configured))
            {
                return "Red";
            }
            return "Black";
        }
        
        // Computed on every read from the two FC port counts; it is announced when either input
        // changes.
        public string FCPortsRequiredTextColor
        {
            get
            {
                return this.DetermineTextColor(this.FCPortsRequired, this.FCPortsConfigured);
            }
        }
        
        // Computed on every read from the two SAS port counts.
        public string SASPortsRequiredTextColor
        {
            get
            {
                return this.DetermineTextColor(this.SASPortsRequired, this.SASPortsConfigured);
            }
        }
        
        // Computed on every read; with no fabric MetroCluster the requirement is 0, so this is
        // always "Black" in that case.
        public string FCBridgeRequiredTextColor
        {
            get
            {
                return this.DetermineTextColor(this.FCBridgeRequired, this.FCBridgeConfigured);
            }
        }

        #line hidden
        // Raw field write used only by Binding_StorageSystem; calling it directly skips the aspect
        // entirely.
        private void SetStorageSystemValue(string value)
        {
            this.storageSystem = value;
        }
        
        // Raw field read shared by the property getter and the binding.
        private string GetStorageSystemValue()
        {
            return this.storageSystem;
        }
        
        // Raw accessors like this one are what the bindings call; they hold no logic of their own.
        private int GetFCPortsConfiguredValue()
        {
            return this.fcPortsConfigured;
        }
        
        // Writing here directly would change the value without any property-change announcement.
        private void SetFCPortsConfiguredValue(int value)
        {
            this.fcPortsConfigured = value;
        }
        
        // Target of Binding_FCPortsRequired.SetValue.
        private void SetFCPortsRequiredValue(int value)
        {
            this.fcPortsRequired = value;
        }
        
        private int GetFCPortsRequiredValue()
        {
            return this.fcPortsRequired;
        }
        
        // Target of Binding_SASPortsConfigured.SetValue.
        private void SetSASPortsConfiguredValue(int value)
        {
            this.sasPortsConfigured = value;
        }
        
        private int GetSASPortsConfiguredValue()
        {
            return this.sasPortsConfigured;
        }
        
        // Target of Binding_SASPortsRequired.SetValue.
        private void SetSASPortsRequiredValue(int value)
        {
            this.sasPortsRequired = value;
        }
        
        private int GetSASPortsRequiredValue()
        {
            return this.sasPortsRequired;
        }
        
        // Target of Binding_FCBridgeRequired.SetValue.
        private void SetFCBridgeRequiredValue(int value)
        {
            this.fcBridgeRequired = value;
        }
        
        private int GetFCBridgeRequiredValue()
        {
            return this.fcBridgeRequired;
        }
        
        private int GetFCBridgeConfiguredValue()
        {
            return this.fcBridgeConfigured;
        }
        
        // Target of Binding_FCBridgeConfigured.SetValue.
        private void SetFCBridgeConfiguredValue(int value)
        {
            this.fcBridgeConfigured = value;
        }
        
        // Called once per controller by FetchSystemNameWithExtraWiring; its result is not kept.
        private string FetchControllerName(Controller controller)
        {
            return this.Fetch(controller, c => c.Name);
        }
        
        private void InitializeAutoNotifyAspect()
        {
            // Each instance gets its own aspect object, created from the shared static prototype
            // in AspectInstances with this instance as the advice target.
            this.autoNotifyAspect = (global::GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute)AspectInstances.AutoNotifyAspect.CreateInstance(new AdviceArgs(this));
            // Points the aspect's change callbacks at this instance's own OnPropertyChanged and
            // OnExtendedPropertyChanged.
            this.autoNotifyAspect.BaseOnPropertyChanged = new global::System.Action<string>(this.OnPropertyChanged);
            this.autoNotifyAspect.BaseOnExtendedPropertyChanged = new global::System.Action<string, object, string>(this.OnExtendedPropertyChanged);
            // Called last, so both callbacks are already assigned when the aspect's runtime setup
            // runs.
            this.autoNotifyAspect.RuntimeInitializeInstance();
        }
        
        // Lets code that did not go through the constructor, such as a deserialized copy with a
        // null aspect, set up the same aspect state.
        protected void InitializeAspects()
        {
            this.InitializeAutoNotifyAspect();
        }
        
        [DebuggerNonUserCode()]
        internal sealed class AspectInstances
        {
            /// <summary>
            /// A single static prototype shared by all instances; it is never used directly for
            /// property sets.
            /// </summary>
            internal static readonly global::GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute AutoNotifyAspect = new global::GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute();
        }
        
        // Singleton binding (private constructor, static Value) that converts the aspect's generic
        // get/set into calls on the private field helpers.
        [DebuggerNonUserCode()]
        private sealed class Binding_StorageSystem : LocationBinding<string>
        {
            
            
            #line hidden
Binding_StorageSystem()
            {
            }
            
            /// <summary>
            /// The one instance every StorageSystem setter passes as TypedBinding.
            /// </summary>
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_StorageSystem Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_StorageSystem();

            /// <summary>
            /// Returns the default identifier rather than one tied to this declaration.
            /// </summary>
            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, string value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetStorageSystemValue(value);
            }
            
            [DebuggerNonUserCode()]
            public override string GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The cast throws InvalidCastException if the aspect hands in an object of another
                // type.
                string value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetStorageSystemValue();
                return value;
            }
        }

        // Holds the reflected StorageSystem property for the setter's Location argument.
        internal sealed class LocationInfo_StorageSystem
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_StorageSystem()
            {
                // The static constructor runs once, on first use. GetProperty matches by name, so
                // renaming the property without this string makes it return null.
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("StorageSystem"));
            }
        }

        // Same pattern as Binding_StorageSystem, for the int field fcPortsConfigured.
        [DebuggerNonUserCode()]
        private sealed class Binding_FCPortsConfigured : LocationBinding<int>
        {
            
            
            #line hidden
Binding_FCPortsConfigured()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsConfigured Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsConfigured();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through the same helper the public getter uses, so the aspect and callers
                // see one value.
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetFCPortsConfiguredValue();
                return value;
            }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetFCPortsConfiguredValue(value);
            }
        }

        // Resolves FCPortsConfigured by name once; the string must track the property name.
        internal sealed class LocationInfo_FCPortsConfigured
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_FCPortsConfigured()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("FCPortsConfigured"));
            }
        }

        // Binding used by the FCPortsRequired setter.
        [DebuggerNonUserCode()]
        private sealed class Binding_FCPortsRequired : LocationBinding<int>
        {
            
            
            #line hidden
Binding_FCPortsRequired()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsRequired Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCPortsRequired();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetFCPortsRequiredValue(value);
            }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetFCPortsRequiredValue();
                return value;
            }
        }

        // Reflected location for FCPortsRequired.
        internal sealed class LocationInfo_FCPortsRequired
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_FCPortsRequired()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("FCPortsRequired"));
            }
        }

        // Binding used by the SASPortsConfigured setter.
        [DebuggerNonUserCode()]
        private sealed class Binding_SASPortsConfigured : LocationBinding<int>
        {
            
            
            #line hidden
Binding_SASPortsConfigured()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsConfigured Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsConfigured();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetSASPortsConfiguredValue(value);
            }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetSASPortsConfiguredValue();
                return value;
            }
        }

        // Reflected location for SASPortsConfigured.
        internal sealed class LocationInfo_SASPortsConfigured
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_SASPortsConfigured()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("SASPortsConfigured"));
            }
        }

        // Binding used by the SASPortsRequired setter.
        [DebuggerNonUserCode()]
        private sealed class Binding_SASPortsRequired : LocationBinding<int>
        {
            
            
            #line hidden
Binding_SASPortsRequired()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsRequired Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_SASPortsRequired();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetSASPortsRequiredValue(value);
            }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetSASPortsRequiredValue();
                return value;
            }
        }

        // Reflected location for SASPortsRequired.
        internal sealed class LocationInfo_SASPortsRequired
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_SASPortsRequired()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("SASPortsRequired"));
            }
        }

        // Binding used by the FCBridgeRequired setter.
        [DebuggerNonUserCode()]
        private sealed class Binding_FCBridgeRequired : LocationBinding<int>
        {
            
            
            #line hidden
Binding_FCBridgeRequired()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeRequired Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeRequired();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetFCBridgeRequiredValue(value);
            }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetFCBridgeRequiredValue();
                return value;
            }
        }

        // Reflected location for FCBridgeRequired.
        internal sealed class LocationInfo_FCBridgeRequired
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_FCBridgeRequired()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("FCBridgeRequired"));
            }
        }

        // Binding used by the FCBridgeConfigured setter; GetValue and SetValue appear in the other
        // order, with the same behavior.
        [DebuggerNonUserCode()]
        private sealed class Binding_FCBridgeConfigured : LocationBinding<int>
        {
            
            
            #line hidden
Binding_FCBridgeConfigured()
            {
            }
            
            public static readonly global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeConfigured Value = new global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy.Binding_FCBridgeConfigured();

            public override global::PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier { get { return default(global::PostSharp.Reflection.DeclarationIdentifier); } }
            
            [DebuggerNonUserCode()]
            public override int GetValue(ref object instance, global::PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                int value = ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).GetFCBridgeConfiguredValue();
                return value;
            }
            
            [DebuggerNonUserCode()]
            public override void SetValue(ref object instance, global::PostSharp.Aspects.Arguments index, int value, object aspectArgs)
            {
                ((global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy)(instance)).SetFCBridgeConfiguredValue(value);
            }
        }

        // Reflected location for FCBridgeConfigured, resolved by name once on first access.
        internal sealed class LocationInfo_FCBridgeConfigured
        {
            internal static global::PostSharp.Reflection.LocationInfo LocationInfo;
            
            static LocationInfo_FCBridgeConfigured()
            {
                LocationInfo = new global::PostSharp.Reflection.LocationInfo(typeof(global::GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves.StorageSystemPortReportProxy).GetProperty("FCBridgeConfigured"));
            }
        }
    }
}

#line hidden
#pragma warning restore 1591
