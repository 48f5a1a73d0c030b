namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Accessibility of a generated property accessor.
    /// </summary>
    public enum AccessModifier
    {
        Public,
        Private
    }
}
