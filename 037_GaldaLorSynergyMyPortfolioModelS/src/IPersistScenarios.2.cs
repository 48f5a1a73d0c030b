using System;
using System.Linq;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Defines the contract that allows loading, creation and querying of scenarios
    /// </summary>
    public interface IPersistScenarios
    {
        #region Properties

        /// <summary>
        /// True if implementing class is representing backup scenarios (not main scenarios)
        /// </summary>
        Boolean IsBackup { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Used to load scenarios from storage
        /// </summary>
        ModelAndSaver LoadScenario(Guid identifier);

        /// <summary>
        /// Used to create a scenario based on the default scenario template. This
        /// scenario is not stored in storage until a call to save is made.
        /// </summary>
        ModelAndSaver CreateBlankScenario();

        /// <summary>
        /// Returns the name of the oldest backup file or String.Empty if no
        /// backup currently exist.
        /// </summary>
        string GetOldestBackupFile(Guid identifier);

        #endregion
    }
}
