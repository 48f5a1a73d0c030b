/*
 * Marks a member that every derived class must supply (StackMappingListViewModeBase.PortMappingTitle).
 * A plain attribute here: the PostSharp check behind it is not woven in this build, and the C#
 * abstract keyword on the member already enforces it.
 */
using System;

namespace GaldaLor.Synergy.Core.Aspects
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class AbstractAttribute : Attribute
    {
    }
}
