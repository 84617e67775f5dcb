/*
 * Loads a link role registry XML document into a LinkRoleRegistryDataModelImpl. It prefers a
 * bundled stream from LRRFiles and otherwise goes through the entity resolver or a plain input
 * source. Parsing runs top-down: the root lrr element holds roles and arcroles sections, and each
 * entry becomes a RegisteredRoleImpl or RegisteredArcroleImpl filled field by field. Unexpected
 * elements throw LinkRoleRegistryException. After each entry, the document named by its
 * authoritativeHref is parsed with the same shared builder, and matching usedOn values are merged
 * into the entry's allowed elements.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;
using DocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
    public class LinkRoleRegistryModeratorImpl : LinkRoleRegistryModerator
    {
        /// <summary>
        /// Assigning null installs a fresh DefaultEntityResolver, so the field is never null and
        /// the load paths call it without a null check.
        /// </summary>
        virtual public EntityResolver EntityResolver
        {
            get
            {
                return m_entResolver;
            }
            set
            {
                if (value == null)
                {
                    value = new DefaultEntityResolver();
                }
                m_entResolver = value;
            }
        }
        /// <summary>
        /// Assigning null installs a new builder from newDocumentBuilder. This same builder parses
        /// both the registry and every authoritativeHref document.
        /// </summary>
        virtual public DocumentBuilder DocumentBuilder
        {
            get
            {
                return builder;
            }
            set
            {
                if (value == null)
                {
                    value = newDocumentBuilder();
                }
                builder = value;
            }
        }
        /// <summary>
        /// Namespace the root, its sections and every entry field must carry. Such elements outside
        /// it are rejected during loading.
        /// </summary>
        public const string LRR_URI = "http://www.xbrl.org/2005/lrr";
        public const string LRR_ELM_DOC = "lrr";
        public const string LRR_ELM_ROLES = "roles";
        public const string LRR_ELM_ROLE = "role";
        public const string LRR_ELM_ARCROLES = "arcroles";
        public const string LRR_ELM_ARCROLE = "arcrole";
        /// <summary>
        /// Read with GetAttribute by qualified name, which matches the xml:lang attribute on
        /// requirement, definition and validation elements.
        /// </summary>
        public const string LRR_ATT_XML_LANG = "xml:lang";
        public const string LRR_ELM_ROLEURI = "roleURI";
        public const string LRR_ELM_STATUS = "status";
        public const string LRR_ELM_VERSIONDATE = "versionDate";
        public const string LRR_ELM_AUTHORITATIVEHREF = "authoritativeHref";
        public const string LRR_ELM_REQUIREMENT = "requirement";
        public const string LRR_ELM_DEFINITION = "definition";
        public const string LRR_ELM_ELEMENTSALLOWEDON = "elementsAllowedOn";
        public const string LRR_ELM_ELEMENT = "element";
        public const string LRR_ELM_VERSIONOFXBRL = "versionOfXBRL";
        public const string LRR_ELM_MINIMUMEDITIONDATE = "minimumEditionDate";
        public const string LRR_ELM_IMPACTSTAXONOMYVALIDATION = "impactsTaxonomyValidation";
        public const string LRR_ELM_IMPACTSINSTANCEVALIDATION = "impactsInstanceValidation";
        public const string LRR_ELM_CONFORMANCESUITEURI = "conformanceSuiteURI";
        public const string LRR_ELM_VALIDATION = "validation";
        public const string LRR_ELM_CYCLESALLOWED = "cyclesAllowed";
        public const string LRR_ELM_SOURCEABSTRACT = "sourceAbstract";
        public const string LRR_ELM_TARGETABSTRACT = "targetAbstract";
        public const string LRR_ELM_ATTRIUBTES = "attributes";
        public const string LRR_ELM_ATTRIBUTE = "attribute";
        public const string LRR_ATT_VERSION = "version";
        public const string LRR_ATT_NAMESPACEURI = "namespaceURI";
        public const string LRR_ATT_USE = "use";

        /// <summary>
        /// Code given to every LinkRoleRegistryException thrown here, whether for a wrong root or
        /// for an unknown element.
        /// </summary>
        private const short ILLEGAL_DATA_CODE = 2;

        private Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder builder;
        private Pelvitia.XML.XBRL.Sax.EntityResolver m_entResolver;

        public LinkRoleRegistryModeratorImpl()
        {
            builder = newDocumentBuilder();
            m_entResolver = new DefaultEntityResolver();
        }

        /// <summary>
        /// The given id serves both as the parse source and as the base stored on the model, so
        /// relative authoritativeHref values resolve against it. VersionDate stays null, so usedOn
        /// documents are looked up unversioned.
        /// </summary>
        public virtual LinkRoleRegistryDataModel loadLocalLinkRoleRegistry(string localLrrSysid)
        {
            return loadLinkRoleRegistrySub(localLrrSysid, null, localLrrSysid);
        }

        public virtual LinkRoleRegistryDataModel loadLinkRoleRegistry()
        {
            // Even when the bundled stream is used, this computed id is stored on the model and
            // later serves as the base for resolving authoritativeHref locations.
            string lrrSysId = getSystemId(null, LinkRoleRegistryModerator_Fields.LRR_REGISTROY_SYSID);
            // Attempt to load LRR from project resource first...
            System.IO.Stream resource = Pelvitia.XML.XBRL.LRR.Impl.Files.LRRFiles.LRRAsStream;
            LinkRoleRegistryDataModelImpl data;
            if (resource != null)
            {
                data = loadLinkRoleRegistrySub(new InputSource(resource), null, lrrSysId);
            }
            else
            {
                // LRR was not found as a project resource, so try the default approach...
                InputSource inSource = m_entResolver.resolveEntity(null, lrrSysId);
                // The default resolver returns null, so unless a custom resolver is set, the
                // source is built directly from the system id.
                if (inSource == null)
                {
                    inSource = XMLUtils.createInputSource(lrrSysId);
                }
                data = loadLinkRoleRegistrySub(inSource, null, lrrSysId);
            }
            return data;
        }

        /// <summary>
        /// Follows the same lookup order as the parameterless overload. Here the bundled stream,
        /// the computed system id and the model's VersionDate are all keyed by versionDate, and
        /// that version later selects which bundled usedOn documents are searched.
        /// </summary>
        public virtual LinkRoleRegistryDataModel loadLinkRoleRegistry(string versionDate)
        {
            string lrrSysId = getSystemId(versionDate, LinkRoleRegistryModerator_Fields.LRR_REGISTROY_SYSID);
            // Attempt to load LRR from project resource first...
            System.IO.Stream resource = Pelvitia.XML.XBRL.LRR.Impl.Files.LRRFiles.getLRRAsStream(versionDate);
            LinkRoleRegistryDataModelImpl data;
            if (resource != null)
            {
                data = loadLinkRoleRegistrySub(new InputSource(resource), versionDate, lrrSysId);
            }
            else
            {
                // LRR was not found as a project resource, so try the default approach...
                InputSource inSource = m_entResolver.resolveEntity(null, lrrSysId);
                if (inSource == null)
                {
                    inSource = XMLUtils.createInputSource(lrrSysId);
                }
                data = loadLinkRoleRegistrySub(inSource, versionDate, lrrSysId);
            }
            return data;
        }

        /// <summary>
        /// Single construction point, used by the constructor and by the DocumentBuilder setter's
        /// null fallback.
        /// </summary>
        private DocumentBuilder newDocumentBuilder()
        {
            return new DocumentBuilder(false, true, false);
        }
    
        /// <summary>
        /// Overload for a plain URI: wraps it in an input source and delegates.
        /// </summary>
        private LinkRoleRegistryDataModelImpl loadLinkRoleRegistrySub(string uri, string versionDate, string lrrSysId)
        {
            return loadLinkRoleRegistrySub(XMLUtils.createInputSource(uri), versionDate, lrrSysId);
        }

        /// <summary>
        /// VersionDate and LRRSystemId are set on the model before any children are walked, because
        /// appendUsedOnInformation reads both back from the model while each entry is processed.
        /// Any rejected element throws, so no partially filled model is ever returned to the
        /// caller.
        /// </summary>
        private LinkRoleRegistryDataModelImpl loadLinkRoleRegistrySub(InputSource inSource, string versionDate, string lrrSysId)
        {
            XmlDocument doc = null;

            doc = builder.parse(inSource);

            LinkRoleRegistryDataModelImpl dataModel = new LinkRoleRegistryDataModelImpl();
            dataModel.VersionDate = versionDate;
            dataModel.LRRSystemId = lrrSysId;

            XmlElement top = doc.DocumentElement;

            // A missing document element, or a root with another namespace or local name, is
            // rejected before any data is read.
            if (top == null || !LRR_URI.Equals(top.NamespaceURI) || !LRR_ELM_DOC.Equals(top.LocalName))
            {
                LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                lrrEx.setMessage("LOADED DATA is not LRR.");
                throw lrrEx;
            }

            // When the attribute is absent, GetAttribute returns an empty string, and that empty
            // string is what gets stored as LRRVersion.
            string version = top.GetAttribute(LRR_ATT_VERSION);

            if (version != null)
            {
                dataModel.LRRVersion = version;
            }

            XmlNodeList children = top.ChildNodes;

            // Direct element children must each be roles or arcroles and are processed in document
            // order. Several of either kind are accepted, while text and comments are skipped.
            for (int i = 0; i < children.Count; i++)
            {
                XmlNode childNode = children.Item(i);
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (LRR_URI.Equals(childNode.NamespaceURI) && LRR_ELM_ROLES.Equals(childNode.LocalName))
                {
                    processRoles(childNode, dataModel);
                }
                else if (LRR_URI.Equals(childNode.NamespaceURI) && LRR_ELM_ARCROLES.Equals(childNode.LocalName))
                {
                    processArcroles(childNode, dataModel);
                }
                else
                {
                    LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                    lrrEx.setMessage("ERROR Unknown elements found.  local = " + childNode.LocalName);
                    throw lrrEx;
                }
            }
            return dataModel;
        }

        /// <summary>
        /// Accepts only lrr:role children, each of which becomes one registered role. The result is
        /// true whenever the method returns, since failures throw instead.
        /// </summary>
        private bool processRoles(XmlNode rolesElm, LinkRoleRegistryDataModelImpl dataModel)
        {
            XmlNodeList children = rolesElm.ChildNodes;
            for (int i = 0; i < children.Count; i++)
            {
                XmlNode childNode = children.Item(i);
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (LRR_URI.Equals(childNode.NamespaceURI) && LRR_ELM_ROLE.Equals(childNode.LocalName))
                {
                    processRole(childNode, dataModel);
                }
                else
                {
                    LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                    lrrEx.setMessage("ERROR Unknown elements found.  local = " + childNode.LocalName);
                    throw lrrEx;
                }
            }

            return true;
        }

        /// <summary>
        /// Every element child must be in LRR_URI and carry one of the recognised field names;
        /// anything else throws and aborts the whole load. Simple fields take the element's direct
        /// text, while requirement, definition and validation take its content as a fragment plus
        /// its xml:lang. A repeated field reaches its setter once per occurrence, so for plain
        /// property assignments the last one wins.
        /// </summary>
        private bool processRole(XmlNode roleElm, LinkRoleRegistryDataModelImpl dataModel)
        {
            RegisteredRoleImpl regRole = new RegisteredRoleImpl();

            XmlNodeList children = roleElm.ChildNodes;

            for (int i = 0; i < children.Count; i++)
            {
                String text = "";
                String lang = "";
                XmlDocumentFragment dataNode = null;

                XmlNode childNode = children.Item(i);
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                XmlElement childElm = (XmlElement)childNode;

                if (LRR_URI.Equals(childNode.NamespaceURI))
                {
                    if (LRR_ELM_ROLEURI.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.RoleURI = text;
                    }
                    else if (LRR_ELM_STATUS.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.setStatus(text);
                    }
                    else if (LRR_ELM_VERSIONDATE.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.VersionDate = text;
                    }
                    else if (LRR_ELM_AUTHORITATIVEHREF.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.AuthoritativeHref = text;
                    }
                    else if (LRR_ELM_REQUIREMENT.Equals(childNode.LocalName))
                    {
                        // Extracting the fragment moves the child nodes out of the parsed element,
                        // leaving that element empty.
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        // A missing xml:lang gives an empty string here, not null.
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regRole.addRequirement(dataNode, lang);
                    }
                    else if (LRR_ELM_DEFINITION.Equals(childNode.LocalName))
                    {
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regRole.addDefinition(dataNode, lang);
                    }
                    else if (LRR_ELM_ELEMENTSALLOWEDON.Equals(childNode.LocalName))
                    {
                        // Only lrr:element children are read, each supplying a namespaceURI
                        // attribute and a local name from its text. Any other element here is
                        // skipped silently, unlike at the role level, where it throws.
                        XmlNodeList elmChildren = childElm.ChildNodes;
                        for (int j = 0; j < elmChildren.Count; j++)
                        {
                            XmlNode node = elmChildren.Item(j);
                            if (node.NodeType != XmlNodeType.Element)
                            {
                                continue;
                            }
                            XmlElement elm = (XmlElement)node;
                            if (LRR_URI.Equals(node.NamespaceURI) && LRR_ELM_ELEMENT.Equals(node.LocalName))
                            {
                                text = getSimpleTypeElementStringData(elm);
                                String nsURI = elm.GetAttribute(LRR_ATT_NAMESPACEURI);
                                regRole.setElementsAllowedOn(nsURI, text);
                            }
                        }
                    }
                    else if (LRR_ELM_VERSIONOFXBRL.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.VersionOfXBRL = text;
                    }
                    else if (LRR_ELM_MINIMUMEDITIONDATE.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.MinimumEditionDate = text;
                    }
                    else if (LRR_ELM_IMPACTSTAXONOMYVALIDATION.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        // Only the exact strings "true" and "1" give true. The text is not
                        // trimmed, so " true", "TRUE" or "0" all give false.
                        regRole.ImpactsTaxonomyValidation = "true".Equals(text) || "1".Equals(text);
                    }
                    else if (LRR_ELM_IMPACTSINSTANCEVALIDATION.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.ImpactsInstanceValidation = "true".Equals(text) || "1".Equals(text);
                    }
                    else if (LRR_ELM_CONFORMANCESUITEURI.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regRole.ConformanceSuiteURI = text;
                    }
                    else if (LRR_ELM_VALIDATION.Equals(childNode.LocalName))
                    {
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regRole.setValidation(dataNode, lang);
                    }
                    else
                    {
                        LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                        lrrEx.setMessage("ERROR Unknown elements found.  local = " + childNode.LocalName);
                        throw lrrEx;
                    }
                }
                else
                {
                    LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                    lrrEx.setMessage("ERROR Unknown elements found. namespaceURI = " + childNode.NamespaceURI + "   local = " + childNode.LocalName);
                    throw lrrEx;
                }
            }

            // Runs after the loop so that RoleURI, which the usedOn lookup matches against, and
            // AuthoritativeHref are both set wherever they appear among the children. Without an
            // href, no external document is read.
            if (regRole.AuthoritativeHref != null)
            {
                appendUsedOnInformation(dataModel, regRole, regRole.AuthoritativeHref);
            }
            // Added only after usedOn merging. A throw while reading the href document therefore
            // propagates before the role is stored, and the whole load fails.
            dataModel.addRegisteredRole(regRole);

            return true;
        }

        /// <summary>
        /// Mirror of processRoles for lrr:arcrole children, with the same throw on any other
        /// element.
        /// </summary>
        private bool processArcroles(XmlNode arcrolesElm, LinkRoleRegistryDataModelImpl dataModel)
        {
            XmlNodeList children = arcrolesElm.ChildNodes;
            for (int i = 0; i < children.Count; i++)
            {
                XmlNode childNode = children.Item(i);
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (LRR_URI.Equals(childNode.NamespaceURI) && LRR_ELM_ARCROLE.Equals(childNode.LocalName))
                {
                    processArcrole(childNode, dataModel);
                }
                else
                {
                    LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                    lrrEx.setMessage("ERROR Unknown elements found. namespaceURI = " + childNode.NamespaceURI + "   local = " + childNode.LocalName);
                    throw lrrEx;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the same fields as processRole plus attributes, cyclesAllowed, sourceAbstract and
        /// targetAbstract. The same rule applies: any unrecognised element directly inside the
        /// entry throws.
        /// </summary>
        private bool processArcrole(XmlNode arcroleElm, LinkRoleRegistryDataModelImpl dataModel)
        {
            RegisteredArcroleImpl regArcrole = new RegisteredArcroleImpl();

            XmlNodeList children = arcroleElm.ChildNodes;

            for (int i = 0; i < children.Count; i++)
            {
                String text = "";
                String lang = "";
                XmlDocumentFragment dataNode = null;

                XmlNode childNode = children.Item(i);
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                XmlElement childElm = (XmlElement)childNode;

                if (LRR_URI.Equals(childNode.NamespaceURI))
                {
                    if (LRR_ELM_ROLEURI.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.RoleURI = text;
                    }
                    else if (LRR_ELM_STATUS.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.setStatus(text);
                    }
                    else if (LRR_ELM_VERSIONDATE.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.VersionDate = text;
                    }
                    else if (LRR_ELM_AUTHORITATIVEHREF.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.AuthoritativeHref = text;
                    }
                    else if (LRR_ELM_REQUIREMENT.Equals(childNode.LocalName))
                    {
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regArcrole.addRequirement(dataNode, lang);
                    }
                    else if (LRR_ELM_DEFINITION.Equals(childNode.LocalName))
                    {
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regArcrole.addDefinition(dataNode, lang);
                    }
                    else if (LRR_ELM_ELEMENTSALLOWEDON.Equals(childNode.LocalName))
                    {
                        XmlNodeList elmChildren = childElm.ChildNodes;
                        for (int j = 0; j < elmChildren.Count; j++)
                        {
                            XmlNode node = elmChildren.Item(j);
                            if (node.NodeType != XmlNodeType.Element)
                            {
                                continue;
                            }
                            XmlElement elm = (XmlElement)node;
                            if (LRR_URI.Equals(node.NamespaceURI) && LRR_ELM_ELEMENT.Equals(node.LocalName))
                            {
                                text = getSimpleTypeElementStringData(elm);
                                String nsURI = elm.GetAttribute(LRR_ATT_NAMESPACEURI);
                                regArcrole.setElementsAllowedOn(nsURI, text);
                            }
                        }
                    }
                    else if (LRR_ELM_VERSIONOFXBRL.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.VersionOfXBRL = text;
                    }
                    else if (LRR_ELM_MINIMUMEDITIONDATE.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.MinimumEditionDate = text;
                    }
                    else if (LRR_ELM_IMPACTSTAXONOMYVALIDATION.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        // Same exact-match rule as for roles: only "true" or "1" yields true.
                        regArcrole.ImpactsTaxonomyValidation = "true".Equals(text) || "1".Equals(text);
                    }
                    else if (LRR_ELM_IMPACTSINSTANCEVALIDATION.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.ImpactsInstanceValidation = "true".Equals(text) || "1".Equals(text);
                    }
                    else if (LRR_ELM_CONFORMANCESUITEURI.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.ConformanceSuiteURI = text;
                    }
                    else if (LRR_ELM_VALIDATION.Equals(childNode.LocalName))
                    {
                        dataNode = getSimpleTypeElementDocumentFragment(childElm);
                        lang = childElm.GetAttribute(LRR_ATT_XML_LANG);
                        regArcrole.setValidation(dataNode, lang);
                    }
                    else if (LRR_ELM_ATTRIUBTES.Equals(childNode.LocalName))
                    {
                        // Each lrr:attribute child contributes its text as the name plus its
                        // namespaceURI and use attributes. Children with another name or namespace
                        // are skipped without error.
                        XmlNodeList atbChildren = childNode.ChildNodes;
                        for (int j = 0; j < atbChildren.Count; j++)
                        {
                            XmlNode atbChildNode = atbChildren.Item(j);
                            if (atbChildNode.NodeType != XmlNodeType.Element)
                            {
                                continue;
                            }
                            XmlElement attributeElm = (XmlElement)atbChildNode;
                            if (LRR_URI.Equals(atbChildNode.NamespaceURI))
                            {
                                if (LRR_ELM_ATTRIBUTE.Equals(atbChildNode.LocalName))
                                {
                                    text = getSimpleTypeElementStringData(attributeElm);
                                    String ns = attributeElm.GetAttribute(LRR_ATT_NAMESPACEURI);
                                    String use = attributeElm.GetAttribute(LRR_ATT_USE);
                                    regArcrole.addAttribute(ns, use, text);
                                }
                            }
                        }
                    }
                    else if (LRR_ELM_CYCLESALLOWED.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        // The raw text is passed on unparsed, unlike the impacts flags, which are
                        // converted to bool here.
                        regArcrole.setCyclesAllowed(text);
                    }
                    else if (LRR_ELM_SOURCEABSTRACT.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.setSourceAbstract(text);
                    }
                    else if (LRR_ELM_TARGETABSTRACT.Equals(childNode.LocalName))
                    {
                        text = getSimpleTypeElementStringData(childElm);
                        regArcrole.setTargetAbstract(text);
                    }
                    else
                    {
                        LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                        lrrEx.setMessage("ERROR Unknown elements found.  local = " + childNode.LocalName);
                        throw lrrEx;
                    }
                }
                else
                {
                    LinkRoleRegistryException lrrEx = new LinkRoleRegistryException(ILLEGAL_DATA_CODE);
                    lrrEx.setMessage("ERROR Unknown elements found. namespaceURI = " + childNode.NamespaceURI + "   local = " + childNode.LocalName);
                    throw lrrEx;
                }
            }

            // Same ordering reason as in processRole: the usedOn lookup needs the completed entry.
            if (regArcrole.AuthoritativeHref != null)
            {
                appendUsedOnInformation(dataModel, regArcrole, regArcrole.AuthoritativeHref);
            }
            dataModel.addRegisteredArcrole(regArcrole);

            return true;
        }

        /// <summary>
        /// Concatenates only direct text, CDATA and whitespace children, without descending into
        /// nested elements and dropping comments. For
        /// &lt;roleURI&gt;a&lt;x&gt;b&lt;/x&gt;c&lt;/roleURI&gt; the result is "ac". An empty
        /// element gives an empty string, never null.
        /// </summary>
        private String getSimpleTypeElementStringData(XmlElement elm)
        {
            String data = "";
            XmlNodeList children = elm.ChildNodes;
            for (int i = 0; i < children.Count; i++)
            {
                XmlNode childNode = children.Item(i);

                switch (childNode.NodeType)
                {

                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        data += childNode.Value;
                        break;
                    case XmlNodeType.Element:
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// AppendChild removes a node from its current parent, so each pass takes the new first
        /// child and the live ChildNodes count drops until the element is empty. The loop relies on
        /// this to end. The fragment comes from the same owner document, so no import is needed.
        /// </summary>
        private XmlDocumentFragment getSimpleTypeElementDocumentFragment(XmlElement elm)
        {
            XmlDocument doc = elm.OwnerDocument;
            XmlDocumentFragment fragment = doc.CreateDocumentFragment();

            XmlNodeList children = elm.ChildNodes;

            while (children.Count > 0)
            {
                XmlNode childNode = children.Item(0);
                fragment.AppendChild(childNode);
            }

            return fragment;
        }

        /// <summary>
        /// With no versionDate, the file sits directly under LRR_LATEST_PARENTPATH; otherwise a
        /// version folder is inserted. For example, versionDate "v1" with filename "f.xml" gives
        /// LRR_LATEST_PARENTPATH + "v1/f.xml".
        /// </summary>
        private String getSystemId(String versionDate, String filename)
        {
            String SysId;
            if (versionDate == null)
            {
                SysId = LinkRoleRegistryModerator_Fields.LRR_LATEST_PARENTPATH + filename;
                return SysId;
            }
            else
            {
                SysId = LinkRoleRegistryModerator_Fields.LRR_LATEST_PARENTPATH + versionDate + "/" + filename;
                return SysId;
            }

        }

        /// <summary>
        /// Drops everything from the first '#': "dir/roles.xsd#role1" becomes "dir/roles.xsd",
        /// while an href without '#' is kept whole. The location is first tried as a bundled
        /// resource, versioned when the model has a VersionDate. Failing that, it is made absolute
        /// against LRRSystemId (or on its own when that is null) and opened through the resolver or
        /// directly.
        /// </summary>
        private void appendUsedOnInformation(LinkRoleRegistryDataModelImpl dataModel, RegisteredDataImpl regRole, string authoritativeHref)
        {
            String versionDate = dataModel.VersionDate;
            int ndx = authoritativeHref.IndexOf('#');
            if (ndx < 0)
                ndx = authoritativeHref.Length;
            String shrefLoc = authoritativeHref.Substring(0, ndx);

            System.IO.Stream resource = (versionDate == null) ? Pelvitia.XML.XBRL.LRR.Impl.Files.LRRFiles.getResourceAsStream(shrefLoc) : Pelvitia.XML.XBRL.LRR.Impl.Files.LRRFiles.getResourceAsStream(versionDate, shrefLoc);
            if (resource != null)
            {
                appendUsedOnInformation(regRole, new InputSource(resource));
                // Returning here keeps the same document from also being fetched from the resolved
                // URL.
                return;
            }
            String lrrSysId = dataModel.LRRSystemId;
            String actualSysId = (lrrSysId != null) ? Pelvitia.XML.XBRL.XWand.Util.Utils.toAbsoluteURLString(lrrSysId, shrefLoc) : Pelvitia.XML.XBRL.XWand.Util.Utils.toAbsoluteURLString(shrefLoc);

            InputSource inSource = m_entResolver.resolveEntity(null, actualSysId);

            if (inSource == null)
            {
                inSource = XMLUtils.createInputSource(actualSysId);
            }

            appendUsedOnInformation(regRole, inSource);
        }

        /// <summary>
        /// For roles it looks for roleType elements with a roleURI attribute, otherwise arcroleType
        /// with arcroleURI. It parses the referenced document with the shared builder and searches
        /// it at any depth for those elements in the linkbase namespace. Every match whose
        /// attribute equals RoleURI exactly contributes its usedOn values; a missing attribute
        /// reads as an empty string.
        /// </summary>
        private void appendUsedOnInformation(RegisteredDataImpl regRole, InputSource inSource)
        {
            String refType = (regRole.RoleType == RegisteredData_Fields.LRR_ROLE_TYPE_ROLE) ? XBRLWords_Fields.W_ROLE_TYPE : XBRLWords_Fields.W_ARCROLE_TYPE;

            String refURIAttr = (regRole.RoleType == RegisteredData_Fields.LRR_ROLE_TYPE_ROLE) ? XBRLWords_Fields.W_ROLEURI : XBRLWords_Fields.W_ARCROLEURI;

            XmlDocument doc = builder.parse(inSource);
            XmlElement top = doc.DocumentElement;
            XmlNodeList rolesRefs = top.GetElementsByTagName(refType, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
            int max = rolesRefs.Count;

            for (int i = 0; i < max; i++)
            {
                XmlElement roleRef = (XmlElement)rolesRefs.Item(i);
                String refURI = roleRef.GetAttribute(refURIAttr);
                if (refURI.Equals(regRole.RoleURI))
                {
                    embedUsedOns(regRole, roleRef);
                }
            }
        }

        /// <summary>
        /// Each usedOn text is trimmed and split at the first colon. "link:presentationLink" gives
        /// prefix "link" and name "presentationLink", "link:" gives W_EMPTY as the name, and
        /// "calculationLink" gives W_EMPTY as the prefix. The namespace comes from
        /// XMLUtils.getNamespaceURI for that prefix on the usedOn element, with null becoming
        /// W_EMPTY. Each pair is added through the same setElementsAllowedOn used for explicit
        /// elementsAllowedOn entries.
        /// </summary>
        private void embedUsedOns(RegisteredDataImpl regRole, XmlElement roleTypeElem)
        {
            XmlNodeList usedOns = roleTypeElem.GetElementsByTagName(XBRLWords_Fields.W_USED_ON, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
            int max = usedOns.Count;
            for (int idx = 0; idx < max; idx++)
            {
                XmlElement usedOn = (XmlElement)usedOns.Item(idx);
                String name;
                String prefix;
                String qname = XMLUtils.getString(usedOn);
                qname = Pelvitia.XML.XBRL.XWand.Util.Utils.trim(qname);
                int posdk;
                if ((posdk = qname.IndexOf(':')) >= 0)
                {
                    prefix = qname.Substring(0, (posdk) - (0));
                    name = posdk < qname.Length - 1 ? qname.Substring(posdk + 1, (qname.Length) - (posdk + 1)) : XBRLWords_Fields.W_EMPTY;
                }
                else
                {
                    prefix = XBRLWords_Fields.W_EMPTY;
                    name = qname;
                }
                String ns = XMLUtils.getNamespaceURI(usedOn, prefix);
                if (ns == null)
                    ns = XBRLWords_Fields.W_EMPTY;
                regRole.setElementsAllowedOn(ns, name);
            }
        }

        /// <summary>
        /// Resolves nothing: returning null makes each load path fall back to
        /// XMLUtils.createInputSource with the system id.
        /// </summary>
        private class DefaultEntityResolver : EntityResolver
        {
            public DefaultEntityResolver()
            {
            }

            public virtual InputSource resolveEntity(String publicId, String systemId)
            {
                return null;
            }
        }
    }
}
