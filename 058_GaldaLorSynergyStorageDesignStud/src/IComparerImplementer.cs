/*
 * A generic IComparer<T> whose Compare throws NotImplementedException whenever it is called.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class IComparerImplementer<T> : IComparer<T>
    {
        #region IComparer Members

        public int Compare(T x, T y)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
