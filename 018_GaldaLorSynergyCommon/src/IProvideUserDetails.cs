using GaldaLor.Synergy.Common.Model;
using System.Security;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// According to its contract, a null credentials argument changes how authentication is done
    /// rather than causing a failure.
    /// </summary>
    public interface IProvideUserDetails
    {
        string ProviderName { get; }

        /// <summary>
        /// Gets the authenticated user.
        /// </summary>
        /// <param name="credentials">
        /// This parameter is optional. If supplied application token will be generated and provide additional information. 
        /// If null, this method will use standard digest authentication like suer manager etc.
        /// </param>
        /// <returns></returns>
        User GetAuthenticatedUser(ApplicationCredentials credentials);

        /// <summary>
        /// Checks whether the provider can currently be reached.
        /// </summary>
        /// <returns></returns>
        bool IsProviderReachable();        
    }
}
