/*
 * Keeps domain objects in memory, keyed by the string form of their identifier, and takes
 * snapshots of the whole store. Add and Remove cast each object to IHaveGloballyUniqueIdentifier,
 * so any other object throws InvalidCastException. Snapshots use BinaryFormatter:
 * SerializeBackingStorage turns the dictionary into bytes, and DeserializeBackingStorage replaces
 * the dictionary outright. The IssuesMementos implementation wraps those bytes in a private
 * Memento so RevertFrom restores the state as it was at IssueMemento. PersistAll creates a memento
 * and discards it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Core.ModelSupport {

  public class SimpleStorageForModels : IStoreObjectsForModels, IEnumerable<object>, IssuesMementos {

    protected  Dictionary<string, object> BackingStorage { get; set; }

    public SimpleStorageForModels () {
      this.BackingStorage = new Dictionary<string, object>();
    }

    public object GetById (string identifier) {
      // An unknown identifier throws KeyNotFoundException.
      return this.BackingStorage[identifier];
    }

    public void Add (object domainObject) {
      IHaveGloballyUniqueIdentifier idObj = (IHaveGloballyUniqueIdentifier) domainObject;
      // Assigning through the indexer means that adding a second object with the same identifier
      // replaces the first instead of throwing.
      this.BackingStorage[idObj.Identifier.ToString()] = domainObject;
    }

    public void Remove (object domainObject) {
      IHaveGloballyUniqueIdentifier idObj = (IHaveGloballyUniqueIdentifier) domainObject;
      // Removing an object that is not stored does nothing.
      this.BackingStorage.Remove(idObj.Identifier.ToString());
    }

    public void PersistAll () { ((IssuesMementos)this).IssueMemento(); }

    public IEnumerator<object> GetEnumerator () {
      return this.BackingStorage.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator () {
      return GetEnumerator();
    }

    public byte[] SerializeBackingStorage () {

      BinaryFormatter formatter = new BinaryFormatter();

      using (MemoryStream stream = new MemoryStream()) {
        // Every stored object must be serializable, or Serialize throws SerializationException.
        formatter.Serialize(stream, this.BackingStorage);
        return stream.GetBuffer();
      }
    }

    /// <summary>
    /// A null binder leaves the formatter's default type resolution in place. The old dictionary is
    /// replaced rather than refilled.
    /// </summary>
    public void DeserializeBackingStorage (byte[] serializedState, SerializationBinder binder = null) {

      BinaryFormatter formatter = new BinaryFormatter();
      formatter.Binder = binder;

      using (MemoryStream stream = new MemoryStream(serializedState)) {
        this.BackingStorage = (Dictionary<string, object>) formatter.Deserialize(stream);
      }
    }

    object IssuesMementos.IssueMemento () { return new Memento(this.SerializeBackingStorage()); }

    /// <summary>
    /// Only mementos produced by IssueMemento work here, because any other object fails the cast to
    /// Memento.
    /// </summary>
    void IssuesMementos.RevertFrom (object memento) {
      this.DeserializeBackingStorage(((Memento)memento).PersistedState);
    }

    private class Memento {
      readonly byte[] persistedState;

      protected internal Memento (byte[] persistedState) {
        this.persistedState = persistedState;
      }

      protected internal byte[] PersistedState { get { return this.persistedState; } }
    }
  }
}
