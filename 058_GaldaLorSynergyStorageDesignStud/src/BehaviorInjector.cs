/*
 * Abstract base for objects that attach behaviours to a given element, derived from Freezable so
 * XAML can hold them in a FreezableCollection.
 */
using System;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public abstract class BehaviorInjector : Freezable
    {
        public abstract void AddBehaviorsTo(UIElement element);

        protected override Freezable CreateInstanceCore()
        {
            throw new NotImplementedException();
        }
    }
}
