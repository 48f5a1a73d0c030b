using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation
{
    /// <summary>
    /// container that contains multiple model part that should share the same property can inherit from this class
    /// to ensure all elements have same property 
    /// </summary>
    /// <typeparam name="TModelPart">element or container</typeparam>
    /// <typeparam name="TProperty">property type</typeparam>
    public abstract class ValidateSpecificPropertyForMatching<TModelPart, TProperty> : ValidatesSpecificProperty<TModelPart, TProperty>, IValidateForClashing, IEqualityComparer<TModelPart> where TModelPart : class
    {
        protected abstract IEnumerable<TModelPart> FindPotentiallyShouldMatchingParts();

        public virtual Message.Level NotMatchErrorLevel { get { return Message.Level.Error; } }

        protected abstract bool ShouldSkipValidation();

        protected abstract string GetMessageForSkippedValidation();

        protected abstract string GetNotMatchErrorText();

        public override bool NewMessageReplacesOldMessage(Message oldMessage, Message newMessage)
        {
            // When both messages have one target, the same target decides. Otherwise any shared
            // target makes the new message replace the old.
            if(oldMessage.TargetCount==1 && newMessage.TargetCount==1) {
                return (oldMessage.Targets.SequenceEqual(newMessage.Targets));
            } else {
                return oldMessage.Targets.Intersect(newMessage.Targets).Any();
            }
        }

        protected sealed override void ValidateProperty(TProperty value)
        {
            if (ShouldSkipValidation())
            {
               Add.Debug(GetMessageForSkippedValidation());
                return;
            }

            // Parts with a null value are never counted as mismatches, so an unset value on
            // another part does not raise an error.
            var otherParts = FindPotentiallyShouldMatchingParts().Where((part) => PartValueNotMatchesOurValue(value, part));
            
            var targets = otherParts
                .Concat(new[] { CurrentPart })
                .Distinct(this) // any module that may be duplicated in the concatenated collection
                .Select(part => new MessageTarget(part, PropertyName))
                .ToArray();

            // The current part is always in the list, so more than one target means at least one
            // other part disagrees.
            if (targets.Length > 1)
            {
                var text = GetNotMatchErrorText();
                var message = new Message(this, NotMatchErrorLevel, text, targets);
                AddMessage(message);
            }
            else
            {
                Add.Information(ToString(), PropertyName, CurrentPart);
            }
        }

        private bool PartValueNotMatchesOurValue(TProperty valueOnCurrentPart, TModelPart other)
        {
            var partValue = GetOurPropertyFrom(other);
            // Two nulls count as a match.
            if (null == partValue && valueOnCurrentPart == null)
            {
                return false;
            }

            // A null partValue with a non-null current value also counts as a match.
            if (!(null == partValue || partValue.Equals(valueOnCurrentPart)))
            {
                return true;
            }

            return false;
        }

        protected override void DeclareSuccess()
        {
           Add.Information(ToString(), PropertyName, CurrentPart);
        }
        
        public virtual bool Equals(TModelPart x, TModelPart y)
        {
            return object.ReferenceEquals(x, y);
        }

        /// <summary>
        /// Retrieves a hash value for the specified object.
        /// This method retrieves the hash value of the object's identity, so
        /// it will *always* deem two different objects to be different.
        /// </summary>
        /// <param name="obj">The object to check.</param>
        /// <returns>The hash value for the object's identity.</returns>
        public int GetHashCode(TModelPart obj)
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
