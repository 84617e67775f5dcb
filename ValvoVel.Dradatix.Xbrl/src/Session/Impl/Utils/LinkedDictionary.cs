/*
 * Keeps key-value pairs in insertion order. A hash dictionary maps each key to its node in a
 * linked list, so lookup, insert and removal avoid scanning, while enumeration, Keys, Values and
 * CopyTo follow the list. Clear and Remove update both structures together. The indexer setter is
 * the one place where entries are created, and Add checks for duplicates before calling it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /// <summary>
    /// A dictionary that keeps its entries in insertion order, as Java's LinkedHashMap does. Like
    /// LinkedHashMap.get, the indexer returns the default value for a key that is not present,
    /// and setting an existing key keeps its place in the order.
    /// </summary>
    public class LinkedDictionary<K, V> : IDictionary<K, V>
    {
        /// <summary>
        /// Each value is the list node that holds the entry itself, so removing a key unlinks it
        /// without searching the list.
        /// </summary>
        private readonly Dictionary<K, LinkedListNode<KeyValuePair<K, V>>> nodes;
        private readonly LinkedList<KeyValuePair<K, V>> order = new LinkedList<KeyValuePair<K, V>>();

        public LinkedDictionary() : this(0) { }

        public LinkedDictionary(int capacity)
        {
            nodes = new Dictionary<K, LinkedListNode<KeyValuePair<K, V>>>(capacity);
        }

        public V this[K key]
        {
            // A missing key yields default(V) rather than throwing, so null or 0 can mean either
            // absent or stored. TryGetValue tells the two apart.
            get { return nodes.TryGetValue(key, out var node) ? node.Value.Value : default(V); }
            set
            {
                // Replacing the pair inside the existing node keeps its position. Example: after
                // a=1 and b=2, setting a=3 still enumerates a first.
                if (nodes.TryGetValue(key, out var node))
                    node.Value = new KeyValuePair<K, V>(key, value);
                else
                    nodes[key] = order.AddLast(new KeyValuePair<K, V>(key, value));
            }
        }

        public ICollection<K> Keys
        {
            // Keys and Values build new List snapshots in order, so changing the returned
            // collection leaves the dictionary untouched.
            get { var keys = new List<K>(order.Count); foreach (var e in order) keys.Add(e.Key); return keys; }
        }

        public ICollection<V> Values
        {
            get { var values = new List<V>(order.Count); foreach (var e in order) values.Add(e.Value); return values; }
        }

        public int Count { get { return order.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(K key, V value)
        {
            if (nodes.ContainsKey(key))
                throw new ArgumentException("An item with the same key has already been added: " + key);
            this[key] = value;
        }

        public void Add(KeyValuePair<K, V> item) { Add(item.Key, item.Value); }

        public void Clear() { nodes.Clear(); order.Clear(); }

        public bool Contains(KeyValuePair<K, V> item)
        {
            return nodes.TryGetValue(item.Key, out var node) && EqualityComparer<V>.Default.Equals(node.Value.Value, item.Value);
        }

        public bool ContainsKey(K key) { return nodes.ContainsKey(key); }

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) { order.CopyTo(array, arrayIndex); }

        public bool Remove(K key)
        {
            // This overload hands back the removed node, so the same node can be unlinked from the
            // order list.
            if (!nodes.Remove(key, out var node)) return false;
            order.Remove(node);
            return true;
        }

        /// <summary>
        /// Removes only when both the key and the value match, with values compared by the default
        /// equality comparer.
        /// </summary>
        public bool Remove(KeyValuePair<K, V> item) { return Contains(item) && Remove(item.Key); }

        public bool TryGetValue(K key, out V value)
        {
            bool found = nodes.TryGetValue(key, out var node);
            value = found ? node.Value.Value : default(V);
            return found;
        }

        /// <summary>
        /// Adding or removing entries during enumeration makes the list enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() { return order.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
