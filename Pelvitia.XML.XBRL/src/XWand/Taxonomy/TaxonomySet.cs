/*
 * Declares what a caller can do with a loaded taxonomy set: register and remove primary schemas
 * and linkbases, create new taxonomy objects through factory methods, query root relation links by
 * link type with optional role, arcrole and filter narrowing, and look up role types and element
 * declarations. Calculation, definition and presentation links each have dedicated methods
 * alongside the generic LinkType-based ones, while label and reference links are reached as single
 * LabelLink and ReferenceLink objects.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.User;
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A discoverable taxonomy set: the schemas and linkbases loaded together.
	/// </summary>
	public interface TaxonomySet
	{
		void addPrimaryLinkbase(LinkType linkType, Linkbase linkbase);
		void addPrimarySchema(XMLSchema schema);
		void addRootCalculationLink(CalculationLink link);
		void addRootDefinitionLink(DefinitionLink link);
		void addRootPresentationLink(PresentationLink link);
		/// <summary>
		/// The LinkType-based add, remove and query methods cover relation links through one
		/// signature per operation; UserRelationLink has its own separate add, remove and list
		/// members.
		/// </summary>
		void addRootRelationLink(LinkType linkType, RelationLink link);
		void addRootUserRelationLink(UserRelationLink link);
		XBRLDocumentList AllSchemas {get;}
		CalculationLink createCalculationLink();
		CalculationLink createCalculationLink(ElementDecl elemDecl);
		DefinitionLink createDefinitionLink();
		DefinitionLink createDefinitionLink(ElementDecl elemDecl);
		Label createLabel();
		/// <summary>
		/// String is System.String, the same type as string, so these signatures need the using
		/// System directive above.
		/// </summary>
		Label createLabel(String labelValue, String lang);
		Linkbase createLinkbase();
		Linkbase createLinkbase(String sysId);
		Linkbase createLinkbase(bool embedDefaultNs);
		Part createPart();
		Part createPart( String namespaceURI, String localName, String value_);
		PresentationLink createPresentationLink();
		PresentationLink createPresentationLink(ElementDecl elemDecl);
		Reference createReference();
		RelationLink createRelationLink(LinkType linkType);
		RelationLink createRelationLink(LinkType linkType, Anchor anchor);
		UnresolvedAnchor createUnresolvedAnchor();
		UnresolvedAnchor createUnresolvedAnchor(String sysId, String fid);
		UserRelationLink createUserRelationLink();
		UserRelationLink createUserRelationLink(Anchor userAnchor);
		UserResource createUserResource();
		UserResource createUserResource( String namespaceURI, String localName);
		XMLSchema createXMLSchema();
		XMLSchema createXMLSchema(String sysId, String namespace_);
		XMLSchema createXMLSchema(bool embedDefaultNs);
		XBRLDocumentList getAllLinkbases(LinkType linkType);
		ElementDecl getElementDecl(String namespace_, String name);
		XBRLDocumentList getPrimaryLinkbases(LinkType linkType);
		RelationLink getRelationLinkByAnchor(LinkType linkType, Anchor anchor);
		RelationLink getRelationLinkByAnchor(LinkType linkType, Anchor anchor, RelationLinkFilter filter, String role, String arcrole);
		ResourceLink getResourceLink(LinkType linkType);
		/// <summary>
		/// Returns a list rather than one RoleType because a role URI may be defined by several
		/// schemas; AbstractRoleTypeImpl.s_equals treats such definitions as equivalent when URI,
		/// definitions and usedOns match.
		/// </summary>
		RoleTypeList getRoleTypesByRoleURI(String roleURI);
		RoleTypeList getRoleTypesByRoleURI(String roleURI, XMLSchema[] supSchemas);
		/// <summary>
		/// Root link queries take role and arcrole as strings; the overloads with a
		/// RelationLinkFilter add a filter as the first narrowing argument.
		/// </summary>
		LinkList getRootCalculationLinks( String role, String arcrole);
		LinkList getRootPresentationLinks( String role, String arcrole);
		LinkList getRootPresentationLinks(RelationLinkFilter filter, String role, String arcrole);
		LinkList getRootCalculationLinks(RelationLinkFilter filter, String role, String arcrole);
		LinkList getRootDefinitionLinks( String role, String arcrole);
		LinkList getRootDefinitionLinks(RelationLinkFilter filter, String role, String arcrole);
		LinkList getRootRelationLinks(LinkType linkType);
		LinkList getRootRelationLinks(LinkType linkType, String role, String arcrole);
		LinkList getRootRelationLinks(LinkType linkType, RelationLinkFilter filter, String role, String arcrole);
		XMLSchema getXMLSchema(String namespace_);
		/// <summary>
		/// ref_ and namespace_ carry a trailing underscore because ref and namespace are C#
		/// keywords.
		/// </summary>
		void insertPrimaryLinkbase(LinkType linkType, Linkbase linkbase, Linkbase ref_);
		bool isReferencedByLinkbaseRef(LinkType linkType, Linkbase linkbase);
		bool isReferencedBySchemaRef(XMLSchema schema);
		LabelLink LabelLink {get;}
		XBRLDocumentList PrimarySchemas {get;}
		ReferenceLink ReferenceLink {get;}
		bool removePrimaryLinkbase(LinkType linkType, Linkbase linkbase);
		bool removePrimarySchema(XMLSchema schema);
		bool removeRootCalculationLink(CalculationLink link);
		bool removeRootDefinitionLink(DefinitionLink link);
		bool removeRootPresentationLink(PresentationLink link);
		bool removeRootRelationLink(LinkType linkType, RelationLink link);
		bool removeRootUserRelationLink(UserRelationLink link);
		LinkList RootCalculationLinks {get;}
		LinkList RootDefinitionLinks {get;}
		LinkList RootPresentationLinks {get;}
		LinkList RootUserRelationLinks {get;}
		/// <summary>
		/// The map overloads narrow in steps: link type only, then an arcrole, then a filter plus
		/// arcrole.
		/// </summary>
		RelationLinkMap getRelationLinkMap(LinkType linkType);
		RelationLinkMap getRelationLinkMap(LinkType linkType, String arcrole);
		RelationLinkMap getRelationLinkMap(LinkType linkType, RelationLinkFilter filter, String arcrole);
	}
}
