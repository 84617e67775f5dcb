using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy;

	/// <summary>
	/// Operations on an element declaration that only the processor and the data model use.
	/// </summary>
	public interface ElementDeclInt : ElementDecl
	{
		int ElementNode {get;}
		bool Finalized {get;}
		bool hasUserAttrs();
		bool isItemDecl(HashSetSupport path);
		bool isPartDecl(HashSetSupport path);
		bool isTupleDecl(HashSetSupport path);
		LinkList OwnerRelationLinks {get;}
		String validate(String str, Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap nsPrefixMap);
	}
}
