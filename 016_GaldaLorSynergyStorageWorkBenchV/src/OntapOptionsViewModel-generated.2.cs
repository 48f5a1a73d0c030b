using System.Collections.ObjectModel;

using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.CommonMath.Units;

using GaldaLor.Synergy.Core.Aspects;

using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public partial class OntapOptionsViewModel
    {

        ObservableCollection<DiskSizeBestRGSize> bestRaidSizeCollection;

        #region constructor + model wrapper
        #endregion constructor + model wrapper

        #region properties


        #endregion properties

        #region INPC implementations
        #endregion INPC implementations

        #region Fire INPC event
        #endregion event firing

        /// <summary>
        /// One row for the best-practice grid: a drive-size label and its suggested RAID group
        /// size.
        /// </summary>
        public class DiskSizeBestRGSize
        {
            public DiskSizeBestRGSize(string disksize, int bestRGsize)
            {
                Disksize = disksize;
                BestRGSize = bestRGsize;
            }

            public string Disksize { get; private set; }

            public int BestRGSize { get; private set; }
        }
    }
}
