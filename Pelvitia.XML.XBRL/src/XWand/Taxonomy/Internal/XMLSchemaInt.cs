/*
 * Declares the schema operations that only the processor and data model use. These cover tracking
 * the parent schemas, checking ids and names of schema components, keeping id and name entries for
 * attribute and element declarations, and updating the role and arcrole type maps.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;

	/// <summary>
	/// Operations on an XML Schema that only the processor and the data model use.
	/// </summary>
	public interface XMLSchemaInt : XMLSchema, XBRLDocumentInt
	{
		/// <summary>
		/// The same three parent-schema members appear on LinkbaseInt; there, LinkbaseImpl's
		/// addParentSchema skips a schema already in the list.
		/// </summary>
		void addParentSchema(XMLSchema parentSchema);
		XBRLDocumentList ParentSchemas {get;}
		void removeParentSchema(XMLSchema parentSchema);
		void checkId(string id, bool isRoleType);
		void checkId(string id, bool isRoleType, XMLSchema src, ArrayList path);
		bool isIdUsed(string id, bool isRoleType, XMLSchema src, ArrayList path);
		/// <summary>
		/// Each of these four add methods has a remove method with the same argument type further
		/// down.
		/// </summary>
		void addAttrDeclId(AttrDecl attrDecl);
		void addAttrDeclName(AttrDecl attrDecl);
		void addElementDeclId(ElementDecl elemDecl);
		void addElementDeclName(ElementDecl elemDecl);
		void checkArcroleType(ArcroleType arcroleType, string id);
		void checkAttrDeclId(AttrDecl attrDecl, string id);
		void checkAttrDeclName(AttrDecl attrDecl, string name);
		void checkAttrGroupDecl(AttrGroupDecl group, string name);
		void checkContentType(ContentType type, string name);
		void checkDuplicateArcroleType(ArcroleType arcroleType);
		void checkDuplicateRoleType(RoleType roleType);
		void checkElementDeclId(ElementDecl elemDecl, string id);
		void checkElementDeclName(ElementDecl elemDecl, string name);
		void checkGroupDecl(GroupDecl group, string name);
		void checkNameOfAttrDecl(string name, ArrayList path);
		void checkNameOfAttrGroupDecl(string name, ArrayList path);
		void checkNameOfElemDecl(string name, ArrayList path);
		void checkNameOfGroupDecl(string name, ArrayList path);
		void checkNameOfType(string name, ArrayList path);
		void checkRoleType(RoleType roleType, string id);
		void checkSimpleType(SimpleType type, string name);
		/// <summary>
		/// LinkbaseInXMLSchemaImpl reads properties of these names through XBRLDocumentImpl, not
		/// through this interface, when it builds its base.
		/// </summary>
		XBRLDataProperties DataProperties {get;}
		string getTargetNamespaceOfIncludingSchema_int(System.Collections.ArrayList path);
		int NamespaceNode {get;}
		void removeAttrDeclId(AttrDecl attrDecl);
		void removeAttrDeclName(AttrDecl attrDecl);
		void removeElementDeclId(ElementDecl elemDecl);
		void removeElementDeclName(ElementDecl elemDecl);
		void updateDescendantAndSelfSchemaList(System.Collections.ArrayList path);
		/// <summary>
		/// Takes both the old and the new name of the role type, like updateArcroleTypeMap does for
		/// arcrole types.
		/// </summary>
		void updateRoleTypeMap(RoleType roleType, System.String oldName, System.String newName);
		XBRLValidator Validator {get;}
		void updateArcroleTypeMap(ArcroleType arcroleType, System.String oldName, System.String newName);
	}
}
