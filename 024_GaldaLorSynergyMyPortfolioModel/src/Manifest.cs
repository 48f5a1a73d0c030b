/*
 * Carries the portfolio format version, product version and project identifier as plain strings,
 * marked serializable.
 */
using System;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    [Serializable]
    public class Manifest
    {
        public string MyPortfolioVersion { get; set; }
        public string ProductVersion { get; set; }
        public string ProjectGUID { get; set; }
    }
}
