/*
 * Checks that a property does not hold one single value across a group of parts. The group is the
 * current part plus FindPotentiallyClashingParts, kept unique by reference; if all of them yield
 * one distinct value of the property, a "non-diverse" message is raised at ErrorLevel against that
 * property on every part. Otherwise, a success message targets the current part's property.
 * ShouldSkipValidation replaces the check with a Debug message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation
{
	public abstract class ValidatesSpecificPropertyForDiversity<TModelPart, TProperty> 
		: ValidatesSpecificProperty<TModelPart, TProperty>, IValidateForClashing, IEqualityComparer<TModelPart>
		where TModelPart : class
	{
		protected abstract IEnumerable<TModelPart> FindPotentiallyClashingParts();
		protected abstract bool ShouldSkipValidation();
		protected abstract string GetMessageForSkippedValidation();


		/// <summary>
		/// Level of the non-diverse message; subclasses can lower it.
		/// </summary>
		public virtual Message.Level ErrorLevel
		{
			get
			{
				return Message.Level.Error;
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


		protected sealed override void ValidateProperty( TProperty value )
		{
			if( ShouldSkipValidation() )
			{
				// The skip note has no explicit targets, so it takes whatever the collector
				// gathered while reading this part's property.
				Add.Debug( GetMessageForSkippedValidation() );
			}
			else
			{
				var clashing = FindPotentiallyClashingParts();
				var targets = clashing
					.Concat( new[] { CurrentPart } )
					.Distinct( this )
					.Select( part => new MessageTarget( part, PropertyName ) )
					.ToArray();

				// Values are compared with TProperty's default equality: values "a","a","a" count
				// as 1 and raise the error; "a","b" count as 2 and pass. With no other parts, the
				// lone value counts as 1, so the error is raised.
				var clashCount = ( from target in targets
				                   select GetOurPropertyFrom( ( TModelPart ) target.TargetObject )
				                   ).Distinct().Count();

				if( clashCount == 1 )
				{
					var text = GetErrorText();
					// The message targets the property on every part in the group, not only on the
					// current part.
					var message = new Message( this, ErrorLevel, text, targets );
					AddMessage( message );
				}
				else
				{
					Add.Information( ToString(), PropertyName, CurrentPart );
				}
			}
		}

		private bool PartValueMatchesOurValue(TProperty valueOnCurrentPart, TModelPart other)
		{
			var otherValue = GetOurPropertyFrom(other);

			return (otherValue == null && valueOnCurrentPart == null) || 
				(otherValue != null && otherValue.Equals(valueOnCurrentPart));
		}

		/// <summary>
		/// Success is reported against this property on the current part rather than against the
		/// collected targets.
		/// </summary>
		protected override void DeclareSuccess()
		{
			Add.Information( ToString(), PropertyName, CurrentPart );
		}

		/// <summary>
		/// Gets the default error text, looks like: "non-diverse volume exportpolicy".
		/// </summary>
		/// <returns>Error text.</returns>
		protected virtual string GetErrorText()
		{
			return string.Format( "non-diverse {0} {1}", typeof( TModelPart ).Name.ToLower(), PropertyName.ToLower() );
		}

		/// <summary>
		/// Identity comparison, used with the identity hash below, for deduplicating the group.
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
