/*
 * Checks that an infinite volume's data-constituent capacity is spread evenly across nodes.
 * ValidateProperty is tied to ProvisionedSize_Bytes but collects the data constituents itself.
 * With none it adds a debug message, and when all of them sit on one controller it warns and
 * stops. Otherwise the provisioned sizes are summed per controller. Differing totals give an error
 * that lists each node's total in TiB, and equal totals give an information message with the
 * shared per-node figure.
 */
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeDataConstituentsAreWellBalanced : ValidatesSpecificProperty<InfiniteVolume, Int64>
    {
        public override string PropertyName
	    {
            get { return "ProvisionedSize_Bytes"; }
	    }

        protected override void ValidateProperty(Int64 size)
        {
            // This is a deferred query, so each Count() below runs the constituent filter again.
            var dataConstituents = GetValueAndAddTargets(a => a.Constituents).Where(
                c => c.ConstituentRole.Equals(
                    ConstituentRoleType.Data));

            if (dataConstituents.Count() == 0)
            {
                Add.Debug("can't validate since no data constituents on infinite volume");
                return;
            }

            // Balance is judged between nodes, so constituents that share a single controller
            // cannot be compared and only a warning is added.
            if (dataConstituents.Select(c => c.Aggregate.Controller).Distinct().Count() == 1)
            {
                Add.Warning("infinite volume is only with one node");
                return;
            }

            switch (dataConstituents.Count())
            {
                case 0:
                    ValidateWithNoDataConstituents();
                    break;
                case 1:
                    ValidateWithSingleDataConstituent();
                    break;
                default:
                    ValidateWithMultipleDataConstituents(dataConstituents);
                    break;
            }
        }

        private void ValidateWithNoDataConstituents()
        {
            Add.Debug("can't check balance on infinite volume with no data constituents");
        }

        private void ValidateWithSingleDataConstituent()
        {
            // impossible to be well balanced with one constituent
            Add.Error("infinite volume not well balanced, only one data constituent");
        }

        /// <summary>
        /// Balance is measured per controller, not per constituent. Node A with 2 TiB + 2 TiB is
        /// balanced against node B with one 4 TiB constituent.
        /// </summary>
        private void ValidateWithMultipleDataConstituents(IEnumerable<Volume> dataConstituents)
        {
            var constituentSizes = GetConstituentSizes(dataConstituents);
            var uniqueSizes = constituentSizes.Select(s => s.Item2).Distinct();
            // For example, totals of 4 TiB on one node and 3 TiB on another leave two distinct
            // values, which adds an error.
            if( uniqueSizes.Count() > 1)
            {
                UnbalancedValidationMessage(constituentSizes);
                return;
            }

            // Exactly one distinct total remains here, so Single returns it as the per-node size.
            DeclareSuccessForGoodBalance(uniqueSizes.Single());
        }

        private IEnumerable<Tuple<Controller, Int64>> GetConstituentSizes(IEnumerable<Volume> constituents)
        {
            // Data constituents are grouped by their aggregate's controller, and each group
            // becomes a (controller, summed bytes) pair.
            return constituents.Where(c => c.ConstituentRole == ConstituentRoleType.Data).GroupBy(v=>v.Aggregate.Controller).Select(group => Tuple.Create(group.Key, group.Sum(d => d.ProvisionedSize_Bytes )));
        }

        private void UnbalancedValidationMessage(IEnumerable<Tuple<Controller, Int64>> sizes)
        {
            var msg = String.Format("infinite volume has unbalanced data constituents {0}", string.Join(", ", sizes.Select(s => GetNodeConsumeDescription(s))));
            Add.Error(msg);
        }

        private string GetNodeConsumeDescription(Tuple<Controller, Int64> size )
        {
            // The controller is written through its string form. The byte total goes through KiB
            // and is cast to TiB, then shown with two decimals.
            return String.Format("{0}: {1:F2}", size.Item1, ((TiB)KiB.ByteValueToKiB(size.Item2)).Value );
        }

        private void DeclareSuccessForGoodBalance(Int64 size)
        {
            var msg = String.Format("infinite volume is well balanced ({0:F2}TiB per node)", ((TiB)KiB.ByteValueToKiB(size)).Value);
            Add.Information(msg);
        }
    }
}
