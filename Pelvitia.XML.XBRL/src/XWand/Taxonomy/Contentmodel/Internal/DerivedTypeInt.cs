using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// Operations on a type definition that only the processor and the data model use.
	/// </summary>
	public interface DerivedTypeInt : DerivedType
	{
		int BaseSimpleType {get;}
		void checkFacets();
		SchemaCorpus SchemaCorpus {get;}
	}
}
