using System;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util

{
    public static class ExtendsEventArgs
    {
        /// <summary>Determine if an event is one which arises from editting text
        /// in a text box.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        /// <returns>
        ///   <c>true</c> if [is text control data appropriated event] [the specified e]; otherwise, <c>false</c>.
        /// </returns>
        public static bool EventCanBeIgnored(this EventArgs e)
        {
            // Only ExtendedPropertyChangedEventArgs can be ignored; every other event, including
            // null, returns false.
            if (e is ExtendedPropertyChangedEventArgs)
            {
                var args = (ExtendedPropertyChangedEventArgs)e;

                var canBeIgnored = args.IsSafeToIgnoreForReIndexing();
                return canBeIgnored;
            }
            return false;

        }
    }
}
