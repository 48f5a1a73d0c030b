/*
 * Lets a handler that only has a plain PropertyChangedEventArgs ask the same ignore questions.
 * Each public method passes a lambda that picks one property of ExtendedPropertyChangedEventArgs
 * to a shared helper.
 */
#region Using Declarations
using System;
using System.ComponentModel;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    public static class ExtendsPropertyChangedEventArgs
    {
        [Obsolete("Use IsSafeToIgnoreForReIndexing, IsSafeToIgnoreForUndo, or IsSafeToIgnoreForValidationChecks.")]
        public static bool IsSafeToIgnore(this PropertyChangedEventArgs arg)
        {
            return ISafeToIgnoreBecause(arg, a => a.IsSafeToIgnore);
        }

        public static bool IsSafeToIgnoreForReIndexing(this PropertyChangedEventArgs arg)
        {
            return ISafeToIgnoreBecause(arg, a => a.IsSafeToIgnoreForReIndexing);
        }

        public static bool IsSafeToIgnoreForUndo(this PropertyChangedEventArgs arg)
        {
            return ISafeToIgnoreBecause(arg, a => a.IsSafeToIgnoreForUndo);
        }

        public static bool IsSafeToIgnoreForValidationChecks(this PropertyChangedEventArgs arg)
        {
            return ISafeToIgnoreBecause(arg, a => a.IsSafeToIgnoreForValidationChecks);
        }

        private static bool ISafeToIgnoreBecause(PropertyChangedEventArgs arg, Func<ExtendedPropertyChangedEventArgs, bool> reason)
        {
            // A plain PropertyChangedEventArgs, or null, fails this type test and gives false, so
            // ordinary notifications are never skipped.
            if (!(arg is ExtendedPropertyChangedEventArgs)) return false;
            return reason((ExtendedPropertyChangedEventArgs)arg);
        }
    }
}
