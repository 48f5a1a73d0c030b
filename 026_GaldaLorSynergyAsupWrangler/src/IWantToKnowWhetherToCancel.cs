/*
 * Exposes a settable Func<bool> that implementers can query while they work.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IWantToKnowWhetherToCancel
    {
        Func<bool> TellsMeWhetherToCancel { get; set; }
    }

}
