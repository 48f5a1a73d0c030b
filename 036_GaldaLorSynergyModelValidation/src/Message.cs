/*
 * Holds one validation result: its text, its severity, the validator that raised it, and a sorted
 * list of targets, each an object with an optional property name. A message never changes after
 * construction, and WithTarget returns a new message instead. Equality and hashing combine the
 * text, the level, the validator's identity and the ordered targets, and the hash is computed
 * lazily once. CompareTo orders messages by creation sequence, not by content.
 */
namespace GaldaLor.Synergy.Model.Validation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	using GaldaLor.Synergy.Model.Building;

    /// <summary>
    /// Responsibilities: remember the text, severity level, and validation target of a message.
    /// <para>Immutable.</para>
    /// </summary>
    public class Message : IEnumerable<MessageTarget>, IComparable
    {
	    /// <summary>
	    /// The declaration order gives Debug &lt; Success &lt; Warning &lt; Error &lt; Fatal, and
	    /// the engine filters messages with &gt; and &gt;= on these values.
	    /// </summary>
	    public enum Level
	    {
		    Debug,
		    Success,
		    Warning,
		    Error,
		    Fatal
	    }


	    /// <summary>
	    /// Shared across all messages; each constructor takes the current value and advances it,
	    /// giving CompareTo its creation order.
	    /// </summary>
	    private static int next;

		private readonly int number;

        private readonly IValidate validator;

        /// <summary>
        /// Kept sorted by MessageTarget's own ordering, because BinarySearch in WithTarget and
        /// SequenceEqual in Equals and TargetsMatch depend on that order.
        /// </summary>
        private readonly List<MessageTarget> targets;

        private readonly Lazy<MessageTarget> mainTarget;

        private readonly Lazy<int> hashCode;

        private readonly string message;

        private readonly Level level;


        public Message(IValidate sender, Level level, string text, object target, string propertyName)
            : this(sender, level, text, new[] { new MessageTarget(target, propertyName) })
        {
        }


        public Message(IValidate validator, Level level, string text, params MessageTarget[] targets)
            : this(validator, level, text, GetSortedCloneOfTargetCollection(targets))
        {
        }


        /// <summary>
        /// Takes ownership of the list without copying it. The public constructors pass a fresh
        /// sorted copy, so changes to the caller's array cannot reach the message.
        /// </summary>
        private Message(IValidate validator, Level level, string text, List<MessageTarget> sortedPrivateTargetList)
        {
            this.validator = validator;
            this.message = text;
            this.level = level;
            this.targets = sortedPrivateTargetList;
            // Evaluated only when MainTarget is first read, so a message with no validator can
            // still be built and compared.
            this.mainTarget = new Lazy<MessageTarget>(this.FindMainTarget);
            this.hashCode = new Lazy<int>(this.ComputeHashCode);
            this.number = next++;
		}


        public string Text
        {
            get
            {
                return this.message;
            }
        }


        public Level WarningLevel
        {
            get
            {
                return this.level;
            }
        }


        public IEnumerable<MessageTarget> Targets
        {
            get
            {
                return this.targets;
            }
        }


        public MessageTarget MainTarget
        {
            get
            {
                return this.mainTarget.Value;
            }
        }


        /// <summary>
        /// Compares only the targets, ignoring text, level and validator. The count check rejects
        /// lists of different lengths before any element comparison.
        /// </summary>
        public bool TargetsMatch(Message otherMessage)
        {
            if (ReferenceEquals(this, otherMessage))
            {
                return true;
            }

            if (this.targets.Count != otherMessage.targets.Count)
            {
                return false;
            }

            return this.targets.SequenceEqual(otherMessage.targets);
        }


        public int TargetCount
        {
            get
            {
                return this.targets.Count;
            }
        }


        public IValidate Validator
        {
            get
            {
                return this.validator;
            }
        }


        public Message WithTarget(object target, string propertyName = null)
        {
            var newTarget = new MessageTarget(target, propertyName);
            // If the target is absent, BinarySearch returns the complement of its insertion point.
            // For example, with targets [A, C], adding B returns -2, and ~(-2) = 1, so B is
            // inserted to give [A, B, C]. An existing target returns this unchanged.
            int index = this.targets.BinarySearch(newTarget);
            if (index < 0)
            {
                var newTargets = new List<MessageTarget>(this.targets);
                newTargets.Insert(~index, newTarget);
                return new Message(this.validator, this.level, this.message, newTargets);
            }

            return this;
        }


        public MessageCollection AsCollection()
        {
            return new MessageCollection(new[] { this });
        }


        /// <summary>
        /// True when at least one target matches; the matching rules for the object and a possibly
        /// null property belong to MessageTarget.AppliesTo.
        /// </summary>
        public bool AppliesTo(object targetObject, string propertyName)
        {
            int matchCount = this.targets.Where(t => t.AppliesTo(targetObject, propertyName)).Count();
            return matchCount > 0;
        }


        public override string ToString()
        {
            return this.message;
        }


        /// <summary>
        /// The validator is compared by reference. Because both target lists are sorted, messages
        /// built from the same targets given in different orders still compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherMessage = obj as Message;
            return otherMessage != null &&
                   otherMessage.message == this.message &&
                   otherMessage.level == this.level &&
                   ReferenceEquals(otherMessage.validator, this.validator) &&
                   otherMessage.targets.SequenceEqual(this.targets);
        }


        public override int GetHashCode()
        {
            return this.hashCode.Value;
        }


        /// <summary>
        /// Starts at 23 plus the text hash, then for each part multiplies by 29 and adds that
        /// part's hash. A null validator contributes nothing, and overflow wraps in the default
        /// unchecked context.
        /// </summary>
        private int ComputeHashCode()
        {
            int hash = 23 + this.message.GetHashCode();
            hash = (hash * 29) + this.level.GetHashCode();
            if (this.validator != null)
            {
                hash = (hash * 29) + this.validator.GetHashCode();
            }

            foreach (MessageTarget target in this.targets)
            {
                hash = (hash * 29) + target.GetHashCode();
            }

            return hash;
        }


        /// <summary>
        /// Returns the first target, in sorted order, whose object is an instance of the
        /// validator's Target type. If the validator is an IValidateSpecificProperty, the target
        /// must also name that property. Returns null when no target matches.
        /// </summary>
        private MessageTarget FindMainTarget()
        {
            IEnumerable<MessageTarget> targetsMatchingTypeOfValidator = this.targets.Where(m => this.validator.Target.IsAssignableFrom(m.TargetObject.GetType()));

            var validatorWithProperty = this.validator as IValidateSpecificProperty;
            if (validatorWithProperty != null)
            {
                string specificPropertyName = validatorWithProperty.PropertyName;
                targetsMatchingTypeOfValidator = targetsMatchingTypeOfValidator.Where(m => m.TargetPropertyName == specificPropertyName);
            }

            return targetsMatchingTypeOfValidator.FirstOrDefault();
        }


        private static List<MessageTarget> GetSortedCloneOfTargetCollection(IEnumerable<MessageTarget> targets)
        {
            var newTargets = new List<MessageTarget>(targets);
            newTargets.Sort();
            return newTargets;
        }


        IEnumerator<MessageTarget> IEnumerable<MessageTarget>.GetEnumerator()
        {
            return this.targets.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.targets.GetEnumerator();
        }


        /// <summary>
        /// Earlier messages sort first; for example, messages numbered 5 and 8 give -3. A
        /// non-Message argument returns -1, which places this message before it.
        /// </summary>
        public int CompareTo(object obj)
        {
            var m = obj as Message;
            if (m == null)
            {
                return -1;
            }

            return this.number - m.number;
        }
    }
}
