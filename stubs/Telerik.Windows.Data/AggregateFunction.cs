// Stand-in for Telerik.Windows.Data.dll: the generic aggregate function whose expression a grid
// applies to the items of a group.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public class AggregateFunction<TElement, TResult>
    {
        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression { get; set; }
    }
}

namespace Telerik.Windows.Data.Extensions
{
    // Only the namespace is named by the code (a using with nothing taken from it).
    internal static class NamespaceMarker
    {
    }
}
