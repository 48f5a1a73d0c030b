/*
 * Checks that an infinite volume's data constituents are spread over more than one aggregate and
 * more than one node. ValidateProperty runs on the Constituents collection, gathers the distinct
 * aggregates of data constituents and branches on how many there are. None gives a debug message,
 * and one gives a warning that names the aggregate. With several aggregates their distinct
 * controllers are counted: fewer than two gives a warning naming the node, otherwise an
 * information message.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeDistributedAcrossNodesAndAggregates : ValidatesSpecificProperty<InfiniteVolume, INotifiableCollection<Volume>>
    {
        public override string PropertyName
        {
            get
            {
                return "Constituents";
            }
        }

        protected override void ValidateProperty(INotifiableCollection<Volume> constituents)
        {            
            // Each aggregate is read through the GetValueAndAddTargets overload that takes the
            // constituent as an explicit source. Distinct then folds together constituents that
            // share an aggregate.
            var aggregates = constituents.Where(
                    c => c.ConstituentRole.Equals(
                        CommonMath.ConstituentRoleType.Data)).Select(c =>
                        GetValueAndAddTargets(c, v => v.Aggregate)).Distinct();

            // The query is deferred, so Count() and Single() in the cases below each run it again.
            switch (aggregates.Count())
            {
                case 0:
                    ValidateWithNoDataConstituents();
                    break;
                case 1: // all constituents are in one aggregate -- that's poorly distributed
                    ValidateWithSingleDataConstituentAggregate(aggregates.Single());
                    break;
                default:
                    ValidateWithMultipleDataConstituentAggregates(aggregates);
                    break;
            };
        }

        private void ValidateWithNoDataConstituents()
        {
            Add.Debug("can't check balance on infinite volume with no data constituents");
        }

        private void ValidateWithSingleDataConstituentAggregate(Aggregate aggr)
        {
            // The aggregate appears in the warning through its string form.
            Add.Warning(String.Format("infinite volume's data constituents only distributed across single aggregate {0}",aggr));
        }

        private void ValidateWithMultipleDataConstituentAggregates(IEnumerable<Aggregate> aggregates)
        {
            var controllers = aggregates.Select(a => GetValueAndAddTargets(a, b=>b.Controller)).Distinct();
            // Several aggregates can still belong to a single controller, which counts as poor
            // node distribution. SingleOrDefault yields null only if no controller comes out.
            if( controllers.Count() < 2)
            {
                ValidateWithSingleDataConstituentNode(controllers.SingleOrDefault());
                return;
            }
            
            DeclareSuccessForGoodDistribution(aggregates, controllers);
        }

        private void ValidateWithSingleDataConstituentNode(Controller node)
        {
            Add.Warning(String.Format("infinite volume's data constituents only distributed across single node {0}",node));
        }

        private void DeclareSuccessForGoodDistribution(IEnumerable<Aggregate> aggregates, IEnumerable<Controller> nodes)
        {
            Add.Information("infinite volume is well distributed");
        }
    }
}
