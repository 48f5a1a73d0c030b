/*
 * Code Contracts class tied to IGetValidationMessages by ContractClassFor; its single method
 * states no conditions and returns null.
 */
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Model.Validation
{
	[ContractClassFor(typeof(IGetValidationMessages))]
	abstract class IGetValidationMessagesContract : IGetValidationMessages
	{
		MessageCollection IGetValidationMessages.GetMessagesFor(object member, string propertyName)
		{
			return null;
		}
	}
}
