using BootStrap.Aspects;

namespace GaldaLor.Synergy.Common.Model
{
    /// <remarks>
    /// NOTE REGARDING CHANGES OF THIS CLASS:
    /// Adding new members is okay, as long as a new member is NOT REQUIRED.
    /// Don't remove or rename members, this will break the serialize-deserialize cycle.
    /// Don't change the types of the members. This will break the serialize-deserialize cycle.
    /// </remarks>
    /// 
    [ThingsClass("InteractiveLoginResult", "byID", "bySearch", Versioning = ChangeEventType.Complex)]
    public class InteractiveLoginResult
    {
        /// <summary>
        /// New values should go at the end, because existing members keep their numeric values in
        /// serialized data.
        /// </summary>
        public enum LoginResult { None, Authenticated, AuthenticatedCache, Cancelled };
        public enum LoginContext { None, External, Internal, VPN };

        public LoginResult LOGIN_RESULT { get; set; }
        public LoginContext LOGIN_CONTEXT { get; set; }
        public ApplicationCredentials Credentials { get; set; }
    }
}
