/*
 * Carries a property-change notification along with the property's previous value, or with one of
 * several sentinel objects in its place. The sentinels are private static objects compared by
 * reference, so no real value can be mistaken for one. The IsSafeToIgnore properties sort a
 * notification by which sentinel it holds. AutoNotifyPropertyChangedAttribute passes the real
 * previous value for the changed property and OriginalValueOmittedForChangeToDerivedProperty for
 * each derived name.
 */
#region Using Directives
using System;
using System.ComponentModel;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    public class ExtendedPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Each sentinel is its own new object, so ReferenceEquals tells them apart from each other
        /// and from any null or boxed value a caller passes.
        /// </summary>
        private static readonly object originalValueNotSpecified = new object();
        private static readonly object safeToIgnore = new object();
        private static readonly object originalValueOmittedForNonChange = new object();
        private static readonly object originalValueOmittedForChangeToDerivedProperty = new object();

        private readonly object originalValue;
        private readonly string alternativeDescription;

        public ExtendedPropertyChangedEventArgs(string propertyName, object originalValue, string alternativeDescription)
            : base(propertyName)
        {
            this.originalValue = originalValue;
            this.alternativeDescription = alternativeDescription;
        }

        public ExtendedPropertyChangedEventArgs(string propertyName)
            : base(propertyName)
        {
            // Marks the value as absent, so IsOriginalValuePresent is false; a null passed to the
            // other constructor still counts as present.
            originalValue = originalValueNotSpecified;
            alternativeDescription = null;
        }

        public string AlternativeDescription
        {
            get { return alternativeDescription; }
        }

        public object OriginalValue
        {
            get { return originalValue; }
        }

        /// <summary>
        /// True for every value except NotSpecified, including the other sentinels.
        /// </summary>
        public bool IsOriginalValuePresent
        {
            get
            {
                return !Object.ReferenceEquals(originalValue, originalValueNotSpecified);
            }
        }

        [Obsolete("Use IsSafeToIgnoreForReIndexing or IsSafeToIgnoreForUndo or IsSafeToIgnoreForValidationChecks")]
        public bool IsSafeToIgnore
        {
            get { return IsSafeToIgnoreForUndo; }
        }

        public bool IsSafeToIgnoreForReIndexing
        {
            get
            {
                return Object.ReferenceEquals(originalValue, safeToIgnore) ||
                     Object.ReferenceEquals(originalValue, originalValueOmittedForNonChange);
            }
        }

        /// <summary>
        /// Undo also skips derived-property notifications, which reindexing does not; validation
        /// skips only OriginalValueOmittedForNonChange.
        /// </summary>
        public bool IsSafeToIgnoreForUndo
        {
            get
            {
                return Object.ReferenceEquals(originalValue, safeToIgnore) ||
                       Object.ReferenceEquals(originalValue, originalValueOmittedForChangeToDerivedProperty) ||
                       Object.ReferenceEquals(originalValue, originalValueOmittedForNonChange);
            }
        }

        public bool IsSafeToIgnoreForValidationChecks
        {
            get
            {
                return Object.ReferenceEquals(originalValue, originalValueOmittedForNonChange);
            }
        }

        /// <summary>
        /// The public getters hand out the same sentinel instances, so args built with them match
        /// the reference checks above.
        /// </summary>
        public static object NotSpecified { get { return originalValueNotSpecified; } }

        [Obsolete("Use OriginalValueOmittedForNonChange or OriginalValueOmittedForChangeToDerivedProperty")]
        public static object SafeToIgnore { get { return safeToIgnore; } }
        
        public static object OriginalValueOmittedForNonChange { get { return originalValueOmittedForNonChange; } }
        public static object OriginalValueOmittedForChangeToDerivedProperty { get { return originalValueOmittedForChangeToDerivedProperty; } }
    }
}
