/*
 * Validates an aggregate's Name with the shared ONTAP identifier check, which reports each problem
 * through the callback as an error starting with "aggregate name".
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
    using System;
    using System.Linq.Expressions;

    using Things;

    using Core.ViewModelSupport;
    using CommonMath;



    public class AggregateNameIsWellFormed : ValidatesSpecificProperty <Aggregate,String> {
        public override string PropertyName { get { return "Name";  } }

        protected override void ValidateProperty(string name) {
            ONTAPIdentifierIsOK.ValidateONTAPIdentifier (name, (s) => Add.Error ("aggregate name " + s));
        }
    }
}
