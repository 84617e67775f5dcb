/*
 * Holds the particles of a content model in insertion order in an ArrayList that is made on the
 * first add; until then the reads answer as if the list were empty, except get, which throws.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A list of particles. The backing list is created on the first add, so an empty list costs
	/// no storage.
	/// </summary>
	[Serializable]
	public sealed class ParticleListImpl : ParticleList
	{
		private ArrayList list;
		/// <summary>
		/// Initial capacity of the backing list when the first add creates it; a negative value
		/// makes that first add throw.
		/// </summary>
		internal int m_cap;

		public ParticleListImpl() : this(4)
		{
		}

		public ParticleListImpl(int cap)
		{
			this.m_cap = cap;
		}

		public Particle get(int index)
		{
			if (list == null)
				throw new ArgumentOutOfRangeException();
			return (Particle) list[index];
		}

		public int size()
		{
			return list == null ? 0 : list.Count;
		}

		public bool contains(Particle ld)
		{
			return list != null && list.Contains(ld);
		}

		public bool add(Particle ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			// ArrayList.Add returns the new index, so the result is true whenever the add does not
			// throw.
			return list.Add(ld) >= 0;
		}

		public void add(int index, Particle ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			list.Insert(index, ld);
		}

		public bool remove(Particle ld)
		{
			return list != null && CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Particle ld)
		{
			return list == null ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			return list == null ? base.ToString() : list.ToString();
		}
	}
}
