/*
 * Enums for user-selectable options. Where a Description attribute is present it gives the display
 * text, which can differ from the member name.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public enum Periods
    {
        [Description("Day(s)")]
        Days,

        [Description("Month(s)")]
	    Month,

        [Description("Year(s)")]
	    Year
    }

    /// <summary>
    /// These members carry no Description attributes, so anything that reads descriptions gets none
    /// and the lowercase member names are the only text.
    /// </summary>
    public enum IGroupOSTypes
    {
        solaris,

        windows,

        hpux,

        aix,

        linux,

        netware,

        vmware,

        openvms,

        xen,
   
        hyper_v
    }

    /// <summary>
    /// These members also have no Description attributes; their values run in order from any = 0 to
    /// ntlm = 4.
    /// </summary>
    public enum ExportPolicyRuleAccessTypes
    {
        any,

        none,

        never,

        krb5,

        ntlm
    }

    public enum SecurityStyles
    {
        [Description("unix")]
        unix,

        [Description("ntfs")]
        ntfs,

        [Description("mixed")]
        mixed,

        [Description("unified")]
        unified
    }

    public enum SnapDrives
    {
        [Description("SnapDrive 5")]
        SnapDrive5,

        [Description("SnapDrive 6")]
        SnapDrive6
    }

    /// <summary>
    /// Values follow declaration order from 0, so reordering members changes their numeric values.
    /// </summary>
    public enum SnapManagers
    {
        [Description("SnapManager for Exchange")]
	    SMForExchange,

	    [Description("SnapManager for SQL Server")]
	    SMForSQLServer,

	    [Description("SnapManager for Oracle")]
	    SMForOracle,

	    [Description("SnapManager for SAP")]
	    SMForSAP,

	    [Description("SnapManager for Sharepoint")]
	    SMForSharepoint,

	    [Description("SnapManager for Hyper-V")]
	    SMForHyperV,

        [Description("SnapManager for Virtual Infrastructure")]
	    SMForVirtualInfra
    }

    public enum ReadReallocOrExtentTypes
    {
        [Description("Off")]
        Off,

        [Description("On")]
        On,

        /// <summary>
        /// The Description supplies the hyphenated text, which a C# identifier cannot contain.
        /// </summary>
        [Description("Space-Optimized")]
        Space_Optimized
    };
}
