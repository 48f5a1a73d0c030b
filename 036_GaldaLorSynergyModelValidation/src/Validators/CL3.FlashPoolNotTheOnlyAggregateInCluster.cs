/*
 * Checks that a Flash Pool aggregate is not the only aggregate in its cluster. Only aggregates
 * whose IsHybrid value is true, on a clustered-mode storage system that belongs to a cluster, are
 * checked. The others get a debug note and are skipped. For the checked case, the controller, the
 * cluster's storage systems and each controller's aggregate list are registered as targets. All
 * aggregates reachable through the cluster's storage systems and controllers are then counted, and
 * an error is raised when that count is exactly one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "65FB31F2-3234-446E-8E95-7D24728E0F51",
        Intent =
            "Flash Pools cannot be the only aggregate in a clustered Data ONTAP failover pair.  " +
            "This is because the system may not be booted without a non-Flash Pool root aggregate.")]
    public class FlashPoolNotTheOnlyAggregateInCluster : ValidatesSpecificProperty<Aggregate, bool>
    {
        public override string PropertyName
        {
            get { return "IsHybrid"; }
        }

        protected override void ValidateProperty(bool value)
        {
            // The order of this condition matters. IsCMode returns false when Controller or
            // StorageSystem is null, which stops the check before GetCluster dereferences them.
            if (!value || !IsCMode(CurrentPart) || GetCluster(CurrentPart) == null)
            {
                Add.Debug("Skip this validation for non Flash Pool or 7mode");
                return;
            }

            // This runs only after the guard above, because AddTargets follows
            // Controller.StorageSystem.Cluster without null checks.
            AddTargets(CurrentPart);

            // The count covers every controller of every storage system in the cluster. One hybrid
            // aggregate plus any other aggregate gives 2, which passes.
            if (GetAggregateInCluster(GetCluster(CurrentPart)).Count() == 1)
            {
                Add.Error("Flash Pool is the only aggregate in cluster");
            }
        }

        public override string ToString()
        {
            return "Flash Pool is not the only aggregate in the cluster";
        }

        /// <summary>
        /// Walks the same path that GetAggregateInCluster counts over. The returned values are
        /// discarded, so these calls are made only to register targets.
        /// </summary>
        private void AddTargets(Aggregate aggr)
        {
            GetValueAndAddTargets(aggr, a => a.Controller);
            var cluster = aggr.Controller.StorageSystem.Cluster;
            GetValueAndAddTargets(cluster, c => c.StorageSystems);
            foreach (var ctrl in cluster.StorageSystems.SelectMany(s => s.Controllers))
            {
                GetValueAndAddTargets(ctrl, c => c.Aggregates);
            }
        }

        /// <summary>
        /// Null-safe. A missing controller or storage system counts as not clustered mode.
        /// </summary>
        private bool IsCMode(Aggregate aggr)
        {
            return aggr.Controller != null &&
                   aggr.Controller.StorageSystem != null &&
                   aggr.Controller.StorageSystem.IsCMode;
        }

        /// <summary>
        /// Not null-safe. Callers must run IsCMode first.
        /// </summary>
        private Cluster GetCluster(Aggregate aggr)
        {
            return aggr.Controller.StorageSystem.Cluster;
        }

        /// <summary>
        /// Flattens storage systems to controllers to aggregates, giving one sequence for the whole
        /// cluster.
        /// </summary>
        private IEnumerable<Aggregate> GetAggregateInCluster(Cluster cluster)
        {
            return cluster.StorageSystems
                          .SelectMany(s => s.Controllers)
                          .SelectMany(c => c.Aggregates);
        }
    }
}
