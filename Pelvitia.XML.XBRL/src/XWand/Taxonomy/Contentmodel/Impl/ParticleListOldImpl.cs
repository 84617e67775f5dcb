using System;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// The particles of a model group as the older interface (Particles) gives them: a read-only
	/// view of the group's list.
	/// </summary>
	[Serializable]
	public sealed class ParticleListOldImpl : ParticleList
	{
		private readonly ParticleListImpl m_list;

		public ParticleListOldImpl(ParticleListImpl list)
		{
			m_list = list;
		}

		public Particle get(int index)
		{
			return m_list.get(index);
		}

		public int size()
		{
			return m_list.size();
		}

		public bool contains(Particle particle)
		{
			return m_list.contains(particle);
		}

		public int indexOf(Particle particle)
		{
			return m_list.indexOf(particle);
		}
	}
}
