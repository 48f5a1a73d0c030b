/*
 * Detects duplicates of a part's values across a group of parts. The current part and
 * FindPotentiallyClashingParts are made unique by reference, then only parts whose values for
 * every name in PropertyNames equal the current part's are kept. The values are read by
 * reflection. If only one part is left, a Success message is added; otherwise a message at
 * ClashErrorLevel is added. Either message targets each listed property on each kept part.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GaldaLor.Synergy.Model.Validation
{
	public abstract class ValidatesSpecificTypeForClashing<TModelPart> :
		ValidatesSpecificType<TModelPart>, IValidateForClashing, IEqualityComparer<TModelPart>
		where TModelPart : class
	{
		protected abstract IEnumerable<TModelPart> FindPotentiallyClashingParts();

		/// <summary>
		/// Level of the duplicate message; subclasses can lower it.
		/// </summary>
		public virtual Message.Level ClashErrorLevel
		{
			get
			{
				return Message.Level.Error;
			}
		}

		/// <summary>
		/// With the default empty list, every part matches and the messages carry no targets.
		/// </summary>
		public virtual string[] PropertyNames
		{
			get
			{
				return new string[] { };
			}
		}

		public override bool NewMessageReplacesOldMessage(Message oldMessage, Message newMessage)
		{
			// both overlap with exactly one target, i.e. one volume in clash
			// or completely overlapping targets
			if (oldMessage.TargetCount == 1 && newMessage.TargetCount == 1)
			{
				return oldMessage.Targets.SequenceEqual(newMessage.Targets);
			}
			else
			{
				return oldMessage.Targets.Intersect(newMessage.Targets).Any();
			}
		}

		static string GetNameOfTarget( TModelPart currentPart )
		{
			var realPart = currentPart as BelongsToScenario;
			return realPart == null ? currentPart.ToString() : realPart.Identifier.ToString();
		}

		protected sealed override void Validate(TModelPart currentpart)
		{
			var clashing = FindPotentiallyClashingParts();
			var clashingParts =
				clashing
				.Concat(new[] { CurrentPart })
				.Distinct(this)
				.Where(part => PartValuesMatchOurValues(part))
				.ToList();

			var targets = clashingParts
					.SelectMany(part => YieldTargetsFrom(part))
					.ToArray();

			// The current part is compared with itself, so a count of one means no other part
			// shares its values.
			if (clashingParts.Count() == 1)
			{
				// E.g. validator "UniqueVserverName" with PropertyNames {"Name"} gives "unique
				// vserver name name" followed by the current part's ToString.
				var text = string.Format("{0} {1} {2}", ToString(), string.Join(",", PropertyNames).ToLower(), CurrentPart);
				var message = new Message(this, Message.Level.Success, text, targets );
				AddMessage(message);
			}
			else
			{
				var text = GetClashErrorText();
				var message = new Message(this, ClashErrorLevel, text, targets);
				AddMessage(message);
			}
		}

		protected IEnumerable<MessageTarget> YieldTargetsFrom(TModelPart part)
		{
			foreach (string name in PropertyNames)
			{
				// One target per property per part, e.g. two matching parts with two property
				// names give four targets.
				yield return new MessageTarget(part, name);
			}
		}

		/// <summary>
		/// Subclasses can replace the all-properties-equal rule with their own comparison.
		/// </summary>
		protected virtual bool PartValuesMatchOurValues(TModelPart other)
		{
			return DefaultPartValuesMatchOurValues(other);
		}

		private bool DefaultPartValuesMatchOurValues(TModelPart other)
		{
			foreach (var propertyName in PropertyNames )
			{
				var valueOnCurrentPart = GetPropertyFrom(CurrentPart, propertyName);
				var valueOnOtherPart = GetPropertyFrom(other, propertyName);

				// Two nulls count as a match; a null on the other part against a value on the
				// current part does not.
				var matches = (valueOnOtherPart == null && valueOnCurrentPart == null) ||
					(valueOnOtherPart != null && valueOnOtherPart.Equals(valueOnCurrentPart));

				if (!matches)
				{
					return false;
				}
			}

			return true;
		}

		private object GetPropertyFrom(TModelPart part, string propertyName)
		{
			// A name that is not a public property makes GetProperty return null and this throw
			// NullReferenceException, which GetMessages reports as Fatal.
			return typeof(TModelPart).GetProperty(propertyName).GetValue(part, null);
		}
		
		/// <summary>
		/// Called when there is no error or warning to attach to the target object.
		/// By default creates a success message.
		/// </summary>
		protected override void DeclareSuccess()
		{
			Add.Information( ToString(), string.Join(",", PropertyNames).ToLower(), CurrentPart );
		}

		/// <summary>
		/// Gets the default error text, looks like: "duplicate vserver name".
		/// </summary>
		/// <returns>Error text.</returns>
		protected virtual string GetClashErrorText()
		{
			// Several property names are joined with commas, e.g. "duplicate lif name,port".
			return string.Format( "duplicate {0} {1}", typeof( TModelPart ).Name.ToLower(), string.Join(",", PropertyNames).ToLower());
		}

		/// <summary>
		/// Identity comparison, used with the identity hash below, when deduplicating the group.
		/// </summary>
		public virtual bool Equals( TModelPart x, TModelPart y )
		{
			return ReferenceEquals( x, y );
		}

		public int GetHashCode( TModelPart obj )
		{
			return RuntimeHelpers.GetHashCode( obj );
		}
	}
}
