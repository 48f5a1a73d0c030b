/*
 * Declares a view model class with no fields, properties or behavior; its constructor does
 * nothing.
 */
using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class PCICardPortSummaryViewModel
    {       
        public PCICardPortSummaryViewModel()
        {

        }
    }
}
