using System.Collections.Generic;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    /// <summary>
    /// Provides services for persisting Projects loaded into the system.
    /// </summary>
    public interface IPersistProjects
    {
        #region Properties

        /// <summary>
        /// Projects currently held for persistence; Add and Remove change this set.
        /// </summary>
        ICollection<Project> Projects { get; }

        #endregion

        #region Methods

        void Add(Project project);
        void Remove(Project project);
        /// <summary>
        /// Writes every project in the collection to storage.
        /// </summary>
        void PersistAll();

        #endregion
    }
}
