namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of particles.
	/// </summary>
	public interface ParticleList
	{
		Particle get(int index);
		int size();
	}
}
