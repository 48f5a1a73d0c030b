/*
 * Optimized vendor profile: the engine looks it up by the name "GaldaLor"; its per-site media
 * calculators come from the GaldaLor media deriver, which counts dedup, compression and thin
 * provisioning savings.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class GaldaLorVendor : VendorBase, IVendor
    {
        public GaldaLorVendor()
        {
            this.Name = "GaldaLor";
            this.SiteMediaRequirementCalculators = new GaldaLorMediaDeriver().SiteMediaRequirementCalculators;
        }
    }
}
