namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Factory interface for the various use cases.
    /// </summary>
    public interface IUseCaseFactory
    {
        /// <summary>
        /// Gets the name of the type of use case this factory makes. 
        /// This should be coordinated with the Type field of the use case
        /// as stored in UseCase table of the XML schema for Logic.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Build an IUseCase with default naming.
        /// </summary>
        /// <returns>An IUseCase.</returns>
        IUseCase MakeUseCase();

        /// <summary>
        /// Build an IUseCase with a custom name.
        /// </summary>
        /// <param name="name">the name</param>
        /// <returns>an IUseCase.</returns>
        IUseCase MakeUseCase(string name);
    }
}
