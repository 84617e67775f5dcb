namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Kinds of particle of a content model. The E_ names are the older names: E_ELEMENT is an
	/// element reference and E_GROUP_MODEL_GROUP_DEF a local element declaration.
	/// </summary>
	public enum ParticleEnumType
	{
		PARTICLE_TYPE_ELEMENT_DECL = 0x1,
		PARTICLE_TYPE_ELEMENT_REF = 0x2,
		PARTICLE_TYPE_GROUP_REF = 0x3,
		PARTICLE_TYPE_ALL = 0x4,
		PARTICLE_TYPE_CHOICE = 0x5,
		PARTICLE_TYPE_SEQUENCE = 0x6,
		PARTICLE_TYPE_ANY = 0x7,
		E_ELEMENT = PARTICLE_TYPE_ELEMENT_REF,
		E_GROUP_MODEL_GROUP_DEF = PARTICLE_TYPE_ELEMENT_DECL,
		E_MODEL_GROUP_ALL = PARTICLE_TYPE_ALL,
		E_MODEL_GROUP_CHOICE = PARTICLE_TYPE_CHOICE,
		E_MODEL_GROUP_SEQUENCE = PARTICLE_TYPE_SEQUENCE,
	}
}
