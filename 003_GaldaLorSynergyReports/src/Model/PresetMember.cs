/*
 * Holds a module ID and a document ID as two settable string properties.
 */
using System;

namespace GaldaLor.Synergy.Reports.Model
{
    public class PresetMember
    {
        public String ModuleID
        {
            set;
            get;
        }

        public String DocumentID
        {
            set;
            get;
        }

    }
}
