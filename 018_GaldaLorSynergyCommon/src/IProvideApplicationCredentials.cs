using GaldaLor.Synergy.Common.Model;
using System.Linq;
using System.Security;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// A provider that produces application credentials from a user's login. ProviderName
    /// identifies which provider this is.
    /// </summary>
    public interface IProvideApplicationCredentials
    {
        string ProviderName { get; }

        /// <summary>
        /// Gets the application credentials.
        /// </summary>
        /// <param name="username">username of the logged in user</param>
        /// <param name="password">password of the logged in user. Get this from the MainWindow.</param> 
        /// <param name="clientId">Hard coded per client</param>
        /// <returns></returns>
        ApplicationCredentials GetCredentials(string username, string password, string clientId);

        /// <summary>
        /// Checks whether the provider can currently be reached.
        /// </summary>
        /// <returns></returns>
        bool IsProviderReachable();
    }
}
