/*
 * Identifies one property on one specific object instance as the target of a validation message.
 * Equality and hashing use the object's identity rather than its own Equals, so two equal-valued
 * but distinct objects are different targets. Ordering compares type name, then property name,
 * then identity hash.
 */
using System;
using System.Runtime.CompilerServices;

namespace GaldaLor.Synergy.Model.Validation {
    public class MessageTarget : IComparable {
        readonly object target;
        readonly string propertyName;

        public MessageTarget(object target, string propertyName) {
            this.target = target;
            this.propertyName = propertyName;
        }

        public object TargetObject { get { return target; } }
        public string TargetPropertyName { get { return propertyName; } }

        public bool AppliesTo(object targetObject, string propertyName) {
            // Only this target object matches. A null propertyName matches it regardless of
            // property, while a non-null name must equal this target's property name.
            return ReferenceEquals(targetObject, target) && (propertyName == null || propertyName == this.propertyName);
        }

        public override bool Equals(object obj) {
            var other = obj as MessageTarget;
            return other != null && object.ReferenceEquals(other.target, this.target) && other.propertyName == this.propertyName;
        }

        public override int GetHashCode() {
            // A null property name hashes like an empty one, though Equals still tells the two
            // apart.
            var pn = (propertyName == null) ? string.Empty : propertyName;
            return 29 * (23 + RuntimeHelpers.GetHashCode(target)) + pn.GetHashCode();
        }

        /// <summary>
        /// Non-MessageTarget values sort before this one. Among targets, the runtime type name
        /// orders first, then the property name, then the identity hashes of the two targets.
        /// </summary>
        int IComparable.CompareTo(object obj) {
            var other = obj as MessageTarget;
            if(other == null) {
                return 1;
            }

            var otherType = other.GetType().Name;
            var myType = GetType().Name;
            if(otherType != myType) {
                return myType.CompareTo(otherType);
            }

            if(other.propertyName != this.propertyName) {
                return string.Compare(this.propertyName, other.propertyName);
            }
            return RuntimeHelpers.GetHashCode(this.target) - RuntimeHelpers.GetHashCode(other.target);
        }
    }
}
