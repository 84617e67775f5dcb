namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
    using System;
    
    using Pelvitia.XML.XBRL.XWand.Common.Internal;
    using Pelvitia.XML.XBRL.XWand.Helper;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
    using Pelvitia.XML.XBRL.XWand.User;
    using Pelvitia.XML.XBRL.XWand.User.wrapper;
    
    /// <summary> Object model for organizing an XBRL(eXtensible Business Reporting 
    /// Language) 1.0 locator element that conforms to jp.c.58 XBRL 1.0 Recommendation.
    /// This class is an abstract wrapper class corresponding to the Locator class.
    /// 
    /// </summary>
    /// <seealso cref="Locator">
    /// </seealso>
    /// <seealso cref="LinkInformation">
    /// </seealso>
    /// <version>  Xwand 100
    /// </version>
    [Serializable]
    public abstract class LocatorWrapper : LocatorInt, Locator, TitleHolder
    {
        virtual public Locator OrgLocator
        {
            get
            {
                // A reference comparison against the owning record's source wrapper. A locator
                // wrapper shared with another record whose source it is not resolves to that
                // record's destination.
                if (m_wrpLinkInfo.SrcLocator == this)
                {
                    return m_wrpLinkInfo.OrgLinkInformation.SrcLocator;
                }
                else
                {
                    return m_wrpLinkInfo.OrgLinkInformation.DestLocator;
                }
            }
        }

        /// <summary>
        /// Returns the ID attribute of this locator.
        /// @since 100
        /// </summary>
        virtual public System.String Id
        {
            get
            {
                return OrgLocator.Id;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the title attribute of this locator.
        /// @since 100
        /// </summary>
        virtual public System.String Title
        {
            get
            {
                return OrgLocator.Title;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the label attribute of this locator.
        /// @since 100
        /// </summary>
        virtual public System.String Label
        {
            get
            {
                return OrgLocator.Label;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the owner of this locator.
        /// @since 100
        /// </summary>
        virtual public XBRLDocument OwnerDocument
        {
            get
            {
                return OwnerXLinkDecl.OwnerDocument;
            }
        }

        /// <summary>
        /// Returns an XLinkDecl object that this locator belongs to.
        /// @since 100
        /// </summary>
        virtual public XLinkDecl OwnerXLinkDecl
        {
            get
            {
                return m_wrpLinkInfo.OwnerXLinkDecl;
            }
        }

        /// <summary>
        /// Returns the type of this locator.
        /// @since 100
        /// </summary>
        virtual public LinkType LocatorType
        {
            get
            {
                return OrgLocator.LocatorType;
            }
        }

        /// <summary>
        /// Returns titles of this locator.
        /// @since 100
        /// </summary>
        virtual public TitleList Titles
        {
            get
            {
                return OrgLocator.Titles;
            }
        }

        /// <summary>
        /// Returns referenced role type of this locator.
        /// This function helps perform associateRoleTypeLocatorPresentation()
        /// in XBRLManager when reading XBRL document for initialization.
        /// @since 100
        /// </summary>
        /// <seealso><link>XBRLManager#associateRoleTypeLocatorPresentation(XLinkDecl)</link></seealso>
        virtual public RoleTypeInt RoleType
        {
            get
            {
                XBRLDocument doc = OwnerDocument;
                System.String roleURI = Role;
                // A locator without a role has no role type; no lookup is made.
                return (roleURI == null)?null:(RoleTypeInt) XBRLUtils.getRoleTypeByRoleURI(doc, roleURI);
            }
        }

        /// <summary>
        /// Returns referenced anchor of this locator.
        /// This function helps perform associateArcrelationsWithLocatorsAnchors() and
        /// associateAnchorsWithResources() in XBRLParser with respect to definitonLinkbase.
        /// @since 100
        /// </summary>
        /// <seealso><link>XBRLParser#associateArcrelationsWithLocatorsAnchors(Reader)</link></seealso>
        /// <seealso><link>XBRLParser#associateAnchorsWithResources(Reader)</link></seealso>
        virtual public Anchor ReferencedAnchor
        {
            get
            {
                // The lookup is given this wrapper, so it works on the wrapper layer, not on the
                // original locator.
                return LinkbaseUtils.getReferencedAnchor(this);
            }
        }

        /// <summary>
        /// Returns referenced resource of this locator.
        /// This function helps perform associateAnchorsWithResources() in
        /// XBRLManager with respect to referenceLinkbase.
        /// @since 100.
        /// </summary>
        /// <seealso><link>XBRLManager#associateAnchorsWithResources(Reader)</link></seealso>
        virtual public Resource ReferencedResource
        {
            get
            {
                return LinkbaseUtils.getReferencedResource(this);
            }
        }

        /// <summary>
        /// Returns the TaxonomySet this locator belongs to.
        /// @since 100
        /// </summary>
        virtual public TaxonomySetWrapper TaxonomySet
        {
            get
            {
                return m_wrpLinkInfo.TaxonomySet;
            }
        }

        /// <summary> Constructs an LocatorWrapper object using jp.c.58 XBRL1.0 XML element.
        /// </summary>
        /// <param name="wrpLinkInfo">LinkInformationWrapper
        /// </param>
        public LocatorWrapper(LinkInformationWrapper wrpLinkInfo)
        {
            m_wrpLinkInfo = wrpLinkInfo;
        }
        /// <summary> Returns the role which is the source or destination of LinkInformation.
        /// 
        /// </summary>
        /// <returns> Role attribute.
        /// </returns>
        public System.String Role
        {
            get
            {
                return OrgLocator.Role;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public void addTitle(Title title)
        {
            throw new System.NotSupportedException();
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public void insertTitle(Title title, Title ref_Renamed)
        {
            throw new System.NotSupportedException();
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public bool removeTitle(Title title)
        {
            throw new System.NotSupportedException();
        }
        /// <summary> Returns whether this locator has a title.
        /// 
        /// </summary>
        /// <returns> true if this locator has a title
        /// </returns>
        public bool hasTitles()
        {
            return OrgLocator.hasTitles();
        }
		
        /// <summary> Clones this Locator without any parent object
        /// 
        /// </summary>
        /// <returns> Clone of this Locator
        /// </returns>
        public Locator clone(XLinkDecl xlDecl)
        {
            // The clone is made from the original locator and is not a wrapper.
            return OrgLocator.clone(xlDecl);
        }

        public override System.String ToString()
        {
            return OrgLocator.ToString();
        }
        /// <summary>
        /// Picks the locator subclass from the link type; an unlisted type returns null, and the
        /// caller stores that null in its map as it is.
        /// </summary>
        public static LocatorWrapper createLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
        {

            LocatorWrapper ret = null;

            switch (wrpLinkInfo.LinkType)
            {
                case LinkType.LINK_TYPE_PRESENTATION:
                    ret = new PresentationLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_CALCULATION:
                    ret = new CalculationLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_DEFINITION:
                    ret = new DefinitionLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_LABEL:
                    ret = new LabelLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_REFERENCE:
                    ret = new ReferenceLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_UNSPECIFIED:
                    ret = new UserLocatorWrapper(wrpLinkInfo);
                    break;
                default:
                    break;
            }

            return ret;
        }
        /// <summary> An origin LinkInformationWrapper.</summary>
        private LinkInformationWrapper m_wrpLinkInfo;
    }
}
