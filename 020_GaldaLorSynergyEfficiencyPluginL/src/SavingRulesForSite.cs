/*
 * Which space savings a workload's options allow at a site. Dedup and compression together are
 * counted through their combined percentage only, so the three savings never overlap.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class SavingRulesForSite
    {
        private readonly IUseCase useCase;

        public SavingRulesForSite(IUseCase useCase, SiteBasis siteBasis)
        {
            this.useCase = useCase;
            SiteBasis = siteBasis;
        }

        public SiteBasis SiteBasis { get; private set; }
        public bool CanConsiderDeduplication { get; private set; }
        public bool CanConsiderCompression { get; private set; }
        public bool CanconsiderDedupAndCompression { get; private set; }

        public SavingRulesForSite Apply()
        {
            UseCaseProvisioningOptions options = useCase.WorkloadProvisioningOptions;
            bool dedup = options.GaldaLor_UseDeDuplication;
            bool compression = options.GaldaLor_UseCompression && options.CompressionOptionAvailable;
            CanconsiderDedupAndCompression = dedup && compression;
            CanConsiderDeduplication = dedup && !compression;
            CanConsiderCompression = compression && !dedup;
            return this;
        }
    }
}
