/*
 * An attribute that can be repeated on a class but is not inherited, pairing a target Type with a
 * property name that code reading Target and PropertyName uses to produce string constants.
 */
using System;

namespace GaldaLor.Synergy.Core.ModelSupport {

    /// <summary>Attribute for declarative generation of string constants</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public sealed class ProvidesStringConstantsForAttribute : Attribute {
        readonly string propertyName;
        readonly Type target;

        /// <summary>Constructor for declarative constants for <see cref="Type"/>
        /// </summary>
        public ProvidesStringConstantsForAttribute(Type target, string propertyName) {
            this.target = target;
            this.propertyName = propertyName;
        }

        /// <summary>Which property will have this done to?</summary>
        public string PropertyName { get { return propertyName; } }

        /// <summary>In which target?</summary>
        public Type Target { get { return target; } }
    }
}
