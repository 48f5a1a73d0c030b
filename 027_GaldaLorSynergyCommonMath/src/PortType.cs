/*
 * Describes ports as a bit-flag set in which composite members include the bits of their base
 * kinds. For example, Ethernet is 0x5 and so contains Network, and ISCSI is 0x2000|0x5|0x2, which
 * is 0x2007, so it tests true for both Network and Block. Tests should mask bits or use HasFlag
 * rather than compare for equality. HasFlag(Unknown) is true for every value because Unknown is
 * zero.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
    [Flags]
    public enum PortType
        : int
    {
        [Description("Unknown")]
        Unknown = 0x0,

        [Description("Network")]
        Network = 0x1,

        [Description("Block")]
        Block = 0x2,

        [Description("Ethernet")]
        Ethernet = 0x4 | Network,

        [Description("Fibre Channel")]
        FibreChannel = 0x8 | Block,

        [Description("SAS")]
        SerialAttachedSCSI = 0x10 | Block,

        /// <summary>
        /// SASInitiator works out to 0x52, the same bits as SerialAttachedSCSI | MayBeInitiator.
        /// </summary>
        [Description("SAS initiator")]
        SASInitiator = 0x40 | 0x2 | SerialAttachedSCSI,

        [Description("Target")]
        MayBeTarget = 0X20,

        [Description("Initiator")]
        MayBeInitiator = 0X40,

        [Description("Virtual")]
        IsVirtual = 0x80,

        [Description("Aggregation")]
        AggregatedNetworkPort = 0x100 | IsVirtual | Network,

        [Description("VLAN")]
        VirtualLANPort = 0x200 | IsVirtual | Network,

        [Description("SCSI")]
        SCSI = 0x400 | Block,

        [Description("Optical")]
        Optical = 0x0800,

        [Description("Copper")]
        Copper = 0x1000,

        [Description("iSCSI")]
        ISCSI = 0x2000 | Ethernet | Block,

        [Description("Reserved")]
        Reserved = 0x4000,

        [Description("HA Interconnect")]
        HAInterconnect = 0x8000 | Ethernet,

        [Description("Reserved Ethernet")]
        ReservedEthernet = Reserved | Ethernet,

        [Description("Reserved iSCSI")]
        ReservedISCSI = ISCSI | Reserved,

        [Description("Reserved FC")]
        ReservedFC = Reserved | FibreChannel,

        /// <summary>
        /// FCVI is 0xC00A and shares the 0x8000 bit with HAInterconnect (0x8005), so that bit alone
        /// cannot tell the two apart.
        /// </summary>
        [Description("FC/VI")]
        FCVI = 0x8000 | Reserved | FibreChannel,

        [Description("FC initiator")]
        FCInitiator = FibreChannel | MayBeInitiator,

        [Description("FC target")]
        FCTarget = FibreChannel | MayBeTarget,

        /// <summary>
        /// SAS is 18, which is 0x12, the same value as SerialAttachedSCSI, so converting either one
        /// to text may give either name.
        /// </summary>
        [Obsolete( "Use SerialAttachedSCSI" )][Description("SAS")]
        SAS = 18,

		/// <summary>
		/// CNAPort is 0x6f, which sets the 0x1, 0x2, 0x4, 0x8, 0x20 and 0x40 bits, so
		/// HasFlag(Ethernet) and HasFlag(FibreChannel) are both true.
		/// </summary>
		[Description( "Converged Network Adapter Port" )]
		CNAPort = 0x6f,
    }
}
