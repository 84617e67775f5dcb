namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
    using XmlElement = System.Xml.XmlElement;
    using XmlNode = System.Xml.XmlNode;

    using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
    using Resource = Pelvitia.XML.XBRL.XWand.Common.Resource;
    using ResourceLink = Pelvitia.XML.XBRL.XWand.Common.ResourceLink;
    using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;

    using XLinkDeclaration = Pelvitia.XML.XLink.Dataset.XLinkDeclaration;

    using JaxpDocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;
    using DocumentFragment = System.Xml.XmlDocumentFragment;
    using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;

    using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
    using Label = Pelvitia.XML.XBRL.XWand.Taxonomy.Label;
    using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;

    using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
    using LinkbaseUtils = Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils;
    using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
    using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
    using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
    using RoleRefChecker = Pelvitia.XML.XBRL.XWand.Helper.RoleRefChecker;
    using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;

    using Transformer = Pelvitia.XML.XBRL.Jaxp.Transform.Transformer;

    /// <summary>
    /// A specific processor for labelLink.
    /// This class extends the <tt>TaxonomyResourceLinkProcessor</tt> class.
    /// </summary>
    public sealed class LabelLinkProcessor : TaxonomyResourceLinkProcessor
    {
        /// <summary>
        /// <tt>xml:lang</tt> attribute is required for the element.
        ///
        /// <p>
        /// @return always true
        /// </p>
        /// </summary>
        protected internal override bool LanguageRequired
        {
            // C# overrides that property
            get
            {
                // Every label resource must carry xml:lang.
                return true;
            }
        }

        /// <summary>
        /// <tt>xml:lang</tt> attribute is prohibited for the element.
        ///
        /// <p>
        /// @return always false
        /// </p>
        /// </summary>
        protected internal override bool LanguageProhibited
        {
            // C# overrides that property
            get
            {
                return(false);
            }
        }

        /// <summary>
        /// Returns the name designated to this processor.
        /// The name is set automatically at the object construction.
        /// </summary>
        public override string Name
        {
            // C# overrides that property
            get
            {
                return(NAME_LABEL);
            }
        }

        /// <summary>
        /// Returns the link type that this class can process.
        /// here returns the constant value: LINK_TYPE_LABEL.
        ///
        /// @return link type handled by this class
        /// </summary>
        public override LinkType LinkType
        {
            // C# overrides that property
            get
            {
                return LinkType.LINK_TYPE_LABEL;
            }
        }

        /// <summary>
        /// Constructs a new <tt>LabelLinkProcessor</tt>.
        /// </summary>
        public LabelLinkProcessor(JaxpDocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver) : base(parser, transformer, errHandler, entResolver, qNameResolver)
        {
        }

        public override void clear()
        {
            base.clear();
        }

        /// <summary>
        /// Returns true if the parameter is the xlink-decl element:
        /// the element whose content model contains
        ///   'xlink:type' of 'extended'.
        ///
        /// @param elem reference element
        ///
        /// @return true if the parameter is the xlink-decl element
        ///
        /// @preconditions (none) 
        /// @postconditions (none) 
        /// </summary>
        protected internal override bool isTargetXLinkDecl(XmlElement elem)
        {
            // C# overrides that method
            return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) && XBRLStringManager.isLocalNameLabelLink(elem.LocalName);
        }

        /// <summary>
        /// Checks whether or not the processor can handle the specified link type.
        ///
        /// @param role the role of the extended linkbase
        /// @param href the href of the locator, if any
        /// @param mode the mode of the resource, if any
        ///
        /// @return true if the processor can handle the specified link type
        /// </summary>
        public override bool canProcess(string role, string href, string mode)
        {
            bool processUserLinkbaseEnabled = ProcessUserLinkbaseEnabled;

            LinkType linkType = LinkbaseUtils.getLinkType(role);

            // This returns true when the role is null or empty, or when it maps to the label link
            // type. Any other role is accepted only when it maps to an unspecified type and user
            // linkbases are enabled. For example, a role of another known link type is always
            // rejected. The href and mode arguments are not consulted.
            return !(role != null && role.Length != 0 && linkType != LinkType.LINK_TYPE_LABEL) || (processUserLinkbaseEnabled && linkType == LinkType.LINK_TYPE_UNSPECIFIED);
        }

        /// <summary>
        /// Checks whether or not the processor can handle the specified XLink
        /// declaration.
        ///
        /// @param xlDecl XLink declaration
        ///
        /// @return true if the processor can handle the specified XLink declaration
        /// </summary>
        public override bool canProcess(XLinkDeclaration xlDecl)
        {
            XmlNode definition = xlDecl.Definition;

            string nsUri = definition.NamespaceURI;
            string localName = definition.LocalName;

            // Both names are null-checked before the string tests. The definition must be a
            // labelLink element in the XBRL linkbase namespace; either name alone is not enough.
            return(nsUri != null && localName != null && XBRLStringManager.isLocalNameLabelLink(localName) && XBRLStringManager.isXbrlLinkbaseNsURI(nsUri));
        }

        /// <summary>
        /// Creates a new resource (of taxonomy) with the given element contents.
        /// </summary>
        protected internal override Resource createResource(TaxonomySet taxonomySet, XmlNode resNode, XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet)
        {
            Label label = taxonomySet.createLabel();

            // A label with only text, or with no children at all, is kept as a plain string. Only
            // mixed or element content goes through the markup import below.
            if (XMLUtils.hasTextOnly(resNode) || !resNode.HasChildNodes)
            {
                label.LabelElementsAsString = XMLUtils.getString(resNode);
            }
            else
            {
                DocumentFragment elements = m_doc.CreateDocumentFragment();

                // Store the binding variables on the doc
                System.Collections.IDictionary bindMap = XMLUtils.getNamespaceBindMap(resNode, true); // Created by getNamespaceBindMap() is a new map because the last argument is true. Thus, no need to clone.

                // The bindings in scope at the resource are embedded into the document before any
                // node is copied, so prefixes used inside the label markup stay resolvable there.
                XBRLUtils.embedNamespaceBinds(xbrlDoc, bindMap, errHandler);

                // Copy the nodes
                for(XmlNode curNode = resNode.FirstChild; curNode != null; curNode = curNode.NextSibling)
                {
                    // Skip the undesireable nodes
                    if (!XMLUtils.isImportableNode(curNode))
                        continue;

                    // Import the node into the document
                    XmlNode node = m_doc.ImportNode(curNode, true);

                    // Add the node to the document fragment
                    elements.AppendChild(node);
                }

                XBRLValidator validator = ((TaxonomySetImpl)taxonomySet).Validator;
                // Prefixes are adjusted only after all nodes are imported and before the fragment
                // is handed to the label. dupPrefixSet is shared across resources, so conflicts
                // with earlier labels are also seen.
                XBRLUtils.changePrefixIfNeeded(xbrlDoc, elements, dupPrefixSet, bindMap, validator, errHandler, m_qNameResolver);

                try
                {
                    // The setter may reject the fragment. Its exception is reported through
                    // dataModelCreationError instead of ending the processing of the link.
                    label.LabelElements = elements;
                }
                catch (System.SystemException e)
                {
                    dataModelCreationError(e, resNode);
                }
            }

            // The label is returned even when storing the markup failed, in which case it carries
            // no label elements.
            return label;
        }

        /// <summary>
        /// Returns a label link of taxonomy.
        /// </summary>
        protected internal override ResourceLink getResourceLink(TaxonomySet taxonomySet)
        {
            // Resources built by this processor belong to the set's label link.
            return taxonomySet.LabelLink;
        }
    }
}
