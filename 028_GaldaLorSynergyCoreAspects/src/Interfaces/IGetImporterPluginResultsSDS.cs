namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// MEF contract of a receiver of the Importer plug-in's results for SDS.
    /// </summary>
    public interface IGetImporterPluginResultsSDS
    {
        string SDSResult(object result, object[] args);
    }
}
