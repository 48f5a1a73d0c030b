/*
 * Event data for a closing request: a fixed Forced flag and a Cancel flag that handlers may set.
 */
using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public class PluginClosingEventArgs:EventArgs
    {
        readonly Boolean forced;
                 Boolean cancel;

        public PluginClosingEventArgs(Boolean forced)
        {
            this.forced = forced;
            cancel = false;
        }

        public Boolean Forced
        {
            get { return forced; }
        }

        public Boolean Cancel
        {
            get { return cancel; }
            set {
                // A forced close accepts Cancel = false but throws on true, so cancel stays false
                // whenever the close is forced.
                if (forced)
                {
                    if (value)
                    {
                        throw new System.InvalidOperationException("cannot cancel a forced closing event");
                    }
                }

                cancel = value; 
            }
        }
    }
}
