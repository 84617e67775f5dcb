using System;

namespace Pelvitia.XML.XBRL.XWand.Processor.LRR
{
	using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;

	/// <summary>
	/// A validation rule attached to registered roles; run on a loaded taxonomy set and on an
	/// instance, reporting its findings to the error handler.
	/// </summary>
	public interface LRRValidationRule
	{
		String Name { get; }
		void validate(TaxonomySet taxonomySet, XBRLErrorHandler errHandler);
		void validate(XWand.Instance.Instance instance, XBRLErrorHandler errHandler);
	}
}
