/*
 * Contract with three close requests: plain, adding systems, or replacing systems.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
   public interface IClosePlugins
    {
        void RequestClose();
        void RequestCloseAndAddSystems();
        void RequestCloseAndReplaceSystems();
    }
}
