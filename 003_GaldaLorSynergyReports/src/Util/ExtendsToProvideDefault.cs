/*
 * Provides a generic extension that applies a getter to a value, or returns a given default when
 * the value is null, so a member of a possibly null object can be read in one expression.
 */
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;

namespace GaldaLor.Synergy.Reports.Util
{
    public static class ExtendsToProvideDefault
    {
        /// <summary>
        /// For a non-nullable value type input the null test always passes and the getter always
        /// runs.
        /// </summary>
        public static TResult GetValue<TInput, TResult>(this TInput input, Func<TInput, TResult> getter, TResult defaultValue)
        {
            if (input != null)
            {
                return getter(input);
            }
            else
            {
                return defaultValue;
            }
        }
    }
}
