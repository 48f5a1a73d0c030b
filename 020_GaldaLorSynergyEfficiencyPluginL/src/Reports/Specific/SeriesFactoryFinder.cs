/*
 * Finds, by reflection, the series factory types in the assembly that defines ISeriesFactory that
 * carry AutomaticAttribute, and creates one of each. The sorted list is what BuildPresentation
 * walks to make one chart slide per factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public static class SeriesFactoryFinder
    {
        /// <summary>
        /// Find all ISeriesFactory implementations decorated with Automatic and return an instance.
        /// </summary>
        /// <returns>An IEnumerable of type ISeriesFactory.</returns>
        public static IEnumerable<ISeriesFactory> FindAutomaticSeriesFactories()
        {
            // Only attributes declared on the type itself count, because GetCustomAttributes is
            // called with inherit set to false.
            var automaticSeriesFactories =
                from type in ReflectionHelper.FindSubTypesOf<ISeriesFactory>(typeof(ISeriesFactory).Assembly)
                let typeWrapper = new { t = type, atts = type.GetCustomAttributes(typeof(AutomaticAttribute), false) }
                where typeWrapper.atts.Count() > 0
                select typeWrapper.t;

            // Activator.CreateInstance needs a public parameterless constructor on each type; the
            // query is lazy, so each enumeration of the result creates new instances.
            return automaticSeriesFactories.Select(a => Activator.CreateInstance(a) as ISeriesFactory);
        }

        /// <summary>
        /// Find all the automatic ISeriesFactory implementations, instantiate them and comparer sort them.
        /// </summary>
        /// <returns>A List of ISeriesFactory.</returns>
        public static List<ISeriesFactory> FindSortedAutomaticSeriesFactories()
        {
            // Copying into a list runs the lazy query once, so the sort and every later use share
            // the same instances.
            var list = new List<ISeriesFactory>();
            var finder = FindAutomaticSeriesFactories();
            foreach (var f in finder)
            {
                list.Add(f);
            }

            // The order comes from ISeriesFactoryComparer alone; it decides the order of the chart
            // slides in the presentation.
            list.Sort(new ISeriesFactoryComparer());
            return list;
        }
    }
}
