/*
 * Lists kinds of vserver with lowercase display texts; cluster is marked obsolete in favour of
 * data.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	public enum VServerType
	{
		// Data
		[Description("data")]
		data,
		// Node
		[Description("node")]
		node,
		// Admin
		[Description("admin")]
		admin,
		// Cluster
		[Obsolete("use VServerType.data")]
		[Description("cluster")]
		cluster
	}
}
