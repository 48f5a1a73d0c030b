/*
 * A marker attribute allowed once on a class and not inherited by subclasses.
 */
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation 
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class EditorIsHiddenFromFinderAttribute : Attribute
    {
    }
}
