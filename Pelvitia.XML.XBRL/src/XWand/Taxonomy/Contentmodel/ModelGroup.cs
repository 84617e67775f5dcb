namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A model group (all, choice or sequence).
	/// </summary>
	public interface ModelGroup : Particle
	{
		void addParticle(Particle particle);
		ParticleList Particles {get;}
		ParticleList ParticlesEx {get;}
	}
}
