/*
 * Models an application on a Host within a scenario, indexing the ApplicationStorage items that
 * point back to it; Delete removes those storages, clears Host, then runs the base deletion.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class HostedApplication : BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// Skipped by serialization, so it is null until DeclareIndexes runs, and reading
        /// ApplicationStorages before then throws.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<ApplicationStorage>> applicationStorages;

        public Host Host { get; set; }

        public string Name { get; set; }

        public string Protocol { get; set; }

        public long StorageReqSize { get; set; }

        public string Unit { get; set; }

        public int NumOfSnapshot { get; set; }

        public int EstChangeRate { get; set; }

        public INotifiableCollection<ApplicationStorage> ApplicationStorages
        {
            get { return applicationStorages.Value; }
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // Casting to object makes this a reference comparison, so only storages tied to this
            // exact instance match.
            applicationStorages = registry.DeclareIndex<ApplicationStorage>(this, s => (object)s.Application == (object)this);
        }

        public void Clear()
        {
            ApplicationStorages.DeleteAll();
        }

        public override void Delete()
        {
            Clear();
            Host = null;
            base.Delete();
        }
    }
}
