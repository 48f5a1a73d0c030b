/*
 * Base for validators that flag parts sharing the same value of one property. ValidateProperty
 * gathers candidate parts from the subclass and adds the current part. It drops duplicates by
 * identity, using this class as the comparer, and keeps the parts whose value equals the current
 * one. If other than exactly one part remains, it adds a single message targeting all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation
{
    public abstract class ValidatesSpecificPropertyForClashing<TModelPart, TProperty> : ValidatesSpecificProperty<TModelPart, TProperty>, IValidateForClashing, IEqualityComparer<TModelPart> where TModelPart : class
    {
        protected abstract IEnumerable<TModelPart> FindPotentiallyClashingParts();
        public virtual Message.Level ClashErrorLevel { get { return Message.Level.Error; } }

        public override bool NewMessageReplacesOldMessage(Message oldMessage, Message newMessage)
        {
            // Single-target messages replace each other only when they have the same target.
            // Otherwise any shared target lets the new message replace the old, so old {A,B} and
            // new {B,C} share B.
            if(oldMessage.TargetCount==1 && newMessage.TargetCount==1) {
                return (oldMessage.Targets.SequenceEqual(newMessage.Targets));
            } else {
                return oldMessage.Targets.Intersect(newMessage.Targets).Any();
            }
        }

        protected sealed override void ValidateProperty(TProperty value)
        {
            var otherParts = FindPotentiallyClashingParts();
            
            var targets = otherParts
                .Concat(new[] { CurrentPart })
                .Distinct(this) // any module that may be duplicated in the concatenated collection
                .Where(part => PartValueMatchesOurValue(value, part))
                .Select(part => new MessageTarget(part, PropertyName))
                .ToArray();

            // A single matching part is reported as information, with no clash.
            if (targets.Length == 1)
            {
                Add.Information(ToString(), PropertyName, CurrentPart);
            }
            else
            {
                var text = GetClashErrorText();
                var message = new Message(this, ClashErrorLevel, text, targets);
                AddMessage(message);
            }
        }

        private bool PartValueMatchesOurValue(TProperty valueOnCurrentPart, TModelPart other)
        {
            var partValue = GetOurPropertyFrom(other);
            // Two nulls count as a match, and a null on only one side never matches. Otherwise the
            // other part's value's Equals decides.
            return (null == partValue && valueOnCurrentPart == null) ||
                   (null != partValue && partValue.Equals(valueOnCurrentPart));
        }

        protected override void DeclareSuccess()
        {
           Add.Information(ToString(), PropertyName, CurrentPart);
        }

        protected virtual string GetClashErrorText()
        {
            // For a part type named Volume and property Name this gives "duplicate volume name".
            return string.Format("duplicate {0} {1}", typeof(TModelPart).Name.ToLower(), PropertyName.ToLower());
        }

        public virtual bool Equals(TModelPart x, TModelPart y)
        {
            // Identity comparison, so Distinct keeps separate objects even when their types
            // override Equals.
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
