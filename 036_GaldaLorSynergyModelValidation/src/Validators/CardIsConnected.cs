using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Controller is only mandatory in VM controllers, but
    /// we cannot easily find vm controllers at the card level.
    /// </summary>
    public class CardIsConnected : ValidatesMandatoryConnection<Card, IHaveCards>
    {
        /// <summary>
        /// The Controller connection is required for every card, since VM controllers cannot be
        /// told apart here.
        /// </summary>
        public override string PropertyName
        {
            get { return "Controller"; }
        }
    }
}
