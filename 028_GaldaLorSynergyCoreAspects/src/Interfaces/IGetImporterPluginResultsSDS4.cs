namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// MEF contract of a receiver of the Importer plug-in's results for SDS 4.
    /// </summary>
    public interface IGetImporterPluginResultsSDS4
    {
        string SDS4Result(object result, object[] args);
    }
}
