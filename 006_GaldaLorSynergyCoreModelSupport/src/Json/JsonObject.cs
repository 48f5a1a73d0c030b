/*
 * A JSON object: string keys, in ordinal key order so that metadata keys such as _id and _type lead
 * the lower-cased field names, with values that are JSON primitives, JsonObject or JsonArray.
 * Members can also be read and written dynamically (json.name), and ToString gives the JSON text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    public class JsonObject : DynamicObject, IDictionary<string, object>
    {
        private readonly SortedDictionary<string, object> members = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

        public object this[string key]
        {
            get { return members[key]; }
            set { members[key] = value; }
        }

        public ICollection<string> Keys
        {
            get { return members.Keys; }
        }

        public ICollection<object> Values
        {
            get { return members.Values; }
        }

        public int Count
        {
            get { return members.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string key, object value)
        {
            members.Add(key, value);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            members.Add(item.Key, item.Value);
        }

        public bool ContainsKey(string key)
        {
            return members.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return members.Remove(key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return members.TryGetValue(key, out value);
        }

        public void Clear()
        {
            members.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            return ((ICollection<KeyValuePair<string, object>>)members).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            members.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return ((ICollection<KeyValuePair<string, object>>)members).Remove(item);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return members.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return members.GetEnumerator();
        }

        /// <summary>
        /// A missing member reads as null, as an absent property does in JSON.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            members.TryGetValue(binder.Name, out result);
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            members[binder.Name] = value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return members.Keys;
        }

        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }
}
