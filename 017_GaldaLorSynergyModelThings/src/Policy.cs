using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// A policy describes the desired characteristics of the things in its scope.
    /// 
    /// Policies may optionally be associated with a storage system.
    /// </summary>
    [Serializable]
    public abstract class Policy : BelongsToScenario
    { 
	   #region Aspect support

	   private StorageSystem			_storageSystem ;

	   public StorageSystem StorageSystem
	   {
		   get
		   {
			   return _storageSystem;
		   }

		   set
		   {
			   _storageSystem = value;
		   }
	   }
	   #endregion
	   
	   #region Cloneable support

	   /// <summary>
	   /// Shallow copy with its own identifier. It is detached from any scenario and storage
	   /// system, so the caller must attach it again.
	   /// </summary>
	   public virtual Policy Clone()
	   {
           Policy clone = (Policy)this.MemberwiseClone();
	      	      
           // Make sure that we've got no references to the original's
		   // scenario or explicit storage system.

           ResetClonePointers(clone);

		   ((IHaveGloballyUniqueIdentifier)clone).GetNewIdentifier();
		   return clone;
	   }

	   /// <summary>
	   /// Clears the clone's Model and StorageSystem so the copy no longer points at the original's
	   /// scenario or system. A MemberwiseClone copy would otherwise still share both references.
	   /// </summary>
	   private static void ResetClonePointers(Policy clone)
	   {
		   clone.Model = null;
		   clone.StorageSystem = null;
	   }

	   #endregion

	   #region Construction

		protected Policy()
        {
        }

	   #endregion
    }
}
