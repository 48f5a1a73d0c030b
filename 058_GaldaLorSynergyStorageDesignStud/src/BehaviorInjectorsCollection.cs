/*
 * Collection of injectors that watches its own changes. When injectors are added, it calls each
 * one's AddBehaviorsTo with Owner and then asks WPF to re-run command CanExecute checks.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class BehaviorInjectorsCollection : FreezableCollection<BehaviorInjector>, IWeakEventListener
    {
        public BehaviorInjectorsCollection()
        {
            // The collection registers as a weak listener on itself, so its own additions arrive
            // in ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(this, this);
        }

        public UIElement Owner { get; set; }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            var collectionArgs = (NotifyCollectionChangedEventArgs) e;

            switch (collectionArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var injector in collectionArgs.NewItems.Cast<BehaviorInjector>())
                    {
                        // Owner is set by Behavior.GetInjectors. A collection created any other
                        // way passes null here.
                        injector.AddBehaviorsTo(Owner);
                    }
                    // Newly attached behaviours may change which commands can run, so bound
                    // command sources are told to requery CanExecute.
                    CommandManager.InvalidateRequerySuggested();
                    break;
                // Reset and removal do not detach anything. Behaviours already attached by removed
                // injectors stay on the element.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    string.Format("unexpected {0} on {1}", collectionArgs.Action, GetType().Name);
                    break;
            }

            // Returning true tells the weak-event manager the event was handled.
            return true;
        }
    }
}
