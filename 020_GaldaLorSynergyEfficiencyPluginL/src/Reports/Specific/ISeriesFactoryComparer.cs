/*
 * Orders series factories by their chart index, which sets the order of the report's chart slides.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class ISeriesFactoryComparer : IComparer<ISeriesFactory>
    {
        public int Compare(ISeriesFactory x, ISeriesFactory y)
        {
            return ((int)x.ChartIndex).CompareTo((int)y.ChartIndex);
        }
    }
}
