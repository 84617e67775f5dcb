/*
 * Declares the contract of a schema element declaration: its XML Schema attributes, the XBRL
 * balance and periodType, type and substitution group set from a namespace and local name pair,
 * read-only flags that classify the concept (item, tuple, numeric, monetary and others), and label
 * lookup by role and language.
 */
using Pelvitia.XML.XBRL.Support;
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// An element declaration of an XML Schema; global item and tuple declarations are the
	/// concepts that links and instance facts refer to.
	/// </summary>
	public interface ElementDecl : Particle, Anchor, AnnotationHolder
	{
		bool Abstract {get;set;}
		bool AbstractSpecified {get;set;}
		AnnotationList Annotations {get;}
		string Balance {get;set;}
		string BaseURI {get;set;}
		string Block {get;set;}
		bool canSetAttribute(String namespace_Renamed, String name);
		bool canSubstituteElement(String namespace_Renamed, String name);
		bool canSubstituteElement(String namespace_Renamed, String name, HashSetSupport path);
		ContentType ContentType {get;set;}
		string Default {get;set;}
		XSDocumentationList Documentations {get;}
		string Final {get;set;}
		string Fixed {get;set;}
		string Form {get;set;}
		bool FractionItemDecl {get;}
		bool hasDescendantOrSelfTypeOf(String namespace_Renamed, String name);
		string Id {get;set;}
		Label getStandardLabel(string lang);
		Label getLabel(string resRole, string lang);
		bool ItemDecl {get;}
		bool MonetaryItemDecl {get;}
		string Name {get;set;}
		string Namespace {get;}
		bool Nillable {get;set;}
		bool NillableSpecified {get;set;}
		bool NumericItemDecl {get;}
		/// <summary>
		/// Particle also declares OwnerXMLSchema; a single public property in an implementing class
		/// satisfies both.
		/// </summary>
		XMLSchema OwnerXMLSchema {get;}
		bool PartDecl {get;}
		string PeriodType {get;set;}
		string Prefix {get;}
		bool PureItemDecl {get;}
		bool QNameItemDecl {get;}
		/// <summary>
		/// The substitution group and the type are set through methods taking a namespace and local
		/// name, while their two parts are read back through separate properties.
		/// </summary>
		void setSubstitutionGroup(String namespaceURI, String localName);
		void setType(String namespaceURI, String localName);
		bool SharesItemDecl {get;}
		SimpleType SimpleType {get;set;}
		string SubstitutionGroupLocalName {get;}
		string SubstitutionGroupNamespaceURI {get;}
		bool TupleDecl {get;}
		string TypeLocalName {get;}
		string TypeNamespaceURI {get;}
		UserAttrList UserAttrs {get;}
	}
}
