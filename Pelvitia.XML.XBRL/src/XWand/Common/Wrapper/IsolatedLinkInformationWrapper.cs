/*
 * Presents an isolated link-information object through a read-only wrapper layer: the constructor
 * builds or reuses wrappers for the original's locator and anchor, and the getters return those
 * wrappers instead of the originals. Wrappers are shared through two registries, the caller's
 * orgObjToWrpObjMap keyed by original locator and the TaxonomySetWrapper's anchor table keyed by
 * original anchor or locator. Setters throw NotSupportedException, so changes have to be made on
 * the original objects. OrgIsolatedLinkInformation hands back the original, which
 * IsolatedLocatorWrapper.OrgLocator reads to delegate its own attributes.
 */
namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
    using System;
    using System.Collections;

    using Pelvitia.XML.XBRL.Support;
    using Pelvitia.XML.XBRL.XWand.Common.Internal;
    using Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
    using Pelvitia.XML.XBRL.XWand.User;
    using Pelvitia.XML.XBRL.XWand.User.wrapper;

    /// <summary> Object model for organizing an XBRL(eXtensible Business Reporting 
    /// Language) 1.0 IsolatedLinkInformation which connects IsolatedLocator.
    /// This class is a wrapper class corresponding to IsolatedLinkInformation class
    /// 
    /// </summary>
    /// <seealso cref="IsolatedLinkInformation">
    /// </seealso>
    /// <version>  XWand 100
    /// </version>
    [Serializable]
    public sealed class IsolatedLinkInformationWrapper:IsolatedLinkInformationInt, IsolatedLinkInformation
    {
        /// <summary>
        /// IsolatedLocatorWrapper.OrgLocator reaches the original locator through this property, so
        /// it has to stay the object passed to the constructor.
        /// </summary>
        public IsolatedLinkInformation OrgIsolatedLinkInformation
        {
            get
            {
                    return m_orgLinkInfo;
                }

        }
        /// <summary> Returns RegisteredToXLinkDecl flag of the element.
        /// 
        /// </summary>
        /// <returns> RegisteredToXLinkDecl flag of the element.
        /// </returns>
        public bool RegisteredToXLinkDecl
        {
            get
            {
                // The original must also implement LinkInformationInt, or this cast throws
                // InvalidCastException.
                return ((LinkInformationInt) m_orgLinkInfo).RegisteredToXLinkDecl;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary> Returns Locator object.
        /// 
        /// </summary>
        /// <returns> Parent Locator object.
        /// </returns>
        public Locator Locator
        {
            get
            {
                // Returns the wrapper built or reused in the constructor, not the original
                // locator.
                return m_wrpIsoLoc;
            }
        }
        public Anchor Anchor
        {
            get
            {
                // Usually a wrapper, but it is the original ElementDecl itself when the
                // constructor could not get a schema wrapper for it.
                return m_wrpIsoAnchor;
            }
        }

        /// <summary>
        /// Gets owner XBRL document object in a wrapper layer.
        /// </summary>
        public XBRLDocument OwnerDocument
        {
            get
            {
                // Goes through the wrapper XLinkDecl, so the document returned belongs to the
                // wrapper layer.
                return OwnerXLinkDecl.OwnerDocument;
            }
        }

        /// <summary>
        /// Gets owner XLinkDecl object in a wrapper layer.
        /// </summary>
        public XLinkDecl OwnerXLinkDecl
        {
            get
            {
                    return m_wrpXlDecl;
                }
        }

        public LinkType LinkType
        {
            get
            {
                // The locator factory switches on this value while the constructor is still
                // running.
                return m_orgLinkInfo.LinkType;
            }
        }

        public TaxonomySetWrapper TaxonomySet
        {
            get
            {
                // Depends on m_wrpXlDecl, which is why the constructor assigns that field before
                // reading this property.
                return m_wrpXlDecl.TaxonomySet;
            }
        }
        public IsolatedLinkInformationWrapper(XLinkDeclWrapper wrpXlDecl, IsolatedLinkInformation orgLinkInfo, IDictionary orgObjToWrpObjMap)
        {
            // Both fields are set first because TaxonomySet reads m_wrpXlDecl and
            // createLocatorWrapper switches on LinkType, which reads m_orgLinkInfo.
            m_wrpXlDecl = wrpXlDecl;
            m_orgLinkInfo = orgLinkInfo;
            
            TaxonomySetWrapper wrpTaxonomySet = TaxonomySet;
            
            
            Locator orgIsoLoc = m_orgLinkInfo.Locator;
            // A locator wrapper already registered for this original locator, by this or another
            // link-information wrapper sharing the map, is reused, so one original gets one
            // wrapper.
            m_wrpIsoLoc = (Locator) orgObjToWrpObjMap[orgIsoLoc];
            
            if (m_wrpIsoLoc == null)
            {
                m_wrpIsoLoc = IsolatedLocatorWrapper.createLocatorWrapper(this);
                // Registered at once so that later wrappers built with the same map find it
                // instead of creating a second one.
                orgObjToWrpObjMap[orgIsoLoc] = m_wrpIsoLoc;
                
                // A ResourceAnchorWrapper built before its definition locator had a wrapper is
                // stored in the taxonomy set under the original locator (see the resource-anchor
                // branch below); finding it here lets the new locator wrapper become its
                // DefinitionLocator.
                Anchor orgDefLocAnchor = wrpTaxonomySet.getWrpAnchor(orgIsoLoc);
                
                if (orgDefLocAnchor != null)
                {
                    if (orgDefLocAnchor is ResourceAnchorWrapper)
                    {
                        ((ResourceAnchorWrapper) orgDefLocAnchor).DefinitionLocator = m_wrpIsoLoc;
                    }
                }
            }
            
            Anchor orgIsoAnchor = m_orgLinkInfo.Anchor;
            
            // An anchor wrapper already known to the taxonomy set is reused as is.
            m_wrpIsoAnchor = wrpTaxonomySet.getWrpAnchor(orgIsoAnchor);
            
            // A wrapper is built only when none is registered and the original anchor exists; with
            // a null anchor the lookup result is kept unchanged.
            if (m_wrpIsoAnchor == null && orgIsoAnchor != null)
            {
                
                if (orgIsoAnchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
                {
                    ElementDecl orgElemDecl = (ElementDecl) orgIsoAnchor;
                    // The owning schema's wrapper is fetched, or created and registered by the
                    // taxonomy set, so the element wrapper can live inside it.
                    XMLSchemaWrapper wrpElemDeclSchema = (XMLSchemaWrapper) wrpTaxonomySet.getWrpSchemaPutIfNeeded(orgElemDecl.OwnerXMLSchema);
                    
                    if (wrpElemDeclSchema != null)
                    {
                        // Prefers the element declaration the schema wrapper already holds under
                        // the same name, and creates a new ElementDeclWrapper only when it has
                        // none.
                        m_wrpIsoAnchor = wrpElemDeclSchema.getElementDeclByName(orgElemDecl.Name);
                        
                        if (m_wrpIsoAnchor == null)
                        {
                            m_wrpIsoAnchor = new ElementDeclWrapper(wrpElemDeclSchema, null, orgElemDecl);
                        }
                    }
                    else
                    {
                        // Without a schema wrapper the original ElementDecl is used unwrapped and
                        // a message goes to standard error; construction still continues.
                        m_wrpIsoAnchor = orgIsoAnchor;
                        System.Console.Error.WriteLine("[INTERNAL ERROR] IsolatedLinkInformation#()");
                    }
                }
                else if (orgIsoAnchor is ResourceAnchor)
                {
                    ResourceAnchor orgResAnchor = (ResourceAnchor) orgIsoAnchor;
                    Locator orgDefLoc = orgResAnchor.DefinitionLocator;
                    // The definition locator's wrapper is looked up first in the shared map, then
                    // in the taxonomy set.
                    Locator wrpDefLoc = (Locator) orgObjToWrpObjMap[orgDefLoc];
                    
                    if (wrpDefLoc == null)
                    {
                        wrpDefLoc = wrpTaxonomySet.getWrpLocator(orgDefLoc);
                    }
                    
                    // Built even when no definition-locator wrapper exists yet; the step below
                    // arranges for it to be filled in later.
                    m_wrpIsoAnchor = new ResourceAnchorWrapper(wrpDefLoc, orgResAnchor);
                    
                    if (wrpDefLoc == null)
                    {
                        // Parks the anchor under the original definition locator, so whichever
                        // link-information constructor later wraps that locator can set
                        // DefinitionLocator.
                        wrpTaxonomySet.putWrpAnchor(orgDefLoc, m_wrpIsoAnchor);
                    }
                }
                else if (orgIsoAnchor is UserNode)
                {
                    UserNode orgUserNode = (UserNode) orgIsoAnchor;
                    // The UserNode wrapper is tied to the wrapper-layer document, not the
                    // original's.
                    XBRLDocument doc = wrpXlDecl.OwnerDocument;
                    
                    m_wrpIsoAnchor = new UserNodeWrapper(doc, orgUserNode);
                }
                else if (orgIsoAnchor is UnresolvedAnchor)
                {
                    UnresolvedAnchor orgUnresolvedAnchor = (UnresolvedAnchor) orgIsoAnchor;
                    m_wrpIsoAnchor = new UnresolvedAnchorWrapper(wrpTaxonomySet, orgUnresolvedAnchor);
                }
                
                if (m_wrpIsoAnchor != null)
                {
                    // Registers the wrapper under the original anchor so later lookups through
                    // getWrpAnchor reuse it.
                    wrpTaxonomySet.putWrpAnchor(orgIsoAnchor, m_wrpIsoAnchor);
                }
                else
                {
                    // Reached only when the anchor matches none of the four branches, since each
                    // branch leaves a non-null value.
                    String[] _mes = new String[]{"anchor not found: " + orgIsoAnchor};
                    throw new XBRLDataException(0, _mes, null);
                }
            }
        }
        public override System.String ToString()
        {
            // Delegates to the original, so the text matches the unwrapped object's.
            return m_orgLinkInfo.ToString();
        }


        /// <summary> An origin XLinkDeclWrapper object.</summary>
        private XLinkDeclWrapper m_wrpXlDecl;
        
        /// <summary> An origin LinkInformation object.</summary>
        private IsolatedLinkInformation m_orgLinkInfo;
        
        /// <summary> An origin Locator object.</summary>
        private Locator m_wrpIsoLoc;
        
        /// <summary> An origin Anchor object.</summary>
        private Anchor m_wrpIsoAnchor;
    }
}
