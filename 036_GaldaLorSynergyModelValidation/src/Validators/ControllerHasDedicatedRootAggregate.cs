/*
 * Requires exactly one of a controller's aggregates to be marked as dedicated root when its
 * storage system has IsCMode set. Otherwise the rule only logs a debug message.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ControllerHasDedicatedRootAggregate : ValidatesSpecificProperty<Controller, INotifiableCollection<Aggregate>>
    {
        public override string PropertyName
        {
            get { return "Aggregates"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Aggregate> value)
        {
            string defaultDedicatedRootAggregateName = "aggr0";

            // not applicable for non-cDot systems
            if (CurrentPart.StorageSystem.IsCMode)
            {
                // With none marked, the outcome depends on names: an aggregate called aggr0 gives
                // a warning, otherwise the result is an error. An empty aggregate collection also
                // lands here and gives an error.
                if (value.Where(a => a.IsDedicatedRoot).Count() == 0)
                {
                    if (value.Any(a => a.Name == defaultDedicatedRootAggregateName ))
                    {
                        Add.Warning(defaultDedicatedRootAggregateName + " is created but not set to dedicated root aggregate");
                    }
                    else
                    {
                        Add.Error("dedicated root aggregate is not configured");
                    }
                    return;
                }
                // For example, three aggregates with two marked as dedicated root reach this
                // branch. Exactly one marked passes with no message.
                if (value.Where(a => a.IsDedicatedRoot).Count() > 1)
                {
                    Add.Error("more than one dedicated root aggregate is configured as root");
                    return;
                }
                
            }
            else
            {
                Add.Debug("Non-cDOT systems do not require DedicatedRootAggregate");
            }
        }
    }
}
