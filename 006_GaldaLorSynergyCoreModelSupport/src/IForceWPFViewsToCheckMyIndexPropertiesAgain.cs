/*
 * Declares the contracts of the model layer: indexes kept current by predicate, registration of
 * such indexes, a model and the store behind it, undo tracking, mementos and parent links.
 * NotifiesIndexOfChangesToObservableCollection drives IMaintainIndex through Add, Remove,
 * Reconsider and ReconsiderAll and raises INotifyIndexedCollectionChanged.
 */
namespace GaldaLor.Synergy.Core.ModelSupport {
    public interface IForceWPFViewsToCheckMyIndexPropertiesAgain {
        void IssueCarefulGlobalPropertyChangeNotification();
    }

    public interface IHandleIndexRegistrations
    {
        /// <summary>
        /// The result is Lazy, so the indexed collection is built on first access to Value, not at
        /// declaration.
        /// </summary>
        System.Lazy<INotifiableCollection<T>> DeclareIndex<T>(object declarer, System.Predicate<T> criterion) where T : class;
    }

    public interface IHaveParent
    {
        object Parent { get; }
    }

    public interface IMaintainIndex
    {
        void Add(object member);
        bool Remove(object member);
        /// <summary>
        /// Called after any property change of a watched item, so the index can add or drop it by
        /// its criterion.
        /// </summary>
        void Reconsider(object member);
        /// <summary>
        /// Called on a collection reset, when the changed items are not known.
        /// </summary>
        void ReconsiderAll();
        bool Matches(object member);
        void Clear();
        bool Contains(object member);
        int Count { get; }
    }

    public interface IModel : System.Collections.Specialized.INotifyCollectionChanged, System.Collections.Generic.IEnumerable<object>, System.Collections.IEnumerable
    {
        System.Collections.Generic.IEnumerable<T> GetAllOf<T>();
        T GetById<T>(string identifier);
        void Add(object domainObject);
        void Remove(object domainObject);
    }

    public interface INotifyIndexedCollectionChanged
    {
        event System.EventHandler<IndexedCollectionChangedEventArgs> IndexedCollectionChanged;
    }

    public interface IProvideUndo : System.ComponentModel.INotifyPropertyChanged
    {
        void StartTracking();

        void StopTracking();

        void UndoAndStopTracking();

        void UndoOnce();

        void BeginUndoGroup(string changeDescription);

        void EndUndoGroup();

        string DescriptionOfMostRecentChange { get; }

        bool IsTracking { get; }

        bool HasChangesToUndo { get; }

        bool IsInsideUndoGroup { get; }
    }

    public interface IStoreObjectsForModels : System.Collections.Generic.IEnumerable<object>, System.Collections.IEnumerable
    {
        object GetById(string identifier);
        void Add(object domainObject);
        void Remove(object domainObject);
        void PersistAll();
    }

    /// <summary>
    /// Rejects a domain object by throwing; returning normally means it may be stored.
    /// </summary>
    public delegate void ThrowsExceptionsIfTheDomainObjectShouldNotBeStored(object domainObject);

    public interface IWantToRegisterIndexes
    {
        /// <summary>
        /// The registry receives each index as a predicate over T.
        /// </summary>
        void DeclareIndexes(IHandleIndexRegistrations registry);
    }

    public interface IssuesMementos
    {
        object IssueMemento();

        void RevertFrom(object memento);
    }
}
