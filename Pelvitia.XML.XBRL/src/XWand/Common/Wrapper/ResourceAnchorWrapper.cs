namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
    using System;
    using System.Xml;
    
    using Pelvitia.XML.XBRL.XWand.Common.Internal;
    using Pelvitia.XML.XBRL.XWand.User;
    
    /// <summary> Object model for organizing an XBRL(eXtensible Business Reporting 
    /// Language) 1.0 Label Anchor and Reference Anchor.
    /// This class is a wrapper class corresponding to the ResourceAnchor class.
    /// 
    /// </summary>
    /// <seealso cref="ResourceAnchor">
    /// </seealso>
    /// <version>  XWand 100
    /// </version>
    [Serializable]
    public sealed class ResourceAnchorWrapper : ResourceAnchor, Anchor
    {
        /// <summary>
        /// Returns the DefinitionLocator of the ResourceAnchor. The dDefinitionLocator is
        /// used in LinkbaseBottomUpTraversal.
        /// 
        /// </summary>
        /// <returns> DefinitionLocator object.
        /// @since 100
        /// </returns>
        public Locator DefinitionLocator
        {
            get
            {
                return m_wrpDefLoc;
            }
            set
            {
                // This is the only writable member; the link information wrappers set it to relink
                // an anchor to a newly made locator wrapper.
                m_wrpDefLoc = value;
            }
        }
        /// <summary>
        /// Returns whether the DefinitionLocator has been registered
        /// to the ResourceAnchor.
        /// 
        /// </summary>
        /// <returns> DefinitionLocatorRegistered flag.
        /// @since 100
        /// </returns>
        public bool DefinitionLocatorRegistered
        {
            get
            {
                return m_orgResourceAnchor.DefinitionLocatorRegistered;
            }
        }
        /// <summary>
        /// Returns the owner document of this ResourceAnchor.
        /// 
        /// </summary>
        /// <returns> the owner document.
        /// @since 100
        /// </returns>
        public XBRLDocument OwnerDocument
        {
            get
            {
                // Throws NullReferenceException while no definition locator is set, since the
                // wrapper may be made with a null one.
                return m_wrpDefLoc.OwnerDocument;
            }
        }
        /// <summary>
        /// Returns the resource of this ResourceAnchor.
        /// @since 100
        /// </summary>
        public Resource Resource
        {
            get
            {
                // Reads go to the original anchor; only the definition locator belongs to the
                // wrapper.
                return m_orgResourceAnchor.Resource;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the ResourceAnchor as DOM Element
        /// @since 100
        /// </summary>
        public XmlElement ResourceAsElement
        {
            get
            {
                return m_orgResourceAnchor.ResourceAsElement;
            }
        }

        /// <summary>
        /// Returns the resource of this ResourceAnchor as an element.
        /// </summary>
        /// <returns> Resource as element.
        /// @since 100
        /// </returns>
        public XmlElement getResourceAsElement(bool removeNsDecl)
        {
            return m_orgResourceAnchor.getResourceAsElement(removeNsDecl);
        }

        /// <summary>
        /// Returns the anchor type.
        /// @since 100
        /// </summary>
        public AnchorType AnchorType
        {
            get
            {
                return m_orgResourceAnchor.AnchorType;
            }
        }
        public ResourceAnchorWrapper(Locator wrpDefLoc, ResourceAnchor orgResourceAnchor)
        {
            // May be null; it is filled in later when the locator wrapper is created.
            m_wrpDefLoc = wrpDefLoc;
            m_orgResourceAnchor = orgResourceAnchor;
        }

        public override System.String ToString()
        {
            return m_orgResourceAnchor.ToString();
        }

        /// <summary> An DefinitionLocatorWrapper object.</summary>
        private Locator m_wrpDefLoc;
        /// <summary> An Original ResourceAnchor object.</summary>
        private ResourceAnchor m_orgResourceAnchor;
    }
}
