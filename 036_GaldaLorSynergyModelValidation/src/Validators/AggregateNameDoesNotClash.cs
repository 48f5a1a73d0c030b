/*
 * Supplies the aggregates whose names this aggregate must not share, and the base class does the
 * comparison. On a clustered-mode system with a known cluster, that set spans every controller of
 * every storage system in the cluster. Otherwise it is only the owning controller's aggregates,
 * and an aggregate without a controller has no candidates.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using System.Linq.Expressions;

  using Things;

  using Core.Aspects;
  using Core.ModelSupport;

    public class AggregateNameDoesNotClash : ValidatesSpecificPropertyForClashing <Aggregate,String > {
        public override string PropertyName { get { return "Name"; } }
        protected override IEnumerable<Aggregate> FindPotentiallyClashingParts() {
            Controller controller = CurrentPart.Controller;
            if (controller != null) {
                StorageSystem system = controller.StorageSystem;
                if (system.IsCMode && system.Cluster != null) {
                    return system.Cluster.StorageSystems.SelectMany (s => s.Controllers).SelectMany (c =>  c.Aggregates);
                }
                return controller.Aggregates;
            }
            return Enumerable.Empty<Aggregate> ();
        }
    }
}
