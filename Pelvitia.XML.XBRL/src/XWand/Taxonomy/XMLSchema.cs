/*
 * Declares the contract for an XML Schema document in a taxonomy set. Its members fall into
 * families by component kind: create methods, add and remove methods, lookups by name, id or URI,
 * and list properties. It also carries the schema's links to base, included and descendant
 * schemas, the form and block defaults, and per-linkbase annotation and appinfo numbers.
 * Implementers supply each family for every component kind listed.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An XML Schema document of a taxonomy set: its element, attribute, type and group
	/// declarations, role and arcrole types, and the schemas and linkbases it refers to.
	/// </summary>
	public interface XMLSchema : XBRLDocument
	{
		void addArcroleType(ArcroleType arcroleType);
		void addAttrDecl(AttrDecl attrDecl);
		void addAttrGroupDecl(AttrGroupDecl attrGroup);
		/// <summary>
		/// Base schemas are managed through addBaseSchema, removeBaseSchema and BaseSchemas.
		/// Included schemas have their own separate set: addIncludedSchema, removeIncludedSchema,
		/// IncludedSchemas and isIncludedSchema.
		/// </summary>
		void addBaseSchema(XMLSchema schema);
		void addContentType(ContentType dType);
		void addElementDecl(ElementDecl elemDecl);
		void addGroupDecl(GroupDecl group);
		void addIncludedSchema(XMLSchema schema);
		void addRoleType(RoleType roleType);
		void addSimpleType(SimpleType dType);
		ArcroleTypeList ArcroleTypes {get;}
		AttrDeclList AttrDecls {get;}
		AttrGroupDeclList AttrGroupDecls {get;}
		/// <summary>
		/// Each form default is a string with a separate Specified flag, so whether the attribute
		/// is set is held apart from its value. ElementFormDefault follows the same pattern.
		/// </summary>
		string AttributeFormDefault {get;set;}
		bool AttributeFormDefaultSpecified {get;set;}
		XBRLDocumentList BaseSchemas {get;}
		string BlockDefault {get;set;}
		/// <summary>
		/// ComplexTypeNames and SimpleTypeNames are non-generic enumerators, so callers must cast
		/// each Current themselves.
		/// </summary>
		System.Collections.IEnumerator ComplexTypeNames {get;}
		ContentTypeList ContentTypes {get;}
		All createAll();
		Any createAny();
		AnyAttr createAnyAttr();
		Appinfo createAppinfo();
		ArcroleType createArcroleType();
		/// <summary>
		/// The role and arcrole factories take URIs, usedOn and cyclesAllowed as plain strings,
		/// with overloads that add those values one at a time.
		/// </summary>
		ArcroleType createArcroleType(string arcroleURI, string cyclesAllowed);
		ArcroleType createArcroleType(string arcroleURI, string usedOn, string cyclesAllowed);
		AttrDecl createAttrDecl();
		AttrDecl createAttrDecl(string name, string id);
		AttrGroupDecl createAttrGroupDecl();
		AttrGroupDecl createAttrGroupDecl(string name);
		AttrGroupRef createAttrGroupRef();
		AttrGroupRef createAttrGroupRef(AttrGroupDecl attrGroup);
		Choice createChoice();
		ComplexContent createComplexContent();
		ComplexContent createComplexContent(string name);
		ComplexContent createComplexContent(string name, string baseNamespaceURI, string baseLocalName);
		Definition createDefinition();
		ElementDecl createElementDecl();
		ElementDecl createElementDecl(string name, string id);
		ElementRef createElementRef();
		ElementRef createElementRef(ElementDecl elemDecl);
		Enumeration createEnumeration();
		Enumeration createEnumeration(string value_Renamed);
		FractionDigits createFractionDigits();
		FractionDigits createFractionDigits(string value_Renamed);
		GroupDecl createGroupDecl();
		GroupDecl createGroupDecl(string name);
		GroupRef createGroupRef();
		GroupRef createGroupRef(GroupDecl group);
		Length createLength();
		Length createLength(string value_Renamed);
		MaxExclusive createMaxExclusive();
		MaxExclusive createMaxExclusive(string value_Renamed);
		MaxInclusive createMaxInclusive();
		MaxInclusive createMaxInclusive(string value_Renamed);
		MaxLength createMaxLength();
		MaxLength createMaxLength(string value_Renamed);
		MinExclusive createMinExclusive();
		MinExclusive createMinExclusive(string value_Renamed);
		MinInclusive createMinInclusive();
		MinInclusive createMinInclusive(string value_Renamed);
		MinLength createMinLength();
		MinLength createMinLength(string value_Renamed);
		Pattern createPattern();
		Pattern createPattern(string value_Renamed);
		RoleType createRoleType();
		RoleType createRoleType(string roleURI);
		RoleType createRoleType(string roleURI, string usedOn);
		Sequence createSequence();
		SimpleContent createSimpleContent();
		SimpleContent createSimpleContent(string name);
		SimpleContent createSimpleContent(string name, string baseNamespaceURI, string baseLocalName);
		SimpleType createSimpleType();
		SimpleType createSimpleType(string name);
		SimpleType createSimpleType(string name, string baseNamespaceURI, string baseLocalName);
		TotalDigits createTotalDigits();
		TotalDigits createTotalDigits(string value_Renamed);
		UsedOn createUsedOn();
		UsedOn createUsedOn(string namespaceURI, string localName);
		/// <summary>
		/// One overload takes the namespace URI and local name separately, the other a single
		/// expanded name, which is the same form hasUsedOn receives on role type views.
		/// </summary>
		UsedOn createUsedOn(string expandedName);
		WhiteSpace createWhiteSpace();
		WhiteSpace createWhiteSpace(string value_Renamed);
		XSDocumentation createXSDocumentation();
		XBRLDocumentList DescendantAndSelfSchemas {get;}
		ElementDeclList ElementDecls {get;}
		string ElementFormDefault {get;set;}
		bool ElementFormDefaultSpecified {get;set;}
		string FinalDefault {get;set;}
		/// <summary>
		/// The annotation and appinfo numbers are keyed by link type and linkbase, and are read
		/// here and written through setAnnotationNumber and setAppinfoNumber.
		/// </summary>
		int getAnnotationNumber(LinkType linkType, Linkbase wrpLinkbase);
		int getAppinfoNumber(LinkType linkType, Linkbase wrpLinkbase);
		ArcroleType getArcroleTypeByArcroleURI(string arcroleURI);
		AttrDecl getAttrDeclById(string id);
		AttrDecl getAttrDeclByName(string name);
		AttrGroupDecl getAttrGroupDeclByName(string name);
		ContentType getContentTypeByName(string name);
		/// <summary>
		/// Looks up by namespace among the schemas that DescendantAndSelfSchemas lists.
		/// </summary>
		XMLSchema getDescendantOrSelfSchema(string namespace_Renamed);
		ElementDecl getElementDeclById(string id);
		ElementDecl getElementDeclByName(string name);
		GroupDecl getGroupDeclByName(string name);
		RoleType getRoleTypeByRoleURI(string roleURI);
		SimpleType getSimpleTypeByName(string name);
		string getTargetNamespaceOfIncludingSchema();
		GroupDeclList GroupDecls {get;}
		XBRLDocumentList IncludedSchemas {get;}
		bool isComplexContent(string name);
		/// <summary>
		/// System.Boolean is the same type as bool, so the mixed spellings in this interface make
		/// no difference to implementers or callers.
		/// </summary>
		System.Boolean isIncludedSchema(XMLSchema wrpCSchema);
		bool isSimpleContent(string name);
		/// <summary>
		/// Each remove method returns a bool result, unlike the add methods, which return nothing.
		/// </summary>
		bool removeArcroleType(ArcroleType arcroleType);
		bool removeAttrDecl(AttrDecl attrDecl);
		bool removeAttrGroupDecl(AttrGroupDecl attrGroup);
		System.Boolean removeBaseSchema(XMLSchema schema);
		bool removeContentType(ContentType dType);
		System.Boolean removeElementDecl(ElementDecl elemDecl);
		bool removeGroupDecl(GroupDecl group);
		System.Boolean removeIncludedSchema(XMLSchema schema);
		System.Boolean removeRoleType(RoleType roleType);
		bool removeSimpleType(SimpleType dType);
		/// <summary>
		/// A string array, unlike BaseSchemas, which is a document list.
		/// </summary>
		string[] RequiredBaseSchemas {get;}
		RoleTypeList RoleTypes {get;}
		/// <summary>
		/// Writes the number that getAnnotationNumber reads for the same link type and linkbase.
		/// </summary>
		void setAnnotationNumber(LinkType linkType, Linkbase linkbase, int num);
		void setAppinfoNumber(LinkType linkType, Linkbase linkbase, int num);
		System.Collections.IEnumerator SimpleTypeNames {get;}
		SimpleTypeList SimpleTypes {get;}
		string TargetNamespace {get;set;}
		UserAttrList UserAttrs {get;}
		string Version {get;set;}
	}
}
