namespace GaldaLor.Synergy.Common.Model
{
    public class InteractiveLoginResult
    {
        public enum LoginContext
        {
            Unknown,
            Internal,
            External,
            // Names the plug-in host uses, as the plug-in FrameworkContext has them.
            UserContext = Internal,
            AppContext = External
        }

        public enum OrganizationContext
        {
            Unknown,
            Internal,
            External
        }

        public enum LoginResponseType
        {
            OK,
            INVALID_CREDENTIALS,
            NOT_REACHABLE,
            USER_CANCELLED,
            UNKNOWN,
            // Success of the older single sign-on (LoginUtil), whose user comes from the cache.
            SsoSuccess,
            // Other names that callers use for the values above.
            SUCCESS = OK,
            LoginWindowSuccess = OK,
            Cancelled = USER_CANCELLED
        }

		/// <summary>
		/// Starts as OK, the first enum member, unless it is set.
		/// </summary>
		public LoginResponseType ResponseType { get; set; }

		public string LoginErrorMessage { get; set; }

		public string UsernameUsedForAuthAttempt { get; set; }

		/// <summary>
		/// Credentials and UserInfo are null until they are assigned.
		/// </summary>
		public ApplicationCredentials Credentials { get; set; }

		public User UserInfo { get; set; }

    }

}
