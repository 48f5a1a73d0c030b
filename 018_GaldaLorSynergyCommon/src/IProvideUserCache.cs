using GaldaLor.Synergy.Common.Model;
using System.Linq;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// Stores a single user locally, so GetUserFromCache takes no key.
    /// </summary>
    public interface IProvideUserCache
    {
        string ProviderName { get; }

        /// <summary>
        /// Saves the user to the local cache.
        /// </summary>
        /// <param name="user">the user to cache</param>
        /// <returns>true on success</returns>
        bool SaveUserToCache(User user);

        /// <summary>
        /// Gets the user from the local cache.
        /// </summary>
        /// <returns></returns>
        User GetUserFromCache();

        /// <summary>
        /// Deletes the local cache file.
        /// </summary>
        void DeleteCacheFile();
    }
}
