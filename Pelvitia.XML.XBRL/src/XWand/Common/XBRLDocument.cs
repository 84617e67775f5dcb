/*
 * The shared contract for instance, schema and linkbase documents. It keeps linkbases keyed by
 * LinkType, XLinkDecls, a namespace-to-prefix map, schema location entries, and referenced role
 * and arcrole types. It also acts as a factory for titles, documentation, user XLinkDecls, user
 * nodes and resource anchors. Most collections follow the same pattern: add, insert given a
 * reference item, and remove with a bool result.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("A6598CD3-9DF4-495f-A35F-141DB222AD3B")]
    public interface XBRLDocument
    {
        /// <summary>
        /// LINK_TYPE_SCHEMA, LINK_TYPE_GENERIC and LINK_TYPE_USER_DEFINED all equal
        /// LINK_TYPE_REFERENCE (5). So getLinkbases(LINK_TYPE_GENERIC) passes the same number as
        /// getLinkbases(LINK_TYPE_REFERENCE), and the callee cannot tell them apart.
        /// </summary>
        XBRLDocumentList getLinkbases(LinkType linkType);
        /// <summary>
        /// Adding, inserting and removing a linkbase each take a LinkType, and the same value
        /// collisions apply to them.
        /// </summary>
        void addLinkbase(LinkType linkType, Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase);
        void insertLinkbase(LinkType linkType, Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase, Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase ref_Renamed);
        bool removeLinkbase(LinkType linkType, Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase);
        /// <summary>
        /// XLinkDecls are managed with the usual add, insert and remove trio; createXLinkDecl only
        /// makes one, and addXLinkDecl is a separate call.
        /// </summary>
        void addXLinkDecl(XLinkDecl xlDecl);
        void insertXLinkDecl(XLinkDecl xlDecl, XLinkDecl ref_Renamed);
        bool removeXLinkDecl(XLinkDecl xlDecl);
        /// <summary>
        /// The prefix map is keyed by namespace URI: put, get and remove all take the URI.
        /// getNamespaceURI below does the reverse lookup, from prefix to URI.
        /// </summary>
        void putNamespacePrefix(string namespaceURI, string prefix);
        string getNamespacePrefix(string namespaceURI);
        bool removeNamespacePrefix(string namespaceURI);
        SimpleLinkProps getLinkbaseRefProps(Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase);
        XLinkDecl createXLinkDecl();
        /// <summary>
        /// createTitle and createNewTitle share a signature, as do createTitle(string, string) and
        /// createNewTitleWithName; the Documentation creators pair up the same way.
        /// </summary>
        Title createTitle();
        Title createTitle(string namespaceURI, string localName);
        Documentation createDocumentation();
        Documentation createDocumentation(string lang, string value_Renamed);
        Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleTypeList ReferencedRoleTypes { get; }
        /// <summary>
        /// Role types and arcrole types each have add, insert and remove with a bool result; the
        /// lists are read through ReferencedRoleTypes and ReferencedArcroleTypes.
        /// </summary>
        void addReferencedRoleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType roleType);
        Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleTypeList ReferencedArcroleTypes { get; }
        void addReferencedArcroleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType arcroleType);
        Title createNewTitle();
        Title createNewTitleWithName(string namespaceURI, string localName);
        Documentation createEmptyDocumentation();
        Documentation createDocumentationWithLang(string lang, string value_Renamed);
        /// <summary>
        /// Schema location entries are read by index in two parts, namespace URI and system id, and
        /// added as a pair. SchemaLocationEntryCount gives their number, and SchemaLocation below
        /// holds a separate string.
        /// </summary>
        string getSchemaLocationEntryNamespaceURI(int index);
        string getSchemaLocationEntrySystemId(int index);
        void addSchemaLocationEntry(string namespaceURI, string systemId);
        void removeSchemaLocationEntry(int index);
        /// <summary>
        /// isIdUsed, isRoleUsed and isArcroleUsed each answer with a bool for one string.
        /// </summary>
        bool isIdUsed(string id);
        void insertReferencedRoleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType roleType, Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType ref_Renamed);
        bool removeReferencedRoleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType roleType);
        void insertReferencedArcroleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType arcroleType, Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType ref_Renamed);
        bool removeReferencedArcroleType(Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType arcroleType);
        bool isRoleUsed(string role);
        bool isArcroleUsed(string arcrole);
        XLinkDeclList getXLinkDeclsByRole(string role);
        string getNamespaceURI(string prefix);
        /// <summary>
        /// This overload adds a LinkType to getLinkbaseRefProps(Linkbase), which takes only the
        /// linkbase.
        /// </summary>
        SimpleLinkProps getLinkbaseRefProps(LinkType linkType, Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase);
        Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl createUserXLinkDecl();
        Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl createUserXLinkDecl(string namespaceURI, string localName);
        /// <summary>
        /// Takes a Locator as the only input and returns a ResourceAnchor, which exposes a
        /// DefinitionLocator of the same type.
        /// </summary>
        ResourceAnchor createResourceAnchor(Locator defLoc);
        Pelvitia.XML.XBRL.XWand.User.UserNode createUserNode();
        /// <summary>
        /// The overload takes a string fid; the one above takes no argument.
        /// </summary>
        Pelvitia.XML.XBRL.XWand.User.UserNode createUserNode(string fid);
        string SchemaLocation { get; set; }
        string Id { get; set; }
        string BaseURI { get; set; }
        string SystemId { get; set; }
        string Language { get; set; }
        int SchemaLocationEntryCount { get; }
        /// <summary>
        /// Read-only in this interface; nothing here sets it.
        /// </summary>
        bool ReadOnly { get; }
        XLinkDeclList XLinkDecls { get; }
        /// <summary>
        /// MarshalAs(UnmanagedType.Interface) on the getter's return makes COM callers receive the
        /// enumerator as an interface pointer.
        /// </summary>
        System.Collections.IEnumerator NamespaceURIs { [return: MarshalAs(UnmanagedType.Interface)] get; }
        XBRLDocumentType DocumentType { get; }
		/// <summary>
		/// Points back to the owning TaxonomySet from the Taxonomy namespace imported at the top of
		/// the file.
		/// </summary>
		TaxonomySet OwnerTaxonomySet {get;}
    }
}
