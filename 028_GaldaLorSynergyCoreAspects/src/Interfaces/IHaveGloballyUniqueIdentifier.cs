namespace GaldaLor.Synergy.Core.Interfaces
{
    /// <summary>
    /// A type identified by a Guid that can be given a fresh one, e.g. after cloning.
    /// </summary>
    public interface IHaveGloballyUniqueIdentifier
    {
        System.Guid Identifier { get; }

        void GetNewIdentifier();
    }
}
