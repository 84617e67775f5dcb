using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A named or anonymous type definition (simple type or content type).
	/// </summary>
	public interface DerivedType : AnnotationHolder
	{
		AnnotationList Annotations {get;}
		string BaseLocalName {get;}
		string BaseNamespaceURI {get;}
		string Name {get;set;}
		XMLSchema OwnerXMLSchema {get;}
		void setBase(string namespaceURI, string localName);
		UserAttrList UserAttrs {get;}
		bool isDescendantOrSelfTypeOf(string @namespace, string name);
		bool isDescendantOrSelfTypeOf(string @namespace, string name, HashSetSupport path);
	}
}
