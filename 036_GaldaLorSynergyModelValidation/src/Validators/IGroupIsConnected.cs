/*
 * Applies ValidatesMandatoryConnection to an IGroup's Controller property, reported under the name
 * "iGroup is connected".
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class IGroupIsConnected : ValidatesMandatoryConnection<IGroup, Controller>
    {
        public override string PropertyName
        {
            get { return "Controller"; }
        }
        
        public override string ToString()
        {
            return "iGroup is connected";
        }
    }
}
