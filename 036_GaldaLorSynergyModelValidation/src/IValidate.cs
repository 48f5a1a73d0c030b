namespace GaldaLor.Synergy.Model.Validation
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;

	/// <summary>
	/// Lets a validator decide for itself whether a change to a part's property should revalidate
	/// all its targets.
	/// </summary>
	public interface INeedManualControlOverRevalidation: IValidate
	{
		/// <summary>
		/// just tell me if it affects me
		/// </summary>
		bool ReValidateAllMyTargetsBecauseOfAChangeTo(object part, string propertyName);

	}

	public interface IValidateSpecificProperty: IValidate
	{
		string PropertyName { get; }
	}

	/// <summary>
	/// Marks a rule that compares a part with other parts; when one side of its message changes
	/// or goes away, the engine rechecks the other parts named in that message too.
	/// </summary>
	public interface IValidateForClashing: IValidate
	{
	}

	public interface ISummarizeMessages:IEnumerable<KeyValuePair<Message.Level,int>>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		int this[string level] { get; }
	}

	public interface IValidate
	{
		IEnumerable<Message> GetMessages(object part);

		Type Target { get;}

		string MainTargetName { get;}

		/// <summary>
		/// Decides whether a newly produced message takes the place of an existing one rather than
		/// being added beside it.
		/// </summary>
		bool NewMessageReplacesOldMessage(Message oldMessage, Message newMessage);
	}

}
