/*
 * Un-optimized vendor profile with a fixed display name; its per-site media calculators come from
 * the un-optimized media deriver.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class UnOptimizedGaldaLorVendor : VendorBase, IVendor
    {
        public UnOptimizedGaldaLorVendor()
        {
            this.Name = "GaldaLor (un-opt)";
            this.SiteMediaRequirementCalculators = new UnOptimizedGaldaLorMediaDeriver().SiteMediaRequirementCalculators;
        }
    }
}
