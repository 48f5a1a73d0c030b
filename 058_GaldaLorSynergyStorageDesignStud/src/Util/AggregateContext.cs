/*
 * Exposes an Aggregate's name, its controller and controller name, and the cluster of the
 * controller's storage system as properties. Refresh reads each one through the base class's
 * Fetch, so every read is registered on the current wire and read again after that wire trips.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    [AutoNotifyPropertyChanged(NotifyBeforeApplied = true)]
    public class AggregateContext : WiringSummaryProxy<Aggregate>, IComparable<AggregateContext>
    {

        private Controller controller;
        public string ControllerName { get; private set; }
        public Aggregate Aggregate { get; private set; }

        public string AggregateName { get; private set; }
        public Cluster Cluster { get; private set; }

        public AggregateContext(Aggregate aggr) : base(aggr)
        {
            this.Aggregate = aggr;

            // This must run after the base constructor, because Fetch needs the wire that
            // InitializeObject creates before it calls Refresh.
            this.InitializeObject();
        }

        protected override void Refresh()
        {
            this.AggregateName = this.Fetch(a => a.Name);
            this.controller = this.Fetch(a => a.Controller);
            // This guards the chained getters below, which go through a.Controller.
            if (controller != null)
            {
                this.ControllerName = this.Fetch(a => a.Controller.Name);
            }

            if (controller != null && controller.StorageSystem != null)
            {
                this.Cluster = this.Fetch(a => a.Controller.StorageSystem.Cluster);
            }
          
        }

        /// <summary>
        /// A null argument sorts first; ordering otherwise follows
        /// Aggregate.Identifier.
        /// </summary>
        int IComparable<AggregateContext>.CompareTo(AggregateContext obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Because this is an explicit implementation, the ordering is reached only through
            // IComparable<AggregateContext>, which is how generic sorts call it.
            return this.Aggregate.Identifier.CompareTo(obj.Aggregate.Identifier);
        }
    }
}
