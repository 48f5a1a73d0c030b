namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// MEF contract through which other plug-ins and scenario windows open the Importer plug-in as
    /// a dialog. The scenario model is input only; args carries, in slot 0, the kind of caller the
    /// results go back to ("SDS", "SEA", "SDS4") and, in slot 1, the parent window if any.
    /// </summary>
    public interface IAccessImporterPlugin
    {
        void ShowDialog(object scenarioModel, object[] args);
    }
}
