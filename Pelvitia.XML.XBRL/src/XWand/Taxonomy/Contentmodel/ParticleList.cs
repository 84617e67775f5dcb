namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of particles.
	/// </summary>
	public interface ParticleList
	{
		Particle get(int index);
		int size();
		/// <summary>The element at the index, as get gives it.</summary>
		Particle get_Renamed(int index) => get(index);
		Particle this[int index] { get { return get(index); } }
	}
}
