/*
 * Adds to DerivedType the attributes of a complex type, an optional attribute wildcard and an
 * Extension flag.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A complex type definition.
	/// </summary>
	public interface ContentType : DerivedType
	{
		void addAttrDecl(AttrDecl attrDecl);
		void addAttrGroupRef(AttrGroupRef attrGroupRef);
		AnyAttr AnyAttr {get;set;}
		AttrDeclList AttrDecls {get;}
		AttrGroupRefList AttrGroupRefs {get;}
		bool Extension {get;set;}
		/// <summary>
		/// Tells simple content from complex content.
		/// </summary>
		ContentTypeType getContentType();
	}
}
