using System.Collections.Generic;
using System.Collections.Specialized;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    /// <summary>
    /// A collection that tells its listeners about every change, as the model's indexes do.
    /// </summary>
    public interface INotifiableCollection<T> : ICollection<T>, INotifyCollectionChanged
    {
    }
}
