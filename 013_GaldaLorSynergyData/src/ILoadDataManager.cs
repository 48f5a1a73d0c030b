namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// Interface for observers
    /// </summary>
    public interface ILoadDataManager
    {
        /// <summary>
        /// Data Manger instance
        /// </summary>
        DM DataManager { get; }
    }
}
