/*
 * Wraps an existing dictionary behind the IDictionary interface and throws
 * InvalidOperationException from every mutating member. Lookups, counts, enumeration and copying
 * go straight to the wrapped dictionary. The constructor keeps the reference it is given rather
 * than copying entries, so any change the owner makes to that dictionary shows through this
 * wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {

        internal ReadOnlyDictionary(IDictionary<TKey, TValue> backingDict)
        {
            _dict = backingDict;
        }

        public void Add(TKey key, TValue value)
        {
            throw new InvalidOperationException();
        }

        public bool ContainsKey(TKey key)
        {
            return _dict.ContainsKey(key);
        }

        public ICollection<TKey> Keys
        {
            get { return _dict.Keys; }
        }

        public bool Remove(TKey key)
        {
            throw new InvalidOperationException();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dict.TryGetValue(key, out value);
        }

        public ICollection<TValue> Values
        {
            get { return _dict.Values; }
        }

        /// <summary>
        /// The getter reads through the wrapped indexer and then treats a stored null as missing,
        /// throwing KeyNotFoundException with the key's text. So a key mapped to null passes
        /// ContainsKey and TryGetValue (which returns true with null) yet fails here. For a value
        /// type such as bool the null test is never true.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                TValue value = _dict[key];
                if (value == null)
                {
                    throw new KeyNotFoundException(key.ToString());
                }

                return value;
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw new InvalidOperationException();
        }

        public void Clear()
        {
            throw new InvalidOperationException();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _dict.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, Int32 arrayIndex)
        {
            _dict.CopyTo(array, arrayIndex);
        }

        public Int32 Count => _dict.Count;

        /// <summary>
        /// Reports true to match the mutators above, which all throw.
        /// </summary>
        public bool IsReadOnly => true;

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new InvalidOperationException();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_dict).GetEnumerator();
        }

        /// <summary>
        /// Reference to the dictionary passed to the constructor; every read member delegates to
        /// it.
        /// </summary>
        IDictionary<TKey, TValue> _dict;
    }
}
