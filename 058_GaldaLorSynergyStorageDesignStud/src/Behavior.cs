/*
 * Gives any UIElement an attached, read-only collection of behaviour injectors. GetInjectors
 * creates the collection lazily on first access, with Owner set to that element, and returns the
 * same instance afterwards.
 */
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class Behavior
    {
        /// <summary>
        /// Registered under the name "InjectorsInternal". Writes go through this key, and reads go
        /// through InjectorsProperty.
        /// </summary>
        public static readonly DependencyPropertyKey InjectorsPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("InjectorsInternal", typeof (BehaviorInjectorsCollection),
                                                        typeof (Behavior),
                                                        new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty InjectorsProperty = InjectorsPropertyKey.DependencyProperty;

        public static BehaviorInjectorsCollection GetInjectors(UIElement owner)
        {
            // The first call creates and stores the collection, and later calls find it. Injectors
            // added in several places therefore accumulate in one collection.
            return GetExistingInjectorsCollection(owner) ?? CreateNewInjectorsCollection(owner);
        }

        private static BehaviorInjectorsCollection GetExistingInjectorsCollection(UIElement owner)
        {
            return owner.GetValue(InjectorsProperty) as BehaviorInjectorsCollection;
        }

        private static BehaviorInjectorsCollection CreateNewInjectorsCollection(UIElement owner)
        {
            // Owner is set before the collection is stored or filled. Its add handler passes Owner
            // to each injector, and would pass null without it.
            var collection = new BehaviorInjectorsCollection() {Owner = owner};
            SetInjectors(owner, collection);
            return collection;
        }

        private static void SetInjectors(UIElement owner, BehaviorInjectorsCollection behavior)
        {
            owner.SetValue(InjectorsPropertyKey, behavior);
        }
    }
}
