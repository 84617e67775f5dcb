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
		TaxonomySet resolve(string[] xsNsURIs, string[] xsSysIds, string[] lbSysIds);
	}

	/// <summary>
	/// A resolver that is told which document asks and may answer with several taxonomy sets.
	/// </summary>
	public interface TaxonomySetResolverEx2 : TaxonomySetResolver
	{
		TaxonomySet[] resolve(Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentType docType, string nsURI, string sysId,
			string[] xsNsURIs, string[] xsSysIds, string[] lbSysIds);
	}

	/// <summary>
	/// The resolver form for COM clients, which collect the system ids one by one before
	/// resolving.
	/// </summary>
	public interface TaxonomySetResolverForCOM
	{
		void AppendSysId(string sysId);
		void AppendLbId(string lbId);
		TaxonomySet resolve();
	}
}
