namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.ComponentModel;

    /// <summary>
    /// Interface for atomic workloads
    /// </summary>
    public interface IAtomicWorkload : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the workload name.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Gets the workload type.
        /// </summary>
        string Type { get; }
                
        /// <summary>
        /// Gets the use case of this workload.
        /// </summary>
        IUseCase UseCase { get; }

        /// <summary>
        /// Gets the number of years since the purchase of the initial infrastructure for this workload.
        /// If we buy infrastructure in the middle of the year, take the year to be equal to floor(years) + 1.
        /// Years of 0 means the workload doesn't exist in the infrastructure. This is used for when we want
        /// to amortize costs over a period of 4 years on systems that were purchased in the middle of the year.
        /// </summary>
        int YearsSincePurchase { get; }

        /// <summary>
        /// Gets the data size required to store this workload.
        /// </summary>
        decimal DataSize_GiB { get; }
    }
}
