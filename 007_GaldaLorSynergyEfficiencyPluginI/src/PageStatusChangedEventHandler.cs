/*
 * Delegate type for page status change handlers, taking a sender and plain EventArgs.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public delegate void PageStatusChangedEventHandler(object sender, EventArgs e);
} 
