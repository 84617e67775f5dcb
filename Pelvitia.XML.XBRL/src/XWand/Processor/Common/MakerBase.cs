using System;
using System.Collections;

using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	/// <summary>
	/// The numerous functions that are common to
	/// <code>InstanceMaker</code>
	/// and <code>LinkbaseMaker</code>.
	/// </summary>
	/// <seealso cref=".XWand.Processor.Instance.InstanceMaker"/>
	/// <seealso cref=".XWand.Processor.Linkbase.LinkbaseMaker"/>
	public abstract class MakerBase : XBRLNamespaceURIs, XBRLWords
	{
        /// <summary>
        /// These are the two values used for XLinkElementOrder. Nothing in this class checks that a
        /// set value is one of them.
        /// </summary>
        public const short XLINK_ELEMENT_ORDER_EACH_LINK = 1;
        public const short XLINK_ELEMENT_ORDER_LOC_RES_ARC = 2;

        private static readonly string[] LINKBASE_REF_ROLES;
        private static readonly HashSetSupport STD_NAMESPACE_SET;

        protected internal DocumentBuilder parser = null;
        protected internal Transformer transformer = null;
        protected internal XBRLErrorHandler errHandler = null;
        protected internal XBRLEntityResolver entResolver = null;


        /// <summary>
        /// Determines whether the '<code>xml:base</code>' attribute should be output.
        /// </summary>
        protected internal bool xmlbase = false;

        /// <summary>
        /// The comment list to be output.
        /// </summary>
        protected internal IList m_commentList = new ArrayList();

        /// <summary>
        /// Determines whether relative path names should be output.
        /// </summary>
        protected internal bool m_outputRelativePath = true;

        /// <summary>
        /// Determines whether XBRL instances and linkbases must be output
        /// in verbose manner.
        /// </summary>
        protected internal bool m_outputVerboseXML = false;

        /// <summary>
        /// Determines whether messages are to be reported or not.
        /// </summary>
        protected internal bool m_reportMessage;

        /// <summary>
        /// The order of an XLINK element, which may be one of the followings.
        /// <ul><li>XLINK_ELEMENT_ORDER_EACH_LINK
        ///     <li>XLINK_ELEMENT_ORDER_LOC_RES_ARC
        /// </ul>
        /// </summary>
        private short m_xlElemOrder = XLINK_ELEMENT_ORDER_EACH_LINK;

        /// <summary>
        /// Determines whether the copyright comment should be output.
        /// </summary>
        private bool m_embedCopyright = true;

        /// <summary>
        /// Determines whether the namespace declarations of XML Base,
        /// XML Schema, XML Schema Instance and XBRL 2003 be output.
        /// </summary>
        protected internal bool m_omitDefAttr = false;


        /// <summary>
        /// Constructs a <code>MakerBase</code> using <code>DocumentBuilder</code>,
        /// <code>Transformer</code>, <code>XBRLErrorHandler</code>
        /// and <code>XBRLEntityResolver</code>.
        /// </summary>
        /// <param name="parser"> The <code>DocumentBuilder</code>
        ///     to be used in the building process. 
        /// </param>
        /// <param name="transformer">The Transformer
        ///         to be used in the transformation process</param>
        /// <param name="errHandler">the ErrorHandler</param>
        /// <param name="entResolver">the EntityResolver</param>
        public MakerBase(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
        {
            this.parser = parser;
            this.transformer = transformer;
            this.errHandler = errHandler;
            this.entResolver = entResolver;
        }

        /// <summary>
        /// Each concrete maker supplies this resolver for attribute creation.
        /// </summary>
        protected internal abstract Util.XMLUtils.NodeTypeResolver NodeTypeResolver { get; }

        /// <summary>
        /// This can be overridden so that a subclass writes to a different instance namespace. The
        /// same holds for the linkbase namespace below.
        /// </summary>
        protected internal virtual string XbrlInstanceNsURI
        {
            get { return XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI; }
        }
        protected internal virtual string XbrlLinkbaseNsURI
        {
            get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI; }
        }

        /// <summary>
        /// Sets the <code>DocumentBuilder</code>
        /// to be used in the building process.
        /// </summary>
        /// <value>the <code>DocumentBuilder</code>.</value>
        public virtual DocumentBuilder DocumentBuilder
        {
            set { this.parser = value; }
        }

        /// <summary>
        /// Sets the <code>Transformer</code>
        /// to be used in the transformation process.
        /// </summary>
        /// <value>the <code>Transformer</code>.</value>
        public virtual Transformer Transformer
        {
            set { this.transformer = value; }
        }

        /// <summary>
        /// Sets the <code>XBRLErrorHandler</code>.
        /// </summary>
        /// <value>the <code>XBRLErrorHandler</code>.</value>
        public virtual XBRLErrorHandler ErrorHandler
        {
            set { this.errHandler = value; }
        }

        /// <summary>
        /// Sets the <code>XBRLEntityResolver</code>.
        /// </summary>
        /// <value>the <code>XBRLEntityResolver</code>.</value>
        public virtual XBRLEntityResolver EntityResolver
        {
            set { this.entResolver = value; }
        }

        /// <summary>
        /// Sets the flag that determines
        /// whether the '<code>xml:base</code>' attribute should be output or not.
        /// </summary>
        /// <value><code>true</code> if the 'xml:base' attribute is output.</value>
        public virtual bool XMLBase
        {
            set { this.xmlbase = value; }
        }

        /// <summary>
        /// Sets the comment list to be output.
        /// </summary>
        /// <value>The comments to be output at
        /// the beginning of the XBRL element.</value>
        public virtual IList Comments
        {
            set
            {
                // A null list is replaced with an empty one, so the comment loops never see null.
                if (value == null)
                {
                    value = new ArrayList();
                }
                m_commentList = value;
            }
        }

        /// <summary>
        /// Sets the flag that determines whether
        /// relative path names should be output or not.
        /// </summary>
        /// <value><code>true</code> if relative path names are output.</value>
        public virtual bool OutputRelativePath
        {
            set { this.m_outputRelativePath = value; }
        }

        /// <summary>
        /// Sets the flag that determines whether
        /// the resulting XBRL instances and linkbases should be in verbose or not.
        /// </summary>
        /// <value><code>true</code> if the resulting XBRL instances and linkbases
        /// are in verbose.</value>
        public virtual bool OutputVerboseXML
        {
            set { this.m_outputVerboseXML = value; }
        }

        /// <summary>
        /// Sets the flag that determines whether
        /// messages should be reported or not.
        /// </summary>
        /// <value>
        /// <code>true</code> if messages are to be reported.</value>
        public virtual bool ReportMessage
        {
            set { this.m_reportMessage = value; }
        }

        /// <summary>
        /// Sets the flag that determines whether the copyright comment
        /// should be embedded or not.
        /// </summary>
        /// <value><code>true</code> if the copyright information is to be embedded.</value>
        /// @since version 1.2.5
        /// @version 1.3.0
        public virtual bool EmbedCopyrightEnabled
        {
            set { this.m_embedCopyright = value; }
        }

        /// <summary>
        /// Sets the flag that determines whether the namespace declarations
        /// of XML Base, XML Schema, XML Schema Instance and XBRL 2003
        /// should be omitted or not.
        /// </summary>
        /// <value>
        /// <code>true</code>
        /// if the namespace declarations
        /// of XML Base, XML Schema, XML Schema Instance and XBRL 2003
        /// are to be omitted.</value>
        public virtual bool OmitDefaultAttribute
        {
            set { this.m_omitDefAttr = value; }
        }


        /// <summary>
        /// Embeds a
        /// '<code>link:linkbaseRef</code>' element
        /// in the givene <code>Node</code>.
        /// </summary>
        /// <param name="xbrlDoc">Tthe <code>XBRLDocument</code>.</param>
        /// <param name="linkbase">the <code>Linkbase</code>.</param>
        /// <param name="linkType">the <code>LinkType</code>.</param>
        /// <param name="elem">the <code>Element</code>.</param>
        /// <param name="roleURIs">the <code>SetSupport</code>
        /// of RoleURIs.</param>
        protected internal void embedLinkbaseRef(XBRLDocument xbrlDoc,
                                                 Linkbase linkbase,
                                                 LinkType linkType,
                                                 XmlElement elem,
                                                 SetSupport roleURIs)
        {
            string docsysid = xbrlDoc.SystemId;
            string lbacsysid = linkbase.SystemId;
            // LINKBASE_REF_ROLES is indexed by the numeric value of linkType, so the array order
            // in the static initializer must follow the LinkType values: slot 0 is the empty role
            // and slots 1 to 5 hold the presentation, calculation, definition, label and reference
            // role URIs. A value outside 0..5 throws IndexOutOfRangeException here, before any
            // check runs.
            string role = LINKBASE_REF_ROLES[(int)linkType];

            // fatalError always throws, so each branch ends the method. The code after this block
            // can rely on a non-empty docsysid.
            if (docsysid == null || docsysid.Length == 0)
            {
                string[] inserts = null;
                object[] data = new object[] { xbrlDoc };
                // The error code depends on the document type, so a missing system id is reported
                // against an instance, a linkbase or a schema. Any other type becomes a
                // catastrophic error that carries the type in its message.
                if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE)
                {
                    fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_SYSTEM_ID_MISMATCH, inserts, data));
                }
                else if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
                {
                    fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_SYSTEM_ID_MISMATCH_LINKBASE, inserts, data));
                }
                else if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
                {
                    fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_SYSTEM_ID_MISMATCH_XML_SCHEMA, inserts, data));
                }
                else
                {
                    inserts = new string[] 
					{
						"No system-id. Unknown document type: " + xbrlDoc.DocumentType 
					};
                    fatalError(new XBRLProcessorException(XBRLProcessorException.CATASTROPHIC_ERROR_UNKNOWN_CAUSE, inserts, null));
                }
            }
            // The linkbase needs a system id as well, because the href is computed from it further
            // down.
            if (lbacsysid == null || lbacsysid.Length == 0)
            {
                string[] inserts = null;
                object[] data = new object[] { linkbase };
                fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_SYSTEM_ID_MISMATCH_LINKBASE, inserts, data));
            }
            // The document id is made absolute before the base directory is derived from it.
            // Relative hrefs are computed against that directory.
            docsysid = Utils.toAbsoluteURLString(docsysid);

            // An unspecified link type skips this check. Otherwise every XLink declaration in the
            // linkbase that has a specific type must match linkType. Declarations without a type
            // are ignored, and the first mismatch throws.
            if (linkType != LinkType.LINK_TYPE_UNSPECIFIED)
            {
                XLinkDeclList declList = linkbase.XLinkDecls;
                for (int j = 0, declCount = declList.size(); j < declCount; j++)
                {
                    XLinkDeclInt xlinkDecl = (XLinkDeclInt)declList.@get(j);
                    if (xlinkDecl.LinkType == LinkType.LINK_TYPE_UNSPECIFIED)
                    {
                        continue;
                    }
                    if (linkType != xlinkDecl.LinkType)
                    {
                        string systemID = xbrlDoc.SystemId;
                        string[] inserts = new string[] { role };
                        object[] data = new object[] { xbrlDoc };
                        fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_LINK_TYPE_LINKBASE, inserts, data, null, systemID, -1, -1));
                    }
                }
            }
            // With no link properties for this pair, nothing is appended and roleURIs is left as
            // it was. No error is raised.
            SimpleLinkProps props = xbrlDoc.getLinkbaseRefProps(linkType, linkbase);
            if (props == null)
            {
                return;
            }
            string lang = props.Language;
            string title = props.Title;
            string show = props.Show;
            string actuate = props.Actuate;
            string arcrole = props.Arcrole;
            string frag = props.FragmentIdentifier;
            // The role from the properties is used only when the link type has no fixed role, that
            // is, when the table entry is empty. A fixed role always overrides the properties.
            if (role.Length == 0 && props.Role != null)
            {
                role = props.Role;
            }

            // If the document declares a base URI, it is resolved against the document's own
            // directory, and the directory of that result becomes the base. Without one, the
            // document's directory is used directly.
            string base_Renamed = (xbrlDoc.BaseURI != null) ? Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(docsysid), xbrlDoc.BaseURI)) : Utils.toShortDirectory(docsysid);
            // The href is relative to that base or absolute, depending on m_outputRelativePath.
            // Both forms are escaped.
            string href = (m_outputRelativePath) ? Utils.toEscapedRelativeURLString(base_Renamed, lbacsysid) : Utils.toEscapedAbsoluteURIString(lbacsysid);
            // When the linkbase is the document itself and a fragment is given, the path is
            // dropped, so the reference becomes a same-document "#fragment".
            if (linkbase == xbrlDoc && frag != null && frag.Length > 0)
            {
                href = "";
            }
            // The fragment is escaped separately and appended after '#'. Without a fragment the
            // href is just the path.
            string href_whole = (frag != null && frag.Length > 0) ? href + "#" + Utils.toEscapedURIString(frag) : href;

            XmlDocument doc = elem.OwnerDocument;
            string linkNazo = XbrlLinkbaseNsURI;
            XmlElement linkbaseRefElem = createElementNS(xbrlDoc, doc, linkNazo, XBRLWords_Fields.W_LINKBASEREF);
            // The element is attached before its attributes are set. setAttributeNS receives the
            // element already in the tree.
            elem.AppendChild(linkbaseRefElem);
            setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TYPE, XBRLWords_Fields.W_SIMPLE);
            setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF, href_whole);
            // lang and title are written only when non-empty. show and actuate are written
            // whenever they are non-null, including the empty string.
            if (lang != null && lang.Length > 0)
            {
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG, lang);
            }
            if (title != null && title.Length > 0)
            {
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TITLE, title);
            }
            if (show != null)
            {
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_SHOW, show);
            }
            if (actuate != null)
            {
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ACTUATE, actuate);
            }
            // The role is recorded in roleURIs so the caller can later emit matching roleRef
            // elements. It is recorded only when a role attribute is actually written.
            if (role.Length > 0)
            {
                roleURIs.Add(role);
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ROLE, role);
            }
            if (arcrole != null && arcrole.Length > 0)
            {
                setAttributeNS(xbrlDoc, linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ARCROLE, arcrole);
            }
        }

        /// <summary>
        /// Embeds
        /// <code>link:roleRef</code> elements or
        /// <code>link:arcroleRef</code> elements
        /// in the given <code>Node</code>.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <param name="elem">the <code>Element</code>.</param>
        /// <param name="ref_Renamed">the <code>Node</code>.</param>
        /// <param name="roleURIs">the <code>SetSupport</code>
        /// of RoleURIs.</param>
        protected internal void embedRoleRefs(XBRLDocument xbrlDoc,
                                              XmlElement elem,
                                              XmlNode ref_Renamed,
                                              SetSupport roleURIs)
        {
            // Passing true selects roleRef output; embedArcroleRefs passes false for arcroleRef
            // output.
            embedRoleRefsOrArcroleRefs(xbrlDoc, elem, ref_Renamed, roleURIs, true);
        }

        /// <summary>
        /// Embeds <code>link:arcroleRef</code> elements in the given <code>Node</code>.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <param name="elem">the <code>Element</code>.</param>
        /// <param name="ref_Renamed">the <code>Node</code>.</param>
        /// <param name="arcroleURIs">the <code>SetSupport</code> of ArcroleURIs.</param>
        protected internal void embedArcroleRefs(XBRLDocument xbrlDoc,
                                                 XmlElement elem,
                                                 XmlNode ref_Renamed,
                                                 SetSupport arcroleURIs)
        {
            embedRoleRefsOrArcroleRefs(xbrlDoc, elem, ref_Renamed, arcroleURIs, false);
        }

        /// <summary>
        /// Emits one reference for every role (or arcrole) type that the document references, then
        /// one for each URI still left in the given set.
        /// </summary>
        private void embedRoleRefsOrArcroleRefs(XBRLDocument xbrlDoc,
                                                XmlElement elem,
                                                XmlNode ref_Renamed,
                                                SetSupport roleURIs,
                                                bool is_roleRef)
        {
            // The set is copied, so the removals below leave the caller's set unchanged.
            roleURIs = new TreeSetSupport(roleURIs); // Copy Constructor

            if (is_roleRef)
            {
                RoleTypeList roleTypes = xbrlDoc.ReferencedRoleTypes;
                for (int i = 0, size = roleTypes.size(); i < size; i++)
                {
                    RoleTypeInt roleType = (RoleTypeInt)roleTypes.@get(i);
                    string _uri = roleType.RoleURI;
                    if (_uri != null)
                    {
                        embedRoleRefsOrArcroleRefs(xbrlDoc, elem, ref_Renamed, roleType, _uri, is_roleRef);
                        // The URI is removed once handled, so the loop below does not emit a
                        // second reference for it.
                        roleURIs.Remove(_uri);
                    }
                }
            }
            else
            {
                ArcroleTypeList arcroleTypes = xbrlDoc.ReferencedArcroleTypes;
                for (int i = 0, size = arcroleTypes.size(); i < size; i++)
                {
                    ArcroleTypeInt arcroleType = (ArcroleTypeInt)arcroleTypes.@get(i);
                    string _uri = arcroleType.ArcroleURI;
                    if (_uri != null)
                    {
                        embedRoleRefsOrArcroleRefs(xbrlDoc, elem, ref_Renamed, arcroleType, _uri, is_roleRef);
                        roleURIs.Remove(_uri);
                    }
                }
            }

            // Only URIs that matched no referenced type remain here. Their types are looked up by
            // URI in the overload.
            foreach (string _uri in roleURIs)
            {
                embedRoleRefsOrArcroleRefs(xbrlDoc, elem, ref_Renamed, null, _uri, is_roleRef);
            }
        }

        /// <summary>
        /// Builds one roleRef or arcroleRef element and inserts it before ref_Renamed. It returns
        /// without inserting anything when no element is needed or the type's schema location is
        /// unknown.
        /// </summary>
        private void embedRoleRefsOrArcroleRefs(XBRLDocument xbrlDoc,
                                                XmlElement elem,
                                                XmlNode ref_Renamed,
                                                AbstractRoleTypeInt roleType,
                                                string roleURI,
                                                bool is_roleRef)
        {
            XmlDocument doc = elem.OwnerDocument;

            string docsysid = Utils.toAbsoluteURLString(xbrlDoc.SystemId);
            // The standard link role never gets a roleRef.
            if (XLinkDecl_Fields.ROLE_LINK.Equals(roleURI))
            {
                return;
            }
            // When no type object is passed in, it is found by URI among the role types or the
            // arcrole types, as is_roleRef selects.
            if (roleType == null)
            {
                roleType = is_roleRef ? (AbstractRoleTypeInt)XBRLUtils.getRoleTypeByRoleURI(xbrlDoc, roleURI) : (AbstractRoleTypeInt)XBRLUtils.getArcroleTypeByArcroleURI(xbrlDoc, roleURI);
            }
            // Unknown and built-in types are skipped. A reference to them is allowed but not
            // required.
            if (roleType == null || roleType.Builtin)
            {
                return; // Doesn't have to embed. But, is permitted.
            }

            string att_name = is_roleRef ? XBRLWords_Fields.W_ROLEURI : XBRLWords_Fields.W_ARCROLEURI;
            string con_name = is_roleRef ? XBRLWords_Fields.W_ROLEREF : XBRLWords_Fields.W_ARCROLEREF;

            XmlElement roleRefElem = createElementNS(xbrlDoc, doc, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, con_name);
            // The roleURI/arcroleURI attribute is set without a namespace, as an unqualified
            // attribute.
            roleRefElem.SetAttribute(att_name, roleURI);
            setAttributeNS(xbrlDoc, roleRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TYPE, XBRLWords_Fields.W_SIMPLE);

            // The element has already been created but is not yet inserted. Returning here leaves
            // it detached, so nothing appears in the output.
            XMLSchema schema = roleType.OwnerXMLSchema;
            if (schema == null)
            {
                return;
            }
            string schemaSysID = schema.SystemId;
            if (schemaSysID == null)
            {
                return;
            }
            string id = roleType.Id;
            // The href points at the type's id as a fragment, so a type without an id cannot be
            // referenced. fatalError throws, so id is non-empty from here on.
            if (id == null || id.Length == 0)
            {
                string _docsysid = xbrlDoc.SystemId;
                string[] inserts = new string[] { };
                object[] data = new object[] { roleType };
                if (is_roleRef)
                {
                    fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_ROLE_TYPE_WITHOUT_ID, inserts, data, null, _docsysid, -1, -1));
                }
                else
                {
                    fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_ARCROLE_TYPE_WITHOUT_ID, inserts, data, null, _docsysid, -1, -1));
                }
            }
            string base_Renamed = (xbrlDoc.BaseURI != null) ? Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(docsysid), xbrlDoc.BaseURI)) : Utils.toShortDirectory(docsysid);
            string schemaNaz = (m_outputRelativePath) ? Utils.toEscapedRelativeURLString(base_Renamed, schemaSysID) : Utils.toEscapedAbsoluteURIString(schemaSysID);
            // When the defining schema is this same document, the href reduces to "#id".
            if (schema == xbrlDoc && id != null && id.Length > 0)
            {
                schemaNaz = "";
            }
            string href = schemaNaz + "#" + Utils.toEscapedURIString(id);

            setAttributeNS(xbrlDoc, roleRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF, href);
            // XmlNode.InsertBefore appends at the end when ref_Renamed is null. Otherwise the
            // reference lands before that node, so the element order is kept.
            elem.InsertBefore(roleRefElem, ref_Renamed);
        }

        /// <summary>
        /// Embeds namespace declarations that the given XBRL document has
        /// in <code>Element</code> node
        /// in the XML document. 
        /// </summary>
        /// <param name="xbrlDoc">the given XBRL document.</param>
        /// <param name="elem">the Element node.</param>
        protected internal void embedNamespaceDeclarations(XBRLDocument xbrlDoc,
                                                           XmlElement elem)
        {
            // A schema supplies its own target namespace. Any other document uses its parent
            // schema's target namespace, if it has one.
            XMLSchema schema = (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA) ? (XMLSchema)xbrlDoc : XBRLUtils.getParentSchema(xbrlDoc);
            string URI = (schema != null) ? schema.TargetNamespace : null;
            string prefix = (URI != null) ? xbrlDoc.getNamespacePrefix(URI) : null;
            // The target namespace is declared first, so its prefix wins over a later declaration
            // that reuses the same prefix. Declarations already present on the element are never
            // replaced.
            if (URI != null && prefix != null)
            {
                embedNamespaceDeclaration(elem, URI, prefix);
            }
            System.Collections.IEnumerator iter = xbrlDoc.NamespaceURIs;
            while (iter.MoveNext())
            {
                URI = (string)iter.Current;
                prefix = xbrlDoc.getNamespacePrefix(URI);
                embedNamespaceDeclaration(elem, URI, prefix);
            }
        }

        /// <summary>
        /// prefix must be non-null. An empty prefix declares the default namespace with a plain
        /// xmlns attribute.
        /// </summary>
        private void embedNamespaceDeclaration(XmlElement elem, string namespaceURI, string prefix)
        {
            // The first declaration of a prefix is kept, and later ones for the same prefix are
            // skipped.
            if (prefix.Length == 0)
            {
                if (!elem.HasAttribute(XBRLWords_Fields.W_XMLNS))
                {
                    XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNS, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);
                }
            }
            else
            {
                if (!elem.HasAttribute(prefix, XBRLNamespaceURIs_Fields.XMLNS_NS_URI))
                {
                    XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNSC + prefix, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);
                }
            }
        }

        /// <summary>
        /// Embeds the
        /// copyright comment,
        /// comments and
        /// the comment list
        /// in the XML document.
        /// </summary>
        /// <param name="node">the XML document.</param>
        /// <param name="xbrlDoc">the XBRL document.</param>
        /// @version 1.3.0
        protected internal void embedProlog(XmlNode node,
                                            XBRLDocument xbrlDoc)
        {
            if (m_embedCopyright)
            {
                embedCopyright(node);
            }
            embedComments(node);

            // xbrlDoc must also be an XBRLDocumentInt, otherwise this cast throws. A document that
            // was not parsed from a source has no prolog to copy.
            XmlDocument parsedDocument = ((XBRLDocumentInt)xbrlDoc).Document;
            if (parsedDocument == null)
            {
                return;
            }
            // Exclude the copyright message and comments in the comment list.
            HashSetSupport commentSet = new HashSetSupport();
            // Every entry in m_commentList must be a string, or this cast throws.
            for (int i = 0, size = m_commentList.Count; i < size; i++)
            {
                string commentData = (string)m_commentList[i];
                commentSet.Add(commentData);
            }

            // node may be the document itself or a node inside it. New nodes are created from the
            // owning XmlDocument in either case.
            XmlDocument ownerDocument = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;
            // Only nodes before the root element are copied, in source order. Copying stops at the
            // first element.
            for (XmlNode child = parsedDocument.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    break; // Finish here when it meets an element node.
                }
                if (!XMLUtils.isImportableNode(child))
                {
                    continue; // Nonimportable nodes are skipped.
                }
                // Exclude copyright comment.
                // Exclude comments in the comment list.
                if (child.NodeType == XmlNodeType.Comment)
                {
                    XmlComment comment = (XmlComment)child;
                    string cmtdata = comment.Data;
                    if (cmtdata != null && (cmtdata.IndexOf(XBRLWords_Fields.COPYRIGHT_PREFIX) >= 0 && cmtdata.IndexOf(XBRLWords_Fields.SOFTWARE_NAME) >= 0 || commentSet.Contains(cmtdata)))
                    {
                        continue;
                    }
                }
                // The copies are appended to the document itself, not to node.
                ownerDocument.AppendChild(ownerDocument.ImportNode(child, true));
            }
        }

        private void embedCopyright(XmlNode node)
        {
            XmlDocument ownerDocument = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;
            XmlComment comment = ownerDocument.CreateComment(XBRLWords_Fields.COPYRIGHT);
            node.AppendChild(comment);
        }

        private void embedComments(XmlNode node)
        {
            XmlDocument ownerDocument = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;
            // Comments are appended in list order. An empty list adds nothing.
            for (int i = 0, size = m_commentList.Count; i < size; i++)
            {
                XmlComment comment = ownerDocument.CreateComment((string)m_commentList[i]);
                node.AppendChild(comment);
            }
        }

        /// <summary>
        /// Creates an <code>ELEMENT_NODE</code> node
        /// with the specified <code>namespaceURI</code> and <code>localName</code> in the DOM tree.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <param name="doc">the <code>DOM Document</code>.</param>
        /// <param name="namespaceURI">the namespace URI of <code>Element</code> node to be created.</param>
        /// <param name="localName">the local name of <code>Element</code> node to be created.</param>
        /// <returns>a new XmlElement node with the specified <code>namespaceURI</code>
        /// and <code>localName</code>.</returns>
        protected internal XmlElement createElementNS(XBRLDocument xbrlDoc,
                                                      XmlDocument doc,
                                                      string namespaceURI,
                                                      string localName)
        {
            // Element creation is handed to XBRLUtils, which receives the error handler so it can
            // report problems itself.
            return XBRLUtils.createElementNS(xbrlDoc, doc, namespaceURI, localName, errHandler);
        }

        /// <summary>
        /// Changes '<code>localName</code>' to '<code>prefix + localName</code>'.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <param name="elem">the <code>XmlElement</code>.</param>
        /// <param name="namespaceURI">the namespace URI.</param>
        /// <param name="localName">the local part of qualified name of the attribute.</param>
        /// <param name="value_Renamed">the value.</param>
        protected internal void setAttributeNS(XBRLDocument xbrlDoc,
                                               XmlElement elem,
                                               string namespaceURI,
                                               string localName,
                                               string value_Renamed)
        {
            // NodeTypeResolver comes from the concrete maker, so the attribute handling can depend
            // on whether an instance or a linkbase is being written.
            XBRLUtils.setAttributeNS(xbrlDoc, elem, namespaceURI, localName, value_Renamed, NodeTypeResolver, errHandler);
        }

        /// <summary>
        /// Gets the XBRL instance prefix registered in
        /// the <code>XBRLDocument</code> mapped to
        /// the XBRL instance namespace URI.
        /// 
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <returns>the XBRL instance prefix mapped to
        /// the XBRL instance namespace URI in the <code>XBRLDocument</code>.</returns>
        protected internal string getXbrlInstancePrefix(XBRLDocument xbrlDoc)
        {
            // The lookup order is: the prefix already registered in the document; otherwise the
            // preferred prefix, which is registered in the document with a warning; otherwise a
            // fatal error. A non-null result is always returned. The four methods below follow the
            // same pattern.
            string instanceURI = XbrlInstanceNsURI;
            string prefix = xbrlDoc.getNamespacePrefix(instanceURI);
            if (prefix == null)
            {
                prefix = XBRLUtils.getPreferredPrefix(xbrlDoc, instanceURI);
                if (prefix != null)
                {
                    XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, instanceURI, prefix, errHandler);
                    xbrlDoc.putNamespacePrefix(instanceURI, prefix);
                }
            }
            if (prefix == null)
            {
                // This call always throws, so the null prefix is never returned.
                reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, instanceURI);
            }
            return prefix;
        }

        /// <summary>
        /// Gets the XBRL linkbase prefix registered in
        /// the <code>XBRLDocument</code> mapped to
        /// the XBRL linkbase namespace URI.
        /// 
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <returns>the XBRL linkbase prefix mapped to
        /// the XBRL linkbase namespace URI in the <code>XBRLDocument</code>.</returns>
        protected internal string getXbrlLinkbasePrefix(XBRLDocument xbrlDoc)
        {
            string linkbaseURI = XbrlLinkbaseNsURI;
            string prefix = xbrlDoc.getNamespacePrefix(linkbaseURI);
            if (prefix == null)
            {
                prefix = XBRLUtils.getPreferredPrefix(xbrlDoc, linkbaseURI);
                if (prefix != null)
                {
                    XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, linkbaseURI, prefix, errHandler);
                    xbrlDoc.putNamespacePrefix(linkbaseURI, prefix);
                }
            }
            if (prefix == null)
            {
                reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, linkbaseURI);
            }
            return prefix;
        }

        /// <summary>
        /// Gets the XLINK prefix registered in
        /// the <code>XBRLDocument</code> mapped to
        /// the XLINK namespace URI.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <returns>the XLINK prefix mapped to
        /// the XLINK namespace URI in the <code>XBRLDocument</code>.</returns>
        protected internal string getXlinkPrefix(XBRLDocument xbrlDoc)
        {
            string prefix = xbrlDoc.getNamespacePrefix(XBRLNamespaceURIs_Fields.XLINK_NS_URI);
            if (prefix == null)
            {
                prefix = XBRLUtils.getPreferredPrefix(xbrlDoc, XBRLNamespaceURIs_Fields.XLINK_NS_URI);
                if (prefix != null)
                {
                    XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, XBRLNamespaceURIs_Fields.XLINK_NS_URI, prefix, errHandler);
                    xbrlDoc.putNamespacePrefix(XBRLNamespaceURIs_Fields.XLINK_NS_URI, prefix);
                }
            }
            if (prefix == null)
            {
                reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, XBRLNamespaceURIs_Fields.XLINK_NS_URI);
            }
            return prefix;
        }

        /// <summary>
        /// Gets the XML Schema prefix registered in
        /// the <code>XBRLDocument</code> mapped to
        /// the XML Schema namespace URI.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <returns>the XML Schema prefix mapped to
        /// the XML Schema namespace URI in the <code>XBRLDocument</code>.</returns>
        protected internal string getXmlSchemaPrefix(XBRLDocument xbrlDoc)
        {
            string prefix = xbrlDoc.getNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            if (prefix == null)
            {
                prefix = XBRLUtils.getPreferredPrefix(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
                if (prefix != null)
                {
                    XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, prefix, errHandler);
                    xbrlDoc.putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, prefix);
                }
            }
            if (prefix == null)
            {
                reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            }
            return prefix;
        }

        /// <summary>
        /// Gets the XML Schema instance prefix registered in
        /// the <code>XBRLDocument</code> mapped to
        /// the XML Schema instance namespace URI.
        /// </summary>
        /// <param name="xbrlDoc">the <code>XBRLDocument</code>.</param>
        /// <returns>the XML Schema instance prefix mapped to
        /// the XML Schema instance namespace URI in the <code>XBRLDocument</code>.</returns>
        protected internal string getXmlSchemaInstancePrefix(XBRLDocument xbrlDoc)
        {
            string prefix = xbrlDoc.getNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
            if (prefix == null)
            {
                prefix = XBRLUtils.getPreferredPrefix(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
                if (prefix != null)
                {
                    XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, prefix, errHandler);
                    xbrlDoc.putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, prefix);
                }
            }
            if (prefix == null)
            {
                reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
            }
            return prefix;
        }


        static MakerBase() // Static Initializer
        {
            // The array order must follow the numeric values of LinkType, as described at the
            // lookup in embedLinkbaseRef.
            LINKBASE_REF_ROLES = new string[] { XBRLWords_Fields.W_EMPTY, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_PRESENTATION_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_CALCULATION_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_DEFINITION_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_LABEL_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_REFERENCE_NS_URI };
            STD_NAMESPACE_SET = new HashSetSupport();
            // This set holds the standard namespaces, including both the current and the older
            // instance and linkbase URIs.
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI_OLD);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI_OLD);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XLINK_NS_URI);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            STD_NAMESPACE_SET.Add(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
        }

        /// <summary>
        /// Sets the order of an XLINK element.
        /// This is an obsolete method that
        /// is not guaranteed to be included in a future version.
        /// </summary>
        /// <remarks>
        /// <seealso cref="XLINK_ELEMENT_ORDER_EACH_LINK"/>
        /// <seealso cref="XLINK_ELEMENT_ORDER_LOC_RES_ARC"/>
        /// </remarks>
        /// <example>
        /// <code>maker.XLinkElementOrder = MakerBase.XLINK_ELEMENT_ORDER_LOC_RES_ARC;</code>
        /// </example>
        /// <value>the order of an XLINK element to be set, which may be one of the followings.
        /// <ul><li>XLINK_ELEMENT_ORDER_EACH_LINK<li>XLINK_ELEMENT_ORDER_LOC_RES_ARC
        /// </ul></value>
        public virtual short XLinkElementOrder
        {
            get { return this.m_xlElemOrder; }
            set { m_xlElemOrder = value; }
        }

        /// <summary>
        /// States a catastrophic error happened (to the user).
        /// This method shouldn't return to its invoker.
        /// </summary>
        /// <param name="exception">The exception to be reported.</param>
        protected internal void fatalError(XBRLProcessorException exception)
        {
            // The handler is told first and the exception is then thrown, so callers may treat
            // this call as not returning. If the handler throws, its exception ends the method
            // instead.
            XBRLErrorHandlerUtil.fatalError(errHandler, exception);
            throw exception;
        }

        /// <summary>
        /// States that a serious error happend while DataModel was being built.
        /// </summary>
        /// <param name="e">The exception to be reported.</param>
        /// <param name="node">The node where an error happened.</param>
        protected internal void dataModelCreationError(Exception e, XmlNode node)
        {
            string[] inserts = new string[] { e.Message };
            object[] data = new object[] { e, node };
            // This is reported through error, not fatalError, and nothing is thrown here, so
            // building carries on after this call.
            XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.DATAMODEL_ERROR_WHILE_BUILDING, inserts, data));
        }


        /// <summary>
        /// Invoked when no prefix is registered in the given XBRL document
        /// for the given namespace URI.
        /// </summary>
        /// <param name="xbrlDoc">The XBRLDocument in error.</param>
        /// <param name="nsURI">The namespace URI of the namespace.</param>
        /// <exception cref="XBRLProcessorException">always</exception>
        protected internal void reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(XBRLDocument xbrlDoc, string nsURI)
        {
            string systemID = xbrlDoc.SystemId;
            string[] inserts = new string[] { nsURI };
            object[] data = new object[] { xbrlDoc, nsURI };
            // fatalError always throws, so callers never get control back.
            fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE, inserts, data, null, systemID, -1, -1));
        }

        /// <summary>
        /// This method is invoked when a node in an input XML document was invalid.
        /// </summary>
        /// <param name="xbrlDoc">The <code>XBRLDocument</code> object.</param>
        /// <param name="errElem">The <code>Element</code> node that caused the error.</param>
        protected internal void reportError_ERROR_INVALID_NODE(XBRLDocument xbrlDoc, XmlElement errElem)
        {
            string nsURI = errElem.NamespaceURI;
            string localName = errElem.LocalName;
            string systemID = xbrlDoc.SystemId;
            // The element's namespace URI and local name become the message inserts. This method
            // always throws via fatalError.
            string[] inserts = new string[] { nsURI, localName };
            object[] data = new object[] { errElem };
            fatalError(new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_NODE, inserts, data, null, systemID, -1, -1));
        }
    }

}
