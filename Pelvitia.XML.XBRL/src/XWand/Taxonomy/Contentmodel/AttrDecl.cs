/*
 * Declares an attribute declaration, mostly as strings; its reference and its type are each set as
 * a namespace URI and local name pair.
 */
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An attribute declaration.
	/// </summary>
	public interface AttrDecl : AnnotationHolder
	{
		AnnotationList Annotations {get;}
		System.String Default {get;set;}
		System.String Fixed {get;set;}
		System.String Form {get;set;}
		System.String Id {get;set;}
		System.String Name {get;set;}
		System.String Namespace {get;}
		XMLSchema OwnerXMLSchema {get;}
		System.String Prefix {get;}
		System.String RefLocalName {get;}
		System.String RefNamespaceURI {get;}
		/// <summary>
		/// The reference is set as one pair and read back through RefNamespaceURI and RefLocalName.
		/// </summary>
		void setRef(System.String namespaceURI, System.String localName);
		/// <summary>
		/// The type name is set as one pair and read back through TypeNamespaceURI and
		/// TypeLocalName.
		/// </summary>
		void setType(System.String namespaceURI, System.String localName);
		SimpleType SimpleType {get;set;}
		System.String TypeLocalName {get;}
		System.String TypeNamespaceURI {get;}
		/// <summary>
		/// Use has its own UseSpecified flag.
		/// </summary>
		System.String Use {get;set;}
		bool UseSpecified {get;set;}
	}
}
