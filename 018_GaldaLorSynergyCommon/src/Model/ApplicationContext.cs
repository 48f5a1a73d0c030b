using GaldaLor.Synergy.Common.VirtualDrive;
using System;
using System.Security.Principal;
using GaldaLor.Synergy.Common.Model;

/// <remarks>
/// NOTE REGARDING CHANGES OF THIS CLASS:
/// Adding new members is okay, as long as a new member is NOT REQUIRED.
/// Don't remove or rename members, this will break the serialize-deserialize cycle.
/// Don't change the types of the members. This will break the serialize-deserialize cycle.
/// </remarks>
/// 
namespace GaldaLor.Synergy.Common.Model
{
    /// <summary>
    /// This class is meant for the thread local stash of the logged in user. 
    /// 
    /// WPF is not a reliable place for stashing logged in user. Using local data stash combined with 
    /// delegates which takes input for the specifying the way to actually implement the method. 
    /// </summary>
    public class ApplicationContext : IApplicationContext
    {
        private System.IServiceProvider service;
        private System.Security.Principal.IPrincipal currentuser;
        /// <summary>Just stash for the application's service object.
        /// </summary>
        public System.IServiceProvider Service { get { return service; } }

        /// <summary>Just stash for the application's principal user object.
        /// </summary>
        public System.Security.Principal.IPrincipal CurrentUser { get { return currentuser; } }

        public ApplicationContext(IServiceProvider service, IPrincipal principal)
        {
            this.service = service;
            // Any principal that is not a CredentialPrincipal is stored as null, so CurrentUser
            // may be null even when a principal was passed in.
            currentuser = principal as CredentialPrincipal;
        }
    }
}
