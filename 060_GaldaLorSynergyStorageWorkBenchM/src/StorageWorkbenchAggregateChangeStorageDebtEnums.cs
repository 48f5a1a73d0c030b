using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    #region Port Enums
    /// <summary>
    /// Port Type Enum
    /// </summary>
	public enum PortType
	{
        /// <summary>
        /// Fibre Channel Initiator
        /// </summary>
        [Description("FC Initiator Port")]
        FC_Initiator_Port,
        /// <summary>
        /// SAS Initiator
        /// </summary>
        [Description("SAS Initiator Port")]
        SAS_Initiator_Port,
        /// <summary>
        /// Fibre Channel
        /// </summary>
        [Description("FC Target Port")]
        FC_Target_Port,
        /// <summary>
        /// Ethernet 
        /// </summary>
        [Description("Ethernet Port")]
        Ethernet_Port,
        /// <summary>
        /// Unified Target Adapter (either FC or Ethernet)
        /// </summary>
        [Description("UTA Port")]
        UTA_Port,
    }

	/// <summary>
	/// Port Status Enum
	/// </summary>
	public enum PortStatus
	{
        /// <summary>
        /// Sufficient (Total Ports >= Total Required Ports)
        /// </summary>
        [Description("Sufficient")]
        Sufficient,
        /// <summary>
        /// More SAS Ports Needed (DiskPort < Required SAS Ports)
        /// </summary>
        [Description("More SAS Ports Needed")]
        More_SAS_Ports_Needed,
        /// <summary>
        /// More FC Ports Needed (FCPorts < Required FC Ports)
        /// </summary>
        [Description("More FC Ports Needed")]
        More_FC_Ports_Needed,
        /// <summary>
        /// More FC/SAS Ports Needed (ProtocolIndependentPorts < Required UTA Ports)
        /// This only applies to systems with AltIO Cards (protocolindependentports)
        /// </summary>
        [Description("More FC/SAS Ports Needed")]
        More_FC_SAS_Ports_Needed,
    }
    #endregion //Port Enums

   
    #region Disk Enums
    /// <summary>
    /// Status of the disks in the system
    /// Sufficient - Number of Disks >= 2 for AFF
    /// Over Drive Limit - If engine does not support deduplication/compression feature, then
    ///                    estimated # of disks will be > drive limit.
    ///                    Estimated # of Drives <= Drive Limit (Engine) - includes root drives for AFF.
    /// </summary>
    public enum DiskStatus
    {
        /// <summary>
        /// Sufficient Number of Disks
        /// </summary>
        [Description("Sufficient")]
        Sufficient,
        /// <summary>
        /// Over Engine Drive Limit
        /// </summary>
        [Description("Over Drive Limit")]
        Over_Drive_Limit,
    }

    /// <summary>
    /// Disk Spare Status
    /// </summary>
	public enum DiskSpareStatus 
	{
        /// <summary>
        /// Maximum Spare Ratio
        /// </summary>
		[Description("Maximum Spares")]
		Maximum_Spares,
        /// <summary>
        /// Balanced Spare Ratio (Value should be between Maximum and Miminum Spare Ratio)
        /// </summary>
        [Description("Balanced")]
        Balanced,
        /// <summary>
        /// Minimum Spare Ratio
        /// </summary>
        [Description("Minimum Spares")]
		Minimum_Spares,
        /// <summary>
        /// Insufficient Spares
        /// </summary>
        [Description("Insufficient")]
		Insufficient = 4,
        /// <summary>
        /// Mix of Spares - combination of minimum, maximum, and balanced (Row Spaning is disabled)
        /// </summary>
        [Description("Mixed")]
		Mixed = 8,
    }

	/// <summary>
	/// Whether enough disks exist to form RAID groups at the policy's optimal size.
	/// </summary>
	public enum DiskAssignmentStatus
	{
		/// <summary>
		/// We have enough disks to make optimized raid group by policy
		/// </summary>
		[Description("Sufficient")]
		Sufficient,
		/// <summary>
		/// We don't have enough disks to make optimized raid group by policy.
		/// We need to make it work with the number we had.
		/// </summary>
		[Description("Insufficient")]
		Insufficient
	}
    #endregion //Disk Enums
}
