/*
 * Wraps a Dictionary<string, string> so that every key is lowercased with ToLower before it is
 * stored or looked up, which makes keys such as "Charset" and "charset" the same entry. Each
 * member that takes a key lowercases it and then forwards the call to the inner dictionary.
 * Enumeration, Keys and CopyTo return the stored lowercased keys, not the caller's spelling.
 */
namespace Caldarel.Equinox.Mime.Collections {
    #region Using Directives

    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    public class CaseInsensitiveStringDictionary : IDictionary<string, string> {
        #region Instance Fields

        /// <summary>
        /// Holds only lowercased keys, because every path that stores or looks up a key lowercases
        /// it first; lookups with any casing of a key therefore still match.
        /// </summary>
        private Dictionary<string, string> _innerDictionary;

        #endregion

        #region Constructors

        public CaseInsensitiveStringDictionary() {
            _innerDictionary = new Dictionary<string, string>();
        }

        #endregion

        #region Instance Methods

        public void Add(string key, string value) {
            // Always save it as lower case to keep a uniform format.
            var id = key.ToLower();
            // Adding "Name" after "name" throws ArgumentException from the inner dictionary, since
            // both become "name"; a null key throws NullReferenceException at ToLower.
            _innerDictionary.Add(id, value);
        }

        public bool ContainsKey(string key) {
            var id = key.ToLower();
            return _innerDictionary.ContainsKey(id);
        }

        public ICollection<string> Keys {
            // Yields the stored lowercased forms, so a key added as "Boundary" appears here as
            // "boundary".
            get { return _innerDictionary.Keys; }
        }

        public bool Remove(string key) {
            var id = key.ToLower();
            return _innerDictionary.Remove(id);
        }

        public bool TryGetValue(string key, out string value) {
            var id = key.ToLower();
            return _innerDictionary.TryGetValue(id, out value);
        }

        public ICollection<string> Values {
            get { return _innerDictionary.Values; }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException when the lowercased key is absent; the setter
        /// adds or overwrites, so setting "A" and then "a" leaves one entry holding the second
        /// value.
        /// </summary>
        public string this[string key] {
            get {
                var id = key.ToLower();
                return _innerDictionary[id];
            }
            set {
                var id = key.ToLower();
                _innerDictionary[id] = value;
            }
        }

        public void Add(KeyValuePair<string, string> item) {
            var id = item.Key.ToLower();
            _innerDictionary.Add(id, item.Value);
        }

        public void Clear() {
            _innerDictionary.Clear();
        }

        public bool Contains(KeyValuePair<string, string> item) {
            var id = item.Key.ToLower();
            // The key match ignores case, but the value comparison is ordinal and case-sensitive,
            // so ("Key", "X") is not contained when "key" maps to "x".
            return _innerDictionary.ContainsKey(id) && _innerDictionary[id] == item.Value;
        }

        /// <summary>
        /// The copied pairs carry the lowercased keys, in the inner dictionary's enumeration order.
        /// </summary>
        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) {
            ((ICollection<KeyValuePair<string, string>>)_innerDictionary).CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return _innerDictionary.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        public bool Remove(KeyValuePair<string, string> item) {
            var id = item.Key.ToLower();
            return _innerDictionary.Remove(id);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"),
         SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
            return _innerDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion
    }
}
