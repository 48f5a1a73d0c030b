namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Marks the storage (a volume or a qtree) that a vFiler may take as its root storage.
    /// </summary>
    public interface ICanBeRootStorage
    {
    }
}
