/*
 * Marks an aggregate's Controller connection as mandatory, and the generic base class does all of
 * the checking.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
    using Core.Aspects;

    
    using Things;

    public class AggregateIsConnected : ValidatesMandatoryConnection<Aggregate,Controller> {
        public override string PropertyName { get { return "Controller";  } }
    }
}
