/*
 * Marks a field that is never to be null (LunDetailsViewModel.selectedUnit). A plain attribute
 * here: the PostSharp check behind it is not woven in this build.
 */
using System;

namespace GaldaLor.Synergy.Core.Aspects
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
