using GaldaLor.Synergy.Model.Things.Interfaces;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Represents an object that has a relative path, indicating its position within its parent hierarchy.
    /// </summary>
    public interface IHavePath
    {
        /// <summary>
        /// Gets / Sets the relative path from the parent
        /// </summary>
        string RelativePath { get; set; }

        /// <summary>
        /// Gets the parent of the current IHavePath object
        /// </summary>
        IContainObjectsWithRelativePaths PathParent { get; }

        /// <summary>
        /// Gets the FQP for this Thing.
        /// If empty, the item is an orphan and is not in a path.
        /// </summary>
        string FullPath { get; }
    }
}
