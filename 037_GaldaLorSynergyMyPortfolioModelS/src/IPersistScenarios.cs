/*
 * Declares how scenarios are loaded, created blank and pruned of old backups. It also exposes an
 * IsBackup switch, which the disk implementation reads to decide whether saves and backup lookups
 * use the backup area. The contract class has only default bodies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    [ContractClass(typeof(IPersistScenariosContract))]
    public interface IPersistScenarios
    {
        ModelAndSaver LoadScenario(Guid identifier);
        ModelAndSaver CreateBlankScenario();
        string GetOldestBackupFile(Guid identifier);

        /// <summary>
        /// Shared mutable state: whoever sets it around a save must reset it, or later saves
        /// through the same persister go to the backup area.
        /// </summary>
        bool IsBackup { get; set; }
    }

    [ExcludeFromCodeCoverage]
    [ContractClassFor(typeof(IPersistScenarios))]
    public abstract class IPersistScenariosContract : IPersistScenarios
    {
        #region IPersistScenarios Members

        public ModelAndSaver LoadScenario(Guid identifier)
        {
            return default(ModelAndSaver);
        }

        public ModelAndSaver CreateBlankScenario()
        {
           return default(ModelAndSaver);
        }

        public string GetOldestBackupFile(Guid identifier)
        {
            return default(string);
        }

        public bool IsBackup { get; set; }
        #endregion
    }
}
