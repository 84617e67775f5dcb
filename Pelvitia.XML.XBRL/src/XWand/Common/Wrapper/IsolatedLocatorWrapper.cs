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
    /// Language) 1.0 isolated locator element that conforms to jp.c.58 XBRL 1.0 
    /// Recommendation.
    /// Difference from a regular Locator is that an IsolatedLocator has an Anchor in it inself, 
    /// and does not have a href attribute.
    /// This class is an abstract wrapper class corresponding to the IsolatedLocator class.
    /// 
    /// </summary>
    /// <seealso cref="Locator">
    /// </seealso>
    /// <seealso cref="LinkInformation">
    /// </seealso>
    /// <version>  Xwand 100
    /// </version>
    [Serializable]
    public abstract class IsolatedLocatorWrapper:LocatorInt, Locator, TitleHolder
    {
        virtual public Locator OrgLocator
        {
            get
            {
                    // An isolated link record has one locator, so the original is always the
                    // locator of the original isolated link information.
                    return m_wrpLinkInfo.OrgIsolatedLinkInformation.Locator;
                }
        }
        /// <summary>
        /// Returns the ID attribute of this IsolatedLocator.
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
        /// Returns the title attribute of this IsolatedLocator.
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
        /// Returns the label attribute of this IsolatedLocator.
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
        /// Returns the owner of this IsolatedLocator.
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
        /// Returns an XLinkDecl object that this IsolatedLocator belongs to.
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
        /// Returns the type of this IsolatedLocator.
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
        /// Returns titles of this IsolatedLocator.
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
        /// Returns referenced role type of this IsolatedLocator.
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
        /// Returns referenced anchor of this IsolatedLocator.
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
		/// Returns referenced resource of this IsolatedLocator.
		/// This function helps perform associateAnchorsWithResources() in
		/// XBRLManager with respect to referenceLinkbase.
		/// @since 100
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
        /// Returns the TaxonomySet this IsolatedLocator belongs to.
        /// @since 100
        /// </summary>
        virtual public TaxonomySetWrapper TaxonomySet
        {
            get
            {
                return m_wrpLinkInfo.TaxonomySet;
            }
        }

        /// <summary> Constructs an IsolatedLocatorWrapper object using jp.c.58 XBRL1.0 XML element.
        /// </summary>
        /// <param name="wrpLinkInfo">IsolatedLinkInformationWrapper
        /// </param>
        public IsolatedLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
        {
            m_wrpLinkInfo = wrpLinkInfo;
        }
        /// <summary> Returns the role which is the source or destination of this isolated locator
        /// 
        /// </summary>
        /// <returns> Role attribute.
        /// </returns>
        /// <exception cref="System.NotSupportedException">This operation is not supported.</exception>
        public System.String Role
        {
            get
            {
                return OrgLocator.Role;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public void addTitle(Title title)
        {
            throw new NotSupportedException();
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public void insertTitle(Title title, Title ref_Renamed)
        {
            throw new NotSupportedException();
        }
        /// <summary> This function is not supported. It always throws an exception.</summary>
        public bool removeTitle(Title title)
        {
            throw new NotSupportedException();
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
        /// <param name="xlDecl">XLinkDecl to be the owner
        /// </param>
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
        /// Picks the isolated locator subclass from the link type; an unlisted type returns null,
        /// and the caller stores that null in its map as it is.
        /// </summary>
        public static IsolatedLocatorWrapper createLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
        {

            IsolatedLocatorWrapper ret = null;

            switch (wrpLinkInfo.LinkType)
            {
                case LinkType.LINK_TYPE_PRESENTATION:
                    ret = new IsolatedPresentationLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_CALCULATION:
                    ret = new IsolatedCalculationLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_DEFINITION:
                    ret = new IsolatedDefinitionLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_LABEL:
                    ret = new IsolatedLabelLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_REFERENCE:
                    ret = new IsolatedReferenceLocatorWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_UNSPECIFIED:
                    ret = new IsolatedUserLocatorWrapper(wrpLinkInfo);
                    break;
                default:
                    break;
            }

            return ret;
        }
        /// <summary> An origin LinkInformationWrapper.</summary>
        private IsolatedLinkInformationWrapper m_wrpLinkInfo;
    }
}
