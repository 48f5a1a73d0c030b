/*
 * Models a snapshot replication link between two ends, a source and a destination, either of which
 * may be null. The Source and Destination setters store the new end and raise an extended
 * property-changed notification that carries the previous value. ToString renders the pair by
 * their full paths. The Src and Dest properties are kept for compatibility only: their getters
 * return null and their setters throw InvalidOperationException, so callers must reach controller,
 * volume and qtree through Source and Destination.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public abstract class SnapshotReplicationRelationship : BelongsToScenario
    {
	   public override string ToString()
       {
           return string.Format("{0} → {1}",
               SafeGetPath(Source),
               SafeGetPath(Destination)
           );
       }

       /// <summary>
       /// Substitutes a placeholder for an unattached end so ToString never dereferences null; with
       /// Source set and Destination null the result reads "&lt;source path&gt; → (loose)".
       /// </summary>
       private static string SafeGetPath(ITerminateSnapshotReplicationRelationship tip)
       {
           if (null != tip)
           {
               return tip.FullPath;
           }
           else
           {
               return "(loose)";
           }
       }

        #region Attribute workaround support
	   private ITerminateSnapshotReplicationRelationship	_source ;
	   private ITerminateSnapshotReplicationRelationship	_destination ;

	   /// <summary>
	   /// The attribute names the three Src compatibility properties alongside Source, matching the
	   /// ends they refer to.
	   /// </summary>
	   [AlsoNotifyForDerivedProperties("SrcController","SrcVolume", "SrcQtree")]
	   public ITerminateSnapshotReplicationRelationship Source
	   {
		   get
		   {
			   return _source;
		   }

		   set
		   {
			   // The old value is captured before assignment so the notification can report it;
			   // assigning an equal value (by object.Equals, which treats two nulls as equal)
			   // still stores it but raises nothing.
			   var originalValue = _source;
			   _source = value;
			   if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Source", originalValue);
		   }
	   }

	   [AlsoNotifyForDerivedProperties("DestController", "DestVolume", "DestQtree")]
	   public ITerminateSnapshotReplicationRelationship Destination
	   {
		   get
		   {
			   return _destination;
		   }

		   set
		   {
			   var originalValue = _destination;
			   _destination = value;
			   if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Destination", originalValue);
		   }
	   }

	   #endregion

        #region Compatibility support

		/// <summary>
		/// Each compatibility property ignores the real ends: reading always yields null and any
		/// assignment throws.
		/// </summary>
		[Obsolete("Use Source.Controller")]
        public Controller SrcController
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        [Obsolete("Use Source.Volume")]

        public Volume SrcVolume
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        [Obsolete("Use Source.Qtree")]
        public Qtree SrcQtree
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        [Obsolete("Use Destination.Controller")]
        public Controller DestController
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        [Obsolete("Use Destination.Volume")]
        public Volume DestVolume
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        [Obsolete("Use Destination.Qtree")]
        public Qtree DestQtree
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        #endregion

		#region Construction

        protected SnapshotReplicationRelationship()
           : base()
        {
        }

	   #endregion
    }
}
