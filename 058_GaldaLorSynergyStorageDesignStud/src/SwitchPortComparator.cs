/*
 * Orders ports by the integer value of their PortIdentifier, so "10" sorts after "9" rather than
 * before it.
 */
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
   public class SwitchPortComparator:IComparer<IPort>
    {
        public int Compare(IPort x, IPort y)
        {
            return ExtractNumber(x).CompareTo(ExtractNumber(y));
        }

        private int ExtractNumber(IPort port)
        {
            return Convert.ToInt32((port as PhysicalPortBase).PortIdentifier);
        }
    }
}
