/*
 * Lets a workload compute its own media requirement for a given vendor and site basis, instead of
 * using the vendor's generic per-site calculators.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.ComponentModel;

    /// <summary>
    /// An interface for atomic workloads that want to define their own disk requirements for a GaldaLor vendor's
    /// disk/performance options.
    /// </summary>
    public interface ICustomAtomicWorkload : IAtomicWorkload, INotifyPropertyChanged
    {
        DerivedMediaRequirement DeriveMediaRequirementForVendorForSite(IVendor vendor, SiteBasis site);
    }
}
