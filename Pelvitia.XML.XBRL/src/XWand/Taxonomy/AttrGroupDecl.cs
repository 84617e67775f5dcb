/*
 * Declares a global attribute group: attribute declarations and group references added one at a
 * time, an optional attribute wildcard, and a settable name; namespace and owner schema are
 * read-only.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// A global attribute group declaration.
	/// </summary>
	public interface AttrGroupDecl : AnnotationHolder
	{
		void addAttrDecl(AttrDecl attrDecl);
		void addAttrGroupRef(AttrGroupRef attrGroupRef);
		AnnotationList Annotations {get;}
		AnyAttr AnyAttr {get;set;}
		AttrDeclList AttrDecls {get;}
		AttrGroupRefList AttrGroupRefs {get;}
		string Name {get;set;}
		string Namespace {get;}
		XMLSchema OwnerXMLSchema {get;}
	}
}
