using System;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Type for asking (once) a user for permission, then retaining the result.
    /// Note: type 'bool' is not mutable, so it can't be shared as retained state. Also, predicates
    /// aren't quite as useful as they could be in passing retained state. Anyway, this
    /// type gets passed by reference, can be asked, and retains the response so it's
    /// presented only once. Everyone holding it shares the same instance, which retains the state.
    /// </summary>
    public class UserPermission
    {
        private readonly string title;
        private readonly string text;

        public UserPermission( string title, string text )
        {
            this.title = title;
            this.text = text;
            this.PermissionGetter = null;

            // Lazy runs AskNow at most once, on the first Ask, and caches the answer for every
            // holder of this instance.
            userGavePermission = new Lazy<bool>( AskNow );
        }
        private readonly Lazy<bool> userGavePermission;

        /// <summary>
        /// The object that actually gets the information from the user. It is a type because
        /// it was generating extra dependencies. Set it to null to get the default implementation.
        /// </summary>
        public PermissionGetter PermissionGetter { get; set; }

        /// <summary>
        /// Whether the user has already been asked
        /// </summary>
        public bool HasBeenAsked { get { return userGavePermission.IsValueCreated; } }

        /// <summary>
        /// Ask the user (if a first time) who has precipitated the question. If the user has
        /// already been asked, this will return the previously provided response.
        /// </summary>
        /// <returns>True if the user said OK, otherwise False</returns>
        public bool Ask()
        {
            return userGavePermission.Value;
        }

        /// <summary>
        /// Any subsequent asks get the original response.
        /// </summary>
        private bool AskNow()
        {
            // The getter is resolved when asked, not at construction, so a PermissionGetter set
            // after construction but before the first Ask is used.
            var getter = this.PermissionGetter ?? Asup.Parsing.PermissionGetter.CurrentPermissionGetter;
            // If AskUser throws, Lazy with the default thread-safety mode caches the exception and
            // rethrows it on every later Ask.
            return getter.AskUser( title, text );
        }

        /// <summary>
        /// Using the object in a condition triggers the prompt on first use; a null instance here
        /// throws.
        /// </summary>
        public static implicit operator bool( UserPermission permission )
        {
            return permission.Ask();
        }
    }
}
