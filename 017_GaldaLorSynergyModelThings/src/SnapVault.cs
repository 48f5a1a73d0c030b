using System;
using System.Diagnostics.CodeAnalysis;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Concrete object model representing a GaldaLor Snap Vault Relationship.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class SnapVault : SnapshotReplicationRelationship
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SnapVault()
        {
            // A new relationship starts at -1, the unknown change rate, rather than 0. Zero would
            // wrongly report that the data set did not change between updates. Callers must treat
            // negative values as not yet measured and keep them out of any averages, because the
            // valid measured range runs only from 0 to 100.
            ChangeRate = -1;
        }
        
        /// <summary>
        /// Value to indicate how much the data set changed between
        /// updates. 0 means no change; 100 means maximal
        /// change; -1 means the change rate is unknown.
        /// </summary>
        public Double ChangeRate { get; set; }

        /// <summary>
        /// ONTAP doesn't let us name SnapVault relationships. If we need a
        /// description, add a Description field.
        /// </summary>
        [Obsolete("ONTAP doesn't let us name SnapVault relationships. If we need a description, add a Description field.")]
        public string Name { get; set; }

        /// <summary>
        /// Use Source.FullPath
        /// </summary>
        [Obsolete("Use Source.FullPath")]
        public string SrcPath { get { return Source.FullPath; } }

        /// <summary>
        /// Use Destination.FullPath
        /// </summary>
        [Obsolete("Use Destination.FullPath")]
        public string DestPath { get { return Destination.FullPath; } }
    }
}
