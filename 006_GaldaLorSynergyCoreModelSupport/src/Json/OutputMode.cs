/*
 * Declares OutputMode as a flags enum whose values are distinct bits, so FullJson | TabularJson is
 * a valid combined mode.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// Describes the mode in which JSON is to be serialized. TabularJSON is handled specially.
    /// </summary>
    [Flags]
    public enum OutputMode
    {
        [Description("Normal JSON")] FullJson = 1,
        [Description("Tabular JSON")] TabularJson = 2
    }
}
