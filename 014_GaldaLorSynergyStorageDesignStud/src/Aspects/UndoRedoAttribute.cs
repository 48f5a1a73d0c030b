/*
 * Marks a command method whose model changes belong to the undo history. A plain attribute here:
 * the aspect is not woven in this build; CommandWithUndoSupport already runs ExecuteInsideUndoGroup
 * inside one undo group.
 */
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class UndoRedoAttribute : Attribute
    {
    }
}
