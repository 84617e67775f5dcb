/*
 * Wraps the standard Dictionary so that two of its failure cases become quiet. Reading a missing
 * key through the indexer returns the type's default, and Add with a key and a value overwrites a
 * duplicate. Every other member passes straight through to the inner Dictionary.
 */
using System;
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal class ExceptionlessDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Created in the constructor and never replaced. All members delegate to it.
        /// </summary>
        private IDictionary<TKey, TValue> innerDic;
        
        internal ExceptionlessDictionary()
        {
            this.innerDic = new Dictionary<TKey, TValue>();
        }
        
        /// <summary>
        /// This uses the indexer, so a duplicate key replaces the value. Example: Add("a", 1) then
        /// Add("a", 2) leaves Count at 1 and the value 2.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            innerDic[key] = value;
        }
        
        public TValue this[TKey key]
        {
            // A missing key gives default(TValue), which is null for reference types and 0 for
            // int. That result cannot be told apart from a stored default, so use ContainsKey or
            // TryGetValue when the difference matters. A null key still throws from the inner
            // Dictionary.
            get{ 
                TValue val;
                if( ! innerDic.TryGetValue(key, out val) ){
                    return default(TValue);
                }
                return val;
            }
            set{ innerDic[key] = value; }
        }

        public ICollection<TKey> Keys
        {
            get { return innerDic.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return innerDic.Values; }
        }

        public bool ContainsKey(TKey key)
        {
            return innerDic.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            return innerDic.Remove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return innerDic.TryGetValue(key, out value);
        }

        public int Count
        {
            get { return innerDic.Count; }
        }

        public bool IsReadOnly
        {
            get { return innerDic.IsReadOnly; }
        }

        /// <summary>
        /// This goes to the inner Add directly, so unlike the key-value overload, a duplicate key
        /// here throws.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            innerDic.Add(item);
        }

        public void Clear()
        {
            innerDic.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return innerDic.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            innerDic.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return innerDic.Remove(item);
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return innerDic.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerDic.GetEnumerator();
        }

    }
}
