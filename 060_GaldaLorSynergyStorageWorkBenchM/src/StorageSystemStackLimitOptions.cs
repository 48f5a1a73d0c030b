using System;

using GaldaLor.Synergy.Model.Building;
using DM = GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System.Diagnostics.CodeAnalysis;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
	/// <summary>
	/// Type to record FC loop specific usage for connecting specific shelf type to a controller target FC port
	/// </summary>
	public class StorageSystemStackLimitOptions: BelongsToScenario
	{
		/// <summary>
		/// User-chosen cap on shelves per FC loop, kept beside the per-model minimums so both
		/// travel with the same storage system record.
		/// </summary>
		public int UserExpressedLimitOnShelvesPerFCLoop { get; set; } // where user tells us their preferred FC loop limit
		/// <summary>
		/// User-chosen cap on shelves per SAS stack; the class does not check it against the FC
		/// loop value or the minimums.
		/// </summary>
		public int UserExpressedLimitOnShelvesPerSASStack { get; set; } // where user tells us their preferred SAS stack limit
		/// <summary>
		/// Back reference to the system these options apply to; nothing here keeps it in step with
		/// the system's own shelf list.
		/// </summary>
		public StorageSystem StorageSystem { get; set; }
		
		/// <summary>
		///  When you do primary port, there is a limitation on how many shelves can shipped with it on a specific protocol. 
		///  One or maximum two shelves for fibre channel protocol. Eight shelves for 12G SAS protocol.  
		///  The count is minimum of 1 and protocol based limitation.
		/// </summary>
		public int DS14FCMinimum { get; set; }
		
		/// <summary>
		///  When you do primary port, there is a limitation on how many shelves can shipped with it on a specific protocol.
		///  One or maximum two shelves for fibre channel protocol. Eight shelves for 12G SAS protocol.
		///  The count is minimum of 1 and protocol based limitation.
		/// </summary>
		public int DS14ATMinimum { get; set; }

		/// <summary>
		///  When you do primary port, there is a limitation on how many shelves can shipped with it on a specific protocol.
		///  One or maximum two shelves for fibre channel protocol. Eight shelves for 12G SAS protocol.
		///  The count is minimum of 1 and protocol based limitation.
		/// </summary>
		public int DS4243Minimum { get; set; }

		/// <summary>
		///  When you do primary port, there is a limitation on how many shelves can shipped with it on a specific protocol.
		///  One or maximum two shelves for fibre channel protocol. Eight shelves for 12G SAS protocol.
		///  The count is minimum of 1 and protocol based limitation.
		/// </summary>
		public int DS2246Minimum { get; set; }

		/// <summary>
		///  When you do primary port, there is a limitation on how many shelves can shipped with it on a specific protocol.
		///  One or maximum two shelves for fibre channel protocol. Eight shelves for 12G SAS protocol.
		///  The count is minimum of 1 and protocol based limitation.
		/// </summary>
		public int CabinetMinimum { get; set; }
	}
}
