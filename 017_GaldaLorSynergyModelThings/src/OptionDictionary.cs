/*
 * Wraps a string-to-string Dictionary and raises a collection-changed event for each mutation that
 * alters it. Writes go through the indexer, Add, Remove, RenameKey, Clear or Inhale, while lookups
 * and enumeration pass straight to the inner dictionary. The event field is excluded from
 * serialization, so a deserialized copy starts with no subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GaldaLor.Synergy.Model.Things {

  [Serializable]
  public class OptionDictionary : IEnumerable<KeyValuePair<string, string>>, INotifyCollectionChanged {

    [field: NonSerialized]
    public event NotifyCollectionChangedEventHandler CollectionChanged;

    readonly Dictionary<string, string> mapping; 

    public OptionDictionary() {
      mapping = new Dictionary<string, string>();
    }

    /// <summary>
    /// A null sequence gives an empty dictionary; otherwise pairs are merged through the indexer,
    /// so a later duplicate key overwrites an earlier one.
    /// </summary>
    public OptionDictionary(IEnumerable<KeyValuePair<string, string>> pairs) : this() {
      if (pairs != null) {
        Inhale(pairs);
      }
    }

    // COMMANDS
    public string this[string key] {
      get { return mapping[key]; }
      set {
        var item = new KeyValuePair<string, string>(key, value);
        // Assigning the value already stored is a no-op with no event; a different value raises
        // Replace with the new and old pairs, and an unseen key raises Add.
        if (mapping.ContainsKey(key)) {
          var old = mapping[key];
          if (old == value) {
            return;
          }

          mapping[key] = value;
          var oldItem = new KeyValuePair<string, string>(key, old);
          OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem));
        } else {
          mapping[key] = value;
          OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }
      }
    }

    public bool ContainsKey(string key) {
      return mapping.ContainsKey(key);
    }

    public void Add(string key, string value) {
      // Unlike the indexer, Dictionary.Add throws on an existing key, and in that case no event is
      // raised.
      mapping.Add(key, value);
      OnCollectionChanged(
        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                             new KeyValuePair<string, string>(key, value)));
    }

    public bool Remove(string key) {
      if (mapping.ContainsKey(key)) {
        // The pair is captured before removal so the Remove event can report the value that was
        // stored.
        KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(key, mapping[key]);
        mapping.Remove(key);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, kvp));
        return true;
      }
      return false;
    }

    /// <summary>
    /// Runs as Remove then Add, so observers get two events; a missing fromKey does nothing, and if
    /// toKey already exists, Add throws after fromKey has been removed.
    /// </summary>
    public void RenameKey(string fromKey, string toKey) {
      if (ContainsKey(fromKey)) {
        string val = this[fromKey];
        Remove(fromKey);
        Add(toKey, val);
      }
    }

    public void Clear() {
      mapping.Clear();
      // Reset carries no item list and is raised even when the dictionary was already empty.
      var e = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
      OnCollectionChanged(e);
    }

    public void Inhale(IEnumerable<KeyValuePair<string, string>> pairs) {
      foreach (var kvp in pairs) {
        this[kvp.Key] = kvp.Value;
      }
    }

    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args) {
      // Copying the delegate keeps the null check and the call on the same subscriber list if
      // another thread unsubscribes in between.
      var temp = CollectionChanged;
      if (temp != null) {
        temp(this, args);
      }
    }

    // QUERIES

    public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
      return mapping.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return mapping.GetEnumerator();
    }

    /// <summary>
    /// Keys and Values are live views of the inner dictionary, not copies.
    /// </summary>
    public ICollection<string> Keys {
      get { return mapping.Keys; }
    }

    public ICollection<string> Values {
      get { return mapping.Values; }
    }

    public bool TryGetValue(string key, out string value) {
      return mapping.TryGetValue(key, out value);
    }


    public int Count {
      get { return mapping.Count; }
    }



    /// <summary>
    /// Returns a new dictionary, so changing it neither affects this object nor raises events.
    /// </summary>
    public Dictionary<string, string> AsDictionary() {
      var dict = new Dictionary<string, string>();

      foreach (var pair in this) {
        dict[pair.Key] = pair.Value;
      }

      return dict;
    }

  }
}
