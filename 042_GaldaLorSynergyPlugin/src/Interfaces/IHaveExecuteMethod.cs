namespace GaldaLor.Synergy.Plugin.Interfaces
{
    //Interface to encapsulate methods which take no arguments
    public interface IHaveExecuteMethod {
        /// <summary>
        /// This method is called with no arguments and returns no result.
        /// </summary>
        void execute();
    }
}
