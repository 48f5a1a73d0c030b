/*
 * Marks a command class whose [UndoRedo] methods are recorded for undo. A plain attribute here:
 * the aspect is not woven in this build.
 */
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class UndoRedoSupportAttribute : Attribute
    {
    }
}
