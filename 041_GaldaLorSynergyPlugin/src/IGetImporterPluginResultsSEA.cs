namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// MEF contract of a receiver of the Importer plug-in's results for SEA.
    /// </summary>
    public interface IGetImporterPluginResultsSEA
    {
        string SEAResult(object result, object[] args);
    }
}
