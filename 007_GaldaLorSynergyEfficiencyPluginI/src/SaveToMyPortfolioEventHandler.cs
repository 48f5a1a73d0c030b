/*
 * Delegate type for SaveToMyPortfolio handlers, taking a sender and plain EventArgs.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public delegate void SaveToMyPortfolioEventHandler(object sender, EventArgs e);
}
