namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A particle of a content model: an element declaration or reference, a model group, a group reference or a wildcard.
	/// </summary>
	public interface Particle
	{
		int MaxOccurs {get;set;}
		bool MaxOccursSpecified {get;set;}
		int MinOccurs {get;set;}
		bool MinOccursSpecified {get;set;}
		ParticleEnumType ParticleType {get;}
		XMLSchema OwnerXMLSchema {get;}
	}
}
