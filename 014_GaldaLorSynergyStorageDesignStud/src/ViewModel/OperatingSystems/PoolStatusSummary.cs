/*
 * Abstract base for summaries of one pool's status on a storage system; it hands the system to the
 * wiring proxy base and keeps it, with the pool number, for subclasses.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.OperatingSystems
{
    [AutoNotifyPropertyChanged]
    public abstract class PoolStatusSummary : WiringSummaryProxy<StorageSystem>
    {
        protected readonly StorageSystem System;
        /// <summary>
        /// Both fields are set only in the constructor.
        /// </summary>
        protected readonly int Pool;

        public PoolStatusSummary(StorageSystem system, int pool) : base(system)
        {
            System = system;
            Pool = pool;
        }
    }
}
