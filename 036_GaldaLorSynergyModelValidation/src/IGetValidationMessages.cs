/*
 * Contract for fetching the message collection tied to one object's property.
 */
namespace GaldaLor.Synergy.Model.Validation
{
	public interface IGetValidationMessages
	{
		MessageCollection GetMessagesFor(object member, string propertyName);
	}
}
