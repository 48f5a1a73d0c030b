/*
 * Defines what every use case exposes: a name, a type, a nominal size in TiB, the provisioning
 * options that fan out to its workloads, and a target version string. It also yields atomic
 * workloads year by year, and change notification lets owners react to edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// An interface for a use case. 
    /// </summary>
    public interface IUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// The nominal size of this use case. The sum of this, and all of its children, should be the nominal size of all possible datastores. Units of TiB.
        /// </summary>
        decimal NominalSize_TiB { get; }

        /// <summary>
        /// The workload provisioning options for this use case. This variable tells us what the customer wants to do about snapshots, mirroring,
        /// things of that nature.
        /// </summary>
        UseCaseProvisioningOptions WorkloadProvisioningOptions { get; set; }

        /// <summary>
        /// Gets or sets the name of the use case.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the use case.
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// yearsSincePurchase follows the IAtomicWorkload convention: a partly elapsed year counts
        /// as the next whole year, and 0 marks a workload that is not yet in the infrastructure.
        /// </summary>
        IEnumerable<IAtomicWorkload> YieldAtomicWorkloadsForYear(int yearsSincePurchase);
        
        /// <summary>
        /// Gets or sets the data ontap version that the workload should create the solution for. 
        /// </summary>
        string DataOntapVersion { get; set; }
    }
}
