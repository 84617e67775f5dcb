namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy;

	/// <summary>
	/// Supplies an already loaded taxonomy set for the schemas and linkbases an instance or a
	/// schema refers to, so that they are not loaded again. A null answer means none is known.
	/// </summary>
	public interface TaxonomySetResolver
	{
		TaxonomySet resolve(string[] xsSysIds, string[] lbSysIds);
	}

	/// <summary>
	/// A resolver that is also told the namespaces of the schemas.
	/// </summary>
	public interface TaxonomySetResolverEx : TaxonomySetResolver
	{
	}

	/// <summary>
	/// A resolver that is told which document asks and may answer with several taxonomy sets.
	/// </summary>
	public interface TaxonomySetResolverEx2 : TaxonomySetResolver
	{
	}

	/// <summary>
	/// The resolver form for COM clients, which collect the system ids one by one before
	/// resolving.
	/// </summary>
	public interface TaxonomySetResolverForCOM
	{
	}
}
