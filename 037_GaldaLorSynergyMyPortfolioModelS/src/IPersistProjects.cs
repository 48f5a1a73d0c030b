/*
 * Declares the contract for persisting the project list and pairs it with a Code Contracts class.
 * That abstract class fills the interface with empty bodies and default results and states no
 * conditions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver
{
    [ContractClass(typeof(IPersistProjectsContract))]
    public interface IPersistProjects
    {
        void Add(Project project);
        void Remove(Project project);
        ICollection<Project> Projects { get; }
        void PersistAll();
    }

    /// <summary>
    /// Excluded from coverage, since its members carry no behaviour.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [ContractClassFor(typeof(IPersistProjects))]
    abstract class IPersistProjectsContract : IPersistProjects
    {
        #region IPersistProjects Members

        public void Add(Project project)
        {
        }

        public void Remove(Project project)
        {
        }

        public ICollection<Project> Projects
        {
            get { return default(ICollection<Project>); }
        }

        public void PersistAll()
        {
        }

        #endregion
    }
}
