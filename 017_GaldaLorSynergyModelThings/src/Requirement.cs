using System;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Things
{
	/// This represents the collection of the user's requested storage for a scenario.
	[Serializable]
	public class Requirement : BelongsToScenario
	{
		/// This is not an exact number but is a close enough number for us to consider this
		/// object changed.
		[NonSerialized]
		private bool isChanged;

		private string requirementTypeIdentifier;

		private TiB roughSize;

		private string notes;

		private OptionDictionary applicationSpecificRequirements;

		/// <summary>
		/// The undo helper is not serialized, so it must be rebuilt before deserialization fills
		/// the object; OnDeserializing does that, because the constructor is not run for
		/// deserialized objects.
		/// </summary>
		[NonSerialized]
		private NeedsUndoSupportForOptionDictionaries undoForOptionDictionaries;

		/// Constructor
		public Requirement()
		{
			undoForOptionDictionaries = new NeedsUndoSupportForOptionDictionaries();
		}

		/// Description of the type of Requirement represented
		/// This can be a user-settable string indicating the type of workload this
		/// is to represent.  If this is a enumerated type it should be a user-settable
		/// drop down style option.
		public string RequirementTypeIdentifier
		{
			get { return requirementTypeIdentifier; }
			set { requirementTypeIdentifier = value; }
		}

		/// An estimation of the number of TiB needed to fulfill this requirement type.
		/// The total amount of TiB needed to store this type of storage when configured
		/// with the minimum hand off.  This will be converted to bytes by the TA.
		public TiB RoughSize
		{
			get { return roughSize; }
			set { roughSize = value; }
		}

		/// User editable notes about this requirement
		public string Notes
		{
			get { return notes; }
			set { notes = value; }
		}

		/// Gets whether this requirement has changed since the last time ReCalculate was run.
		public bool IsChanged
		{
			// Not serialized, so a loaded requirement always starts with IsChanged false.
			get { return isChanged; }
			set { isChanged = value; }
		}

		public OptionDictionary ApplicationSpecificRequirements
		{
			get { return applicationSpecificRequirements; }
			set { applicationSpecificRequirements = value; }
		}

		[System.Runtime.Serialization.OnDeserializing]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			undoForOptionDictionaries = new NeedsUndoSupportForOptionDictionaries();
		}

		[System.Runtime.Serialization.OnDeserialized]
		internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// This runs after deserialization, once the helper created in OnDeserializing exists,
			// and lets it finish its own restore with the same context.
			undoForOptionDictionaries.OnDeserialized(context);
		}

		/// <summary>
		/// Excluded from the automatic JSON mapping; this property only passes the nested string
		/// dictionaries through to the undo helper and stores nothing on this object.
		/// </summary>
		[GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson.Ignore]
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> AllOptionDictionaryContent
		{
			set
			{
				undoForOptionDictionaries.AllOptionDictionaryContent = value;
			}

			get
			{
				return undoForOptionDictionaries.AllOptionDictionaryContent;
			}
		}
	}
}
