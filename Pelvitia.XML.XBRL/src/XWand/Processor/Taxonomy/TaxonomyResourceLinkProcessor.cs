namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
    using Locator = Pelvitia.XML.XLink.Dataset.Locator;

    using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
    using Resource = Pelvitia.XML.XBRL.XWand.Common.Resource;
    using ResourceLink = Pelvitia.XML.XBRL.XWand.Common.ResourceLink;
    using Anchor = Pelvitia.XML.XBRL.XWand.Common.Anchor;
    using User = Pelvitia.XML.XBRL.XWand.User;
    using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;

    using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
    using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;
    using ResourceLinkProcessorBase = Pelvitia.XML.XBRL.XWand.Processor.Common.ResourceLinkProcessorBase;

    using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;

    using JaxpDocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;
    using DocumentFragment = System.Xml.XmlDocumentFragment;
    using XmlElement = System.Xml.XmlElement;
    using XmlNode = System.Xml.XmlNode;
    using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;
    using LinkbaseUtils = Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils;
    using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;
    using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
    using RoleRefChecker = Pelvitia.XML.XBRL.XWand.Helper.RoleRefChecker;
    using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;

    using Transformer = Pelvitia.XML.XBRL.Jaxp.Transform.Transformer;
    using ProcessInformation = Pelvitia.XML.XBRL.XWand.Processor.Common.ProcessInformation;

    /// <summary>
    /// Provides a skeletal implementation of the <tt>ResourceLinkProcessor</tt>
    /// and <tt>TXEResourceLinkProcessor</tt> interface to minimize the effort
    /// required to implement this interfaces for taxonomy linkbase.
    ///
    /// <p>
    /// This class contains the methods that depends on the data model
    /// for taxonomy linkbase.
    ///
    /// <br>Derived class must implement the methods related to
    /// the specific <tt>&lt;xxxLink&gt;</tt> processing
    /// such as:
    /// <ul>
    /// <li> createResource
    /// <li> getResourceLink
    /// </ul>
    /// </p>
    /// </summary>
    public abstract class TaxonomyResourceLinkProcessor : ResourceLinkProcessorBase
    {
        /// <summary>
        /// Creates a new resource (of taxonomy) with the given element contents.
        /// </summary>
        protected internal abstract Resource createResource(TaxonomySet taxonomySet, XmlNode resNode, XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet);

        /// <summary>
        /// Returns the resource link of taxonomy handled by this processor.
        /// </summary>
        protected internal abstract ResourceLink getResourceLink(TaxonomySet taxonomySet);

        /// <summary>
        /// Is xlink:type='extended' element validated?
        ///
        /// <p>
        /// This method is expected to return 'true' for a content model
        /// such as taxonomy linkbase that has the element declarations
        /// for the link types defined by XLink Specification. 
        /// Meanwhile, return 'false' for a content model that has
        /// the element declarations for the link types
        /// extended by the user such as TXE linkbase.
        ///
        /// @return XLink-DECL container check enabled
        ///
        /// @preconditions (none)
        /// @postconditions (none) 
        /// </summary>
        protected internal override bool XLinkDeclContainerCheckEnabled
        {
            // C# overrides that property
            get
            {
                // Taxonomy linkbases declare the XLink link types themselves, so the extended-link
                // container is always checked here.
                return true;
            }
        }

        /// <summary>
        /// Checks whether or not the XBRL document reload is enabled.
        ///
        /// <p>
        /// Returns true for re-validation against taxonomy schema.
        /// Returns false for re-load xsd file from taxonomy package.
        /// </p>
        ///
        /// @return XBRL document reload enabled
        ///
        /// @preconditions (none)
        /// @postconditions (none)
        /// </summary>
        protected internal override bool DocumentReloadEnabled
        {
            // C# overrides that property
            get
            {
                // This always asks for the document to be reloaded so it is validated again
                // against the taxonomy schema.
                return true;
            }
        }

        public TaxonomyResourceLinkProcessor(JaxpDocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver) : base(parser, transformer, errHandler, entResolver, qNameResolver)
        {
        }

        /// <summary>
        /// Returns the anchors pointed to by the locator.
        /// </summary>
        protected internal override Anchor[] getAnchors(object xbrlObj, Locator loc, ProcessInformation procInfo)
        // override
        {
            // Declarations found directly for the locator are tried first. The lookup through the
            // system-id-to-schema map is only a fallback for when that finds none.
            Anchor[] anchors = getElementDecls(loc);

            if (anchors.Length == 0)
            {
                Anchor anchor = getElementDecl(loc, procInfo.sysIdToSchemaMap);
                // A missing declaration becomes an empty array, never null, so callers can always
                // test Length.
                anchors = ((anchor == null) ? (new Anchor[0]) : (new Anchor[] {anchor}));
            }

            return anchors;
        }

        protected internal override Resource createResource(object xbrlObj, XmlNode resNode, XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet)
        // override
        {
            // The cast throws InvalidCastException unless xbrlObj is a TaxonomySet; this processor
            // only serves taxonomy sets.
            return createResource((TaxonomySet)xbrlObj, resNode, xbrlDoc, roleRefChecker, dupPrefixSet);
        }

        protected internal override ResourceLink getResourceLink(object xbrlObj)
        // override
        {
            return getResourceLink((TaxonomySet)xbrlObj);
        }

        protected internal override XBRLValidator getValidator(object xbrlObj)
        // override
        {
            // This needs the TaxonomySetImpl class, not just the TaxonomySet interface, because
            // the validator is read from the implementation.
            return((TaxonomySetImpl)xbrlObj).Validator;
        }

        protected internal override void noAnchorsFound(XBRLDocument xbrlDoc, Locator loc, XmlNode node)
        // override
        {
            // For taxonomy linkbases, a locator that resolves to no anchor is reported as pointing
            // at a non-XBRL element.
            reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_LOCATOR(xbrlDoc, loc, node);
        }

        protected internal override void noResourcesFound(XBRLDocument xbrlDoc, Pelvitia.XML.XBRL.XWand.Common.Locator locInfo, Locator loc, XmlNode node)
        // override
        {
            // A locator whose target exists but is not an acceptable resource is reported as an
            // unexpected resource.
            reportError_ERROR_UNEXPECTED_RESOURCE_POINTED_BY_LOCATOR(xbrlDoc, locInfo, loc, node);
        }

        protected internal override User.UserResource createUserResource(object xbrlObj)
        // override
        {
            // Like getValidator, this requires the concrete TaxonomySetImpl; any other set type
            // fails the cast.
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)xbrlObj;

            return taxonomySet.createUserResource();
        }

        protected internal override User.UnresolvedAnchor createUnresolvedAnchor(object xbrlObj)
        // override
        {
            // The unresolved anchor is created by the taxonomy set, so the set owns it rather than
            // this processor.
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)xbrlObj;
            return taxonomySet.createUnresolvedAnchor();
        }
    }
}
