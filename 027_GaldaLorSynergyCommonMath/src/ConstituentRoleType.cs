/*
 * Lists the constituent roles with display texts; OLS is the only member without a Description
 * attribute, so it has no display text to look up.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
    public enum ConstituentRoleType
    {
		// not_constituent
		[Description("not constituent")]
		NotConstituent,
		// namespace
		[Description("namespace constituent")]
		Namespace,
		// data
		[Description("data constituent")]
		Data,
		// ols
		OLS,
		// namespace_mirror
		[Description("namespace mirror constituent")]
        NameSpaceMirror
    }
}
