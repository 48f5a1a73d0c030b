/*
 * Relays IndexedCollectionChanged events from sources to listeners through WeakEventManager, which
 * holds listeners weakly so a subscribed index does not keep them alive. AddListener and
 * RemoveListener go through one manager per thread, created on first use. The base class calls
 * StartListening when a source gets its first listener and StopListening when it loses its last,
 * and DeliverEvent hands each event to every live listener's ReceiveWeakEvent along with this
 * manager's type.
 */
using System;
using System.Windows;

namespace GaldaLor.Synergy.Core.ModelSupport
{

    /// <summary>
    /// Different objects can listen to a same index.
    /// Do not use it across service/process boundaries because of its use of weak events.
    /// </summary>
    public class IndexedCollectionChangedEventManager : WeakEventManager
    {

        #region Class Methods

        public static void AddListener(INotifyIndexedCollectionChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(INotifyIndexedCollectionChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Return the current manager or make a new one.
        /// </summary>
        private static IndexedCollectionChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(IndexedCollectionChangedEventManager);
                var manager = (IndexedCollectionChangedEventManager)GetCurrentManager(managerType);
                // Registering the new manager before returning makes later calls on this thread
                // reuse it.
                if (manager == null)
                {
                    manager = new IndexedCollectionChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }

        /// <summary>
        /// The source holds a strong reference only to this manager's handler; listeners stay
        /// weakly held.
        /// </summary>
        protected override void StartListening(object source)
        {
            ((INotifyIndexedCollectionChanged) source).IndexedCollectionChanged 
                += IndexedCollectionChanged;
        }

        protected override void StopListening(object source)
        {
            ((INotifyIndexedCollectionChanged) source).IndexedCollectionChanged 
                -= IndexedCollectionChanged;
        }

        protected void IndexedCollectionChanged(object sender, EventArgs args)
        {
            DeliverEvent(sender, args);
        }

        #endregion

    }

}
