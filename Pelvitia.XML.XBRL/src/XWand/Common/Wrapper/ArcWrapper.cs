namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
    using System;
    
    using Pelvitia.XML.XBRL.Support;
    using Pelvitia.XML.XBRL.XWand.Common.Internal;
    using Pelvitia.XML.XBRL.XWand.Helper;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
    using Pelvitia.XML.XBRL.XWand.User;
    using Pelvitia.XML.XBRL.XWand.User.wrapper;
    
    /// <summary> Object model for organizing an XBRL(eXtensible Business Reporting 
    /// Language) 1.0 arc element that conforms to jp.c.58 XBRL 1.0 Recommendation.
    /// This class is an abstract wrapper class corresponding to the Arc class.
    /// 
    /// </summary>
    /// <seealso cref="Arc">
    /// </seealso>
    /// <version>  Xwand 100
    /// </version>
    [Serializable]
    public abstract class ArcWrapper:ArcInt, Arc, TitleHolder
    {
        virtual public Arc OrgArc
        {
            get
            {
                    // Every read goes through the original arc held by the wrapped link
                    // information, so this wrapper keeps no copy of the arc's attributes.
                    return m_wrpLinkInfo.OrgLinkInformation.Arc;
                }

        }
        /// <summary>
        /// Returns the arcrole type definition of this arc.
        /// @since 100
        /// </summary>
        virtual public ArcroleTypeInt ArcroleType
        {
            get
            {
                
                // The arcrole type is looked up in the wrapper's owner document, not in the
                // original arc's document.
                XBRLDocument doc = OwnerDocument;
                System.String arcroleURI = Arcrole;
                
                // An arc with no arcrole has no arcrole type; no lookup is made.
                return (arcroleURI == null)?null:(ArcroleTypeInt) XBRLUtils.getArcroleTypeByArcroleURI(doc, arcroleURI);
            }
        }
        /// <summary>
        /// Returns the actuate attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public System.String Actuate
        {
            get
            {
                return OrgArc.Actuate;
            }
            set
            {
                // The wrapper is read-only; every setter and title change throws
                // NotSupportedException.
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the show attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public System.String Show
        {
            get
            {
                return OrgArc.Show;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the title attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public System.String Title
        {
            get
            {
                return OrgArc.Title;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the use attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public System.String Use
        {
            get
            {
                return OrgArc.Use;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the use attribute specified flag of this arc.
        /// @since 100
        /// </summary>
        virtual public bool UseSpecified
        {
            get
            {
                return OrgArc.UseSpecified;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the priority attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public int Priority
        {
            get
            {
                return OrgArc.Priority;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the priority attribute specified flag of this arc.
        /// @since 100
        /// </summary>
        virtual public bool PrioritySpecified
        {
            get
            {
                return OrgArc.PrioritySpecified;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the order attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public double Order
        {
            get
            {
                return OrgArc.Order;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the order attribute specified flag of this arc.
        /// @since 100
        /// </summary>
        virtual public bool OrderSpecified
        {
            get
            {
                return OrgArc.OrderSpecified;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the list of user defined attribute of this arc.
        /// @since 100
        /// </summary>
        virtual public UserAttrList UserAttrs
        {
            get
            {
                return OrgArc.UserAttrs;
            }
        }

        public bool hasUserAttrs()
        {
            // The cast assumes the original arc also implements ArcInt; any other arc throws
            // InvalidCastException.
            return ((ArcInt) OrgArc).hasUserAttrs();
        }

        /// <summary>
        /// Returns the owner of this arc.
        /// @since 100
        /// </summary>
        virtual public XBRLDocument OwnerDocument
        {
            get
            {
                // The owner document comes from the wrapper-layer XLinkDecl, so it belongs to the
                // wrapper tree.
                return OwnerXLinkDecl.OwnerDocument;
            }
        }
        /// <summary>
        /// Returns an XLinkDecl object that this arc belongs to.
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
        /// Returns the type of this arc.
        /// @since 100
        /// </summary>
        virtual public LinkType ArcType
        {
            get
            {
                return OrgArc.ArcType;
            }
        }
        /// <summary>
        /// Returns the title of this arc.
        /// @since 100
        /// </summary>
        virtual public TitleList Titles
        {
            get
            {
                return OrgArc.Titles;
            }
        }
        /// <summary>
        /// Returns the TaxonomySet of this arc.
        /// @since 100
        /// </summary>
        virtual public TaxonomySetWrapper TaxonomySet
        {
            get
            {
                return m_wrpLinkInfo.TaxonomySet;
            }
        }
        /// <summary> For debug. 
        /// </summary>
        virtual public System.String Signature
        {
            get
            {
                    // Like hasUserAttrs, this depends on the original arc implementing ArcInt.
                    return ((ArcInt) OrgArc).Signature;
                }
        }
        /// <summary> Constructs an ArcWrapper object using jp.c.58 XBRL1.0 XML element.
        /// </summary>
        /// <param name="wrpLinkInfo">LinkInformationWrapper.
        /// </param>
        public ArcWrapper(LinkInformationWrapper wrpLinkInfo)
        {
            m_wrpLinkInfo = wrpLinkInfo;
        }
        /// <summary> Returns the arcrole of this arc.
        /// 
        /// </summary>
        /// <returns> Arcrole.
        /// </returns>
        public System.String Arcrole
        {
            get
            {
                return OrgArc.Arcrole;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        /// <summary> Clones this Arc without any parent object
        /// 
        /// </summary>
        /// <returns> Clone of this Arc
        /// </returns>
        public Arc clone(XLinkDecl xlDecl)
        {
            // The clone is made from the original arc, so the result is not a wrapper.
            return OrgArc.clone(xlDecl);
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
        /// <summary> Returns whether this arc has a title.
        /// 
        /// </summary>
        /// <returns> true if this arc has a title
        /// </returns>
        public bool hasTitles()
        {
            return OrgArc.hasTitles();
        }

        public override System.String ToString()
        {
            return OrgArc.ToString();

        }

        /// <summary>
        /// Chooses the concrete wrapper from the link type of the link information; an unlisted
        /// link type returns null.
        /// </summary>
        public static ArcWrapper createArcWrapper(LinkInformationWrapper wrpLinkInfo)
        {
            ArcWrapper ret = null;

            // Reads LinkType from the wrapper, which passes it on from the original link
            // information.
            switch (wrpLinkInfo.LinkType)
            {

                case LinkType.LINK_TYPE_PRESENTATION:
                    ret = new PresentationArcWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_CALCULATION:
                    ret = new CalculationArcWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_DEFINITION:
                    ret = new DefinitionArcWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_LABEL:
                    ret = new LabelArcWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_REFERENCE:
                    ret = new ReferenceArcWrapper(wrpLinkInfo);
                    break;
                case LinkType.LINK_TYPE_UNSPECIFIED:
                    ret = new UserArcWrapper(wrpLinkInfo);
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
