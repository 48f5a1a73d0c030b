/*
 * Shared base for vendor profiles: a display name and a map from site basis to media requirement
 * calculator, both settable only by subclasses.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public abstract class VendorBase : IVendor
    {
        public string Name { get; protected set; }

        public Dictionary<SiteBasis, SiteMediaRequirementCalculatorForGenericWorkloads> SiteMediaRequirementCalculators { get; protected set; }
    }
}
