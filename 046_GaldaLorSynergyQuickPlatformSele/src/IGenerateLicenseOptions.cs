/*
 * Contract for supplying the license choices offered to the user.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System.Collections.Generic;

    public interface IGenerateLicenseOptions
    {
        IEnumerable<LicenseOption> LicenseOptions { get; }
    }
}
