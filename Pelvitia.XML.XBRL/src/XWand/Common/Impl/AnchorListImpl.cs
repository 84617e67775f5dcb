namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    using System;
    using System.Collections;

    using Support = Pelvitia.XML.XBRL.Support.Support;

    /// <summary>
    /// The implementation class for AnchorList.
    /// AnchorListImpl serializes (for compatibility,
    /// it uses a serialVersionUID), but since there is an Array List,
    /// the performance deteriorates very much.	
    /// 
    /// Also, in "marshall" and "unmarshall", the result is the same
    /// is performed.
    /// </summary>
    [Serializable]
    public sealed class AnchorListImpl : AnchorList, System.Runtime.Serialization.ISerializable
    {
        //----------------------------------------------------
        // constructors
        //----------------------------------------------------

        /// <summary>
        /// Constructs an AnchorList.
        /// default capacity is 10.
        /// </summary>
        public AnchorListImpl() : this(10)
        {
        }

        /// <summary>
        /// Constructs an AnchorList.
        /// </summary>
        public AnchorListImpl(int cap)
        {
            // The list keeps insertion order and any duplicates, while the set gives contains a
            // fast lookup. Every mutator must update both.
            list = new ArrayList(cap);
            // The set starts with the same capacity as the list.
            m_liSet = new Pelvitia.XML.XBRL.Support.HashSetSupport(cap);
        }

        //----------------------------------------------------
        // public methods
        //----------------------------------------------------

        /// <summary>
        /// Returns a <code>Anchor</code> for specified index.
        /// </summary>
        /// <returns> a <code>Anchor</code>. </returns>
        /// <exception cref="ArgumentOutOfRangeException"> if the index is out of range. </exception>
        public Anchor get(int index)
        {
            // An out-of-range index is reported by ArrayList as ArgumentOutOfRangeException.
            return (Anchor) list[index];
        }

        /// <summary>
        /// Returns the number of <code>Anchor</code>s
        /// in this set.
        /// </summary>
        public int size()
        {
            // The count is taken from the list, so duplicate anchors are counted each time they
            // occur.
            return list.Count;
        }

        /// <summary>
        /// Indicates whether this link state set contains the specified
        /// <code>Anchor</code>.
        /// </summary>
        /// <returns> <code>true</code> if the specified element is already in
        /// this set, <code>false</code> otherwise. </returns>
        public bool contains(Anchor ld)
        {
            // when it is deserialized
            initLiSetIfNeeded();

            // The set is consulted rather than the list, which requires initLiSetIfNeeded to have
            // rebuilt it after deserialization.
            return m_liSet.Contains(ld);
        }

        /// <summary>
        /// Adds the specified <code>Anchor</code> to the end of this list.
        /// </summary>
        /// <returns> <code>true</code> if this collection changed
        /// as a result of the call; <code>false</code> otherwise. </returns>
        public bool add(Anchor ld)
        {
            // when it is deserialized.
            initLiSetIfNeeded();

            // arraylist(i)~
            bool result = list.Add(ld) >= 0;

            // hashset(O(1))~
            m_liSet.Add(ld);

            // ArrayList.Add returns the new index, which is never negative, so this result is
            // always true.
            return result;
        }

        /// <summary>
        /// Add the specified <code>Anchor</code> to the specified position of this list.
        /// </summary>
        /// <returns> nothing. </returns>
        public void add(int index, Anchor ld)
        {
            // when it is deserialized.
            initLiSetIfNeeded();

            // Insert throws on an index outside 0 to Count. In that case the set is not touched.
            list.Insert(index, ld);
            m_liSet.Add(ld);
        }

        /// <summary>
        /// Removes the specified <code>Anchor</code> from the list.
        /// </summary>
        /// <returns> <code>true</code> if elements is matched and removed from
        /// this vector, <code>false</code> otherwise. </returns>
        public bool remove(Anchor ld)
        {
            // when it is deserialized.
            initLiSetIfNeeded();

            // mocifies arraylist.
            bool result = Pelvitia.XML.XBRL.Support.CollectionsManager.Remove(list, ld);

            // If contains it in the list,
            // it remains in a set not being deleted.
            if (result && !list.Contains(ld))
            {
                // The anchor leaves the set only when its last copy has left the list. For
                // example, if the list holds A twice, the first remove keeps A in the set.
                m_liSet.Remove(ld);
            }

            return result;
        }

        /// <summary>
        /// Returns the first position of the specified <code>Anchor</code>.
        /// </summary>
        /// <returns> an position in the list. </returns>
        public int indexOf(Anchor ld)
        {
            // Index lookup uses the list because the set does not record positions.
            return list.IndexOf(ld);
        }

        /// <summary>
        /// Converts this collection into a human-readable string.
        /// </summary>
        public override string ToString()
        {
            return list.ToString();
        }

        //----------------------------------------------------
        // protected methods (or private)
        //----------------------------------------------------

        /// <summary>
        /// If list != null
        /// and m_liSet == null ,then rebuilds m_liSet
        /// </summary>
        private void initLiSetIfNeeded()
        {
            // The set is not serialized, so after deserialization it is null and is rebuilt here
            // from the list on first use.
            if (m_liSet == null && list != null)
            {
                // Re-adding every list element gives a set that matches the list. A duplicate
                // collapses to one entry.
                m_liSet = new Pelvitia.XML.XBRL.Support.HashSetSupport(list.Count);
                for (int i = 0, limit = list.Count; i < limit; i++)
                {
                    m_liSet.Add(list[i]);
                }
            }
        }

        //----------------------------------------------------
        // instance variables
        //----------------------------------------------------

        /// <summary>
        /// The array list.
        /// </summary>
        private ArrayList list;

        /// <summary>
        /// A cache to make contains perform faster.
        /// m_liSet and list are just maintained.
        /// it being that m_liSet does not become a thread safe,
        /// a Vector is not used by list either.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Support.SetSupport m_liSet;
        //----------------------------------------------------
        //  methods
        //----------------------------------------------------
        /// <summary>
        /// m_liSet transitory
        /// list serialization
        /// ( list all the above, the Anchor is Serializble, so it does not matter)
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo stream, System.Runtime.Serialization.StreamingContext context)
        {
            // Only the serializable fields are written. The set is NonSerialized and is rebuilt
            // lazily from the list.
            Support.DefaultWriteObject(stream, context, this);
        }

        private AnchorListImpl(System.Runtime.Serialization.SerializationInfo stream, System.Runtime.Serialization.StreamingContext context)
        {
            // After this runs, m_liSet is null until the first call to contains, add or remove.
            Support.DefaultReadObject(stream, context, this);
        }
    }
}
