/*
 * Wraps one locator–arc–locator link-information object so that its source locator, destination
 * locator and arc appear as wrapper objects tied to a wrapper XLinkDecl. The constructor looks
 * each original up in the caller's orgObjToWrpObjMap and creates and registers a wrapper only when
 * none is there, so link-information wrappers built with the same map share one wrapper per
 * original object. Attributes are read from the original and the RegisteredToXLinkDecl setter
 * throws, while OwnerLinkModel is the one field that can change after construction.
 */
namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
    using System;
    using System.Collections;
    
    using Pelvitia.XML.XBRL.XWand.Common.Internal;
    using Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
    using Pelvitia.XML.XBRL.XWand.User;
    using Pelvitia.XML.XBRL.XWand.User.wrapper;

    /// <summary> Object model for organizing an XBRL(eXtensible Business Reporting 
    /// Language) 1.0 extended link arc information (locator-arc-locator).
    /// This is a wrapper class corresponding to the LinkInformation class
    /// 
    /// </summary>
    /// <seealso cref="LinkInformation">
    /// </seealso>
    /// <version>  XWand 100
    /// </version>
    [Serializable]
    public sealed class LinkInformationWrapper : LinkInformationInt, LinkInformation
    {
        /// <summary>
        /// LocatorWrapper.OrgLocator and ArcWrapper.OrgArc read the original locators and arc back
        /// through this property.
        /// </summary>
        public LinkInformation OrgLinkInformation
        {
            get
            {
                return m_orgLinkInfo;
            }

        }

        public bool RegisteredToXLinkDecl
        {
            get
            {
                // The original must also implement LinkInformationInt, or this cast throws
                // InvalidCastException.
                return  ((LinkInformationInt) m_orgLinkInfo).RegisteredToXLinkDecl;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Locator SrcLocator
        {
            get
            {
                // LocatorWrapper.OrgLocator compares itself with this property to decide whether
                // to read the original's source or destination locator.
                return m_wrpSrcLoc;
            }

        }

        public Locator DestLocator
        {
            get
            {
                // When the original's source and destination are the same object, the destination
                // lookup finds the source wrapper already in the map, so both properties return
                // one wrapper.
                return m_wrpDestLoc;
            }
        }

        public Arc Arc
        {
            get
            {
                return m_wrpArc;
            }
        }

        public XBRLDocument OwnerDocument
        {
            get
            {
                return OwnerXLinkDecl.OwnerDocument;
            }
        }

        public XLinkDecl OwnerXLinkDecl
        {
            get
            {
                return m_wrpXlDecl;
            }
        }

        public Link OwnerLink
        {
            get
            {
                // Null until OwnerLinkModel has been set.
                return (m_linkModel != null) ? m_linkModel.Link : null;
            }
        }
        public LinkType LinkType
        {
            get
            {
                // The locator and arc factories switch on this value during construction.
                return m_orgLinkInfo.LinkType;
            }
        }

        public TaxonomySetWrapper TaxonomySet
        {
            get
            {
                return m_wrpXlDecl.TaxonomySet;
            }
        }

        public LinkInformationWrapper(XLinkDeclWrapper wrpXlDecl, LinkInformation orgLinkInfo, IDictionary orgObjToWrpObjMap)
        {

            // Both fields are set first because TaxonomySet reads m_wrpXlDecl and the factories
            // below read LinkType from m_orgLinkInfo.
            m_wrpXlDecl = wrpXlDecl;
            m_orgLinkInfo = orgLinkInfo;
            
            TaxonomySetWrapper wrpTaxonomySet = TaxonomySet;
            
            
            Locator orgSrcLoc = m_orgLinkInfo.SrcLocator;
            // Reuses a wrapper that another link-information wrapper built with the same map for
            // this original locator.
            m_wrpSrcLoc = (Locator) orgObjToWrpObjMap[orgSrcLoc];
            
            if (m_wrpSrcLoc == null)
            {
                m_wrpSrcLoc = LocatorWrapper.createLocatorWrapper(this);
                orgObjToWrpObjMap[orgSrcLoc] = m_wrpSrcLoc;
                
                // A ResourceAnchorWrapper stored earlier under this original locator, before the
                // locator had a wrapper, receives the new wrapper as its DefinitionLocator.
                Anchor orgDefLocAnchor = wrpTaxonomySet.getWrpAnchor(orgSrcLoc);
                
                if (orgDefLocAnchor != null)
                {
                    if (orgDefLocAnchor is ResourceAnchorWrapper)
                    {
                        ((ResourceAnchorWrapper) orgDefLocAnchor).DefinitionLocator = m_wrpSrcLoc;
                    }
                }
            }
            
            
            Locator orgDestLoc = m_orgLinkInfo.DestLocator;
            // Same reuse-or-create steps as for the source locator, applied to the destination.
            m_wrpDestLoc = (Locator) orgObjToWrpObjMap[orgDestLoc];
            
            if (m_wrpDestLoc == null)
            {
                m_wrpDestLoc = LocatorWrapper.createLocatorWrapper(this);
                orgObjToWrpObjMap[orgDestLoc] = m_wrpDestLoc;
                
                Anchor orgDefLocAnchor = wrpTaxonomySet.getWrpAnchor(orgDestLoc);
                
                if (orgDefLocAnchor != null)
                {
                    if (orgDefLocAnchor is ResourceAnchorWrapper)
                    {
                        ((ResourceAnchorWrapper) orgDefLocAnchor).DefinitionLocator = m_wrpDestLoc;
                    }
                }
            }
            
            Arc orgArc = m_orgLinkInfo.Arc;
            // The arc goes into the same map, so arcs shared between link-information objects also
            // get a single wrapper.
            m_wrpArc = (Arc) orgObjToWrpObjMap[orgArc];
            
            if (m_wrpArc == null)
            {
                // The factory picks the ArcWrapper subclass from LinkType.
                m_wrpArc = ArcWrapper.createArcWrapper(this);
                orgObjToWrpObjMap[orgArc] = m_wrpArc;
            }
        }

        public bool isEquivalent(LinkInformation linkInfo)
        {   
            // Compares using the original, so the wrapping plays no part in equivalence.
            return m_orgLinkInfo.isEquivalent(linkInfo);
        }

        public LinkInformation clone(XLinkDecl xlDecl)
        {
            // Returns whatever the original's clone returns, with no wrapping added here.
            return m_orgLinkInfo.clone(xlDecl);
        }

        public LinkModel OwnerLinkModel
        {
            get
            {
                return m_linkModel;
            }
            set
            {
                // OwnerLink reads the Link through this value.
                m_linkModel = value;
            }
        }

        public override System.String ToString()
        {
            return m_orgLinkInfo.ToString();
        }


        /// <summary> An origin XLinkDeclWrapper object.</summary>
        private XLinkDeclWrapper m_wrpXlDecl;

        /// <summary> An origin LinkInformation object.</summary>
        private LinkInformation m_orgLinkInfo;

        /// <summary> An origin Locator object.</summary>
        private Locator m_wrpSrcLoc;

        /// <summary> An destination Locator object.</summary>
        private Locator m_wrpDestLoc;

        /// <summary> An Arc object.</summary>
        private Arc m_wrpArc;

        /// <summary> An LinkModel object which has this LinkInformation.</summary>
        private LinkModel m_linkModel;
    }
}
