using System;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
	/// <written>
	///
	/// Create Date	:	2007/01/15
	///
	/// </written>
	///
	/// <summary>
	///
	/// XLinkDecl call back wrapper.
	///
	/// Date	: 2004/09/21
	///
	/// Update	: 2005/05/25
	///
	/// Version	: 130
	///
	///
	///
	/// The general wrapper implementation for <code>XLinkDecl</code>.
	///
	/// This class is mostly used by the classes <code>XBRLDocumentModifyWrapper</code>
	/// and <code>XBRLDocumentCopyWrapper</code>
	///
	///
	/// </summary>
	/// <remarks>
	///
	/// update history
	/// 2005/05/25
	/// v130 toArray変更対応
	///
	/// </remarks>
	[Serializable]
	public class XLinkDeclWrapper : XLinkDeclInt, XLinkDecl, TitleHolder, DocumentationHolder
	{
		/// <summary>The XBRL document wrapper that contains the XBRL link declaration (Wrapped object) </summary>
		protected internal XBRLDocumentWrapper m_wrpXbrlDoc;

		/// <summary>The XBRL XLink declaration (Wrapped object) </summary>
		protected internal XLinkDecl m_orgXlDecl;

		/// <summary>The wrapper for link information list </summary>
		protected internal LinkInformationListImpl m_wrpLinkInfoList;

		/// <summary>The wrapper for isolated link information list </summary>
		protected internal IsolatedLinkInformationListImpl m_wrpIsoLinkInfoList;

		/// <summary>
		///
		/// Get the id of this XBRL XLink declaration subtree (XBRLLinks element
		/// or
		/// extended link (exLink) data type element)
		///
		///
		/// @return the id of the XBRL XLink declaration subtree, <tt>null</tt>
		/// if the id does not exist
		///
		/// </summary>
		virtual public System.String Id
		{
			// Reads pass straight through to the wrapped declaration, so the value always reflects
			// the original; the setter rejects any change because this wrapper is read-only.
			get { return m_orgXlDecl.Id; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// Get the language notation (xml:lang) of this XBRL XLink declaration
		/// subtree
		/// (XBRLLinks element or extended link (exLink) data type element)
		///
		///
		/// @return the language notation of the XBRL XLink declaration subtree,
		/// <tt>null</tt> if the language notation does not exist
		///
		/// </summary>
		virtual public System.String Language
		{
			// Same pass-through as Id: the original's language is returned unchanged and
			// assignment always throws NotSupportedException.
			get { return m_orgXlDecl.Language; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// Get the title (xlink:title) of this XBRL XLink declaration
		/// (XBRLLinks element or extended link (exLink) data type element)
		///
		///
		/// @return the title of the XBRL XLink declaration, <tt>null</tt> if the
		/// title does not exist
		///
		/// </summary>
		virtual public System.String Title
		{
			// Only the single title string is exposed here; the full title list comes from Titles,
			// and setting either way is refused.
			get { return m_orgXlDecl.Title; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// Check wheter the role (xlink:role) attrubute is specified in this
		/// XBRL XLink declaration data type (extended link (exLink) data type
		/// element)
		///
		///
		/// @return <tt>true</tt> is the role attribute is specified in this XBRL
		/// XLink declaration, <tt>false</tt> if not
		///
		/// </summary>
		virtual public bool RoleSpecified
		{
			// Pass-through of the original's flag; callers that only need to know whether a role
			// exists can use this instead of testing Role for null.
			get { return m_orgXlDecl.RoleSpecified; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// Get the link information list of this XBRL XLink declaration
		/// (extended link (exLink) data type element)
		///
		///
		/// @return the link information list
		///
		/// @see #getIsolatedLinkInformationList()
		///
		/// </summary>
		virtual public LinkInformationList LinkInformationList
		{
			// Returns the wrapper list built once in the constructor, not the original's list, so
			// every entry is a wrapper tied to this declaration.
			get { return m_wrpLinkInfoList; }
		}

		/// <summary>
		///
		/// Get the isolated link information list of this XBRL XLink declaration
		/// (extended link (exLink) data type element)
		///
		///
		/// @return the isolated link information list
		///
		/// @see #getLinkInformationList()
		///
		/// </summary>
		virtual public IsolatedLinkInformationList IsolatedLinkInformationList
		{
			// Like LinkInformationList, this is the wrapper list filled at construction; later
			// changes to the original's isolated list are not reflected here.
			get { return m_wrpIsoLinkInfoList; }
		}

		/// <summary>
		///
		/// Get the owner XBRL document of this XBRL XLink declaration
		///
		///
		/// @return the owner document of the XBRL XLink declaration, null if
		/// the XBRL XLink declaration does not exist
		///
		/// </summary>
		virtual public XBRLDocument OwnerDocument
		{
			// Returns the document wrapper given to the constructor, so callers stay inside the
			// wrapped object graph rather than reaching the original document.
			get { return m_wrpXbrlDoc; }
		}

		/// <summary>
		///
		/// Get the title list (xlink:title) of this XBRL XLink declaration
		/// (XBRLLinks element or extended link (exLink) data type element)
		///
		///
		/// @return the title list of this XBRL XLink declaration
		///
		/// </summary>
		virtual public TitleList Titles
		{
			// Handed back from the original directly, not wrapped; its entries are the original's
			// title objects.
			get { return m_orgXlDecl.Titles; }
		}

		/// <summary>
		///
		/// Get the documentation list (link:documentation) of this XBRL XLink
		/// declaration
		/// (extended link (exLink) data type element, optional)
		///
		///
		/// @return the documentation list of the extended link, empty list if
		/// the documentation does not exist
		///
		/// </summary>
		virtual public DocumentationList Documentations
		{
			// Passed through from the original unwrapped, like Titles.
			get { return m_orgXlDecl.Documentations; }
		}

		/// <summary>
		///
		/// Get the data properties of this XBRL XLink declaration
		/// (extended link (exLink) data type element)
		///
		///
		/// @return the data properties of this XBRL XLink declaration
		///
		/// </summary>
		virtual public XBRLDataProperties DataProperties
		{
			// The cast requires the wrapped declaration to also implement XLinkDeclInt; any other
			// XLinkDecl throws InvalidCastException here.
			get { return ((XLinkDeclInt) m_orgXlDecl).DataProperties; }
		}

		/// <summary>
		///
		/// Get the validator object of this XBRL XLink declaration
		/// (extended link (exLink) data type element)
		///
		/// NOTICE: This method is not stable. It will change in the future release.
		///
		///
		/// @return the validator of this XBRL XLink declaration
		///
		/// </summary>
		virtual public Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator Validator
		{
			// Same cast requirement as DataProperties: the original must implement XLinkDeclInt.
			get { return ((XLinkDeclInt) m_orgXlDecl).Validator; }
		}

		/// <summary>
		///
		/// Get the role type object of this XBRL XLink declaration
		/// Return <tt>null</tt> if the corresponding role type is not found
		///
		///
		/// @return the role type of this XBRL XLink declaration
		///
		/// </summary>
		virtual public RoleTypeInt RoleType
		{
			get
			{
				// The lookup goes through the wrapper document, so the role type found belongs to
				// the wrapped taxonomy view.
				XBRLDocument doc = OwnerDocument;
				System.String uri = Role;
				// A declaration without a role gives null without calling the lookup; a role that
				// cannot be resolved also gives null.
				return (uri != (System.Object) null?(RoleTypeInt) XBRLUtils.getRoleTypeByRoleURI(doc, uri):null);
			}
		}

		/// <summary>
		///
		/// Get the wrapper for the taxonomy set to which this link containes
		/// </summary>
		virtual public TaxonomySetWrapper TaxonomySet
		{
			// Shared per document wrapper; initLinkInformationList relies on it to reuse link
			// wrappers across declarations.
			get { return m_wrpXbrlDoc.TaxonomySet; }
		}

		/// <summary>
		///
		/// The constructor.
		///
		///
		/// @param wrpXbrlDoc the XBRL document wrapper that contains the original XBRL
		/// link declaration
		/// <tt>m_wrpXbrlDoc</tt> is set with the given value.
		/// @param orgXlDecl the original XBRL link declaration
		/// <tt>orgXlDecl</tt> is set with the given value.
		///
		/// @see #m_wrpXbrlDoc
		/// @see #m_orgXlDecl
		///
		/// </summary>
		public XLinkDeclWrapper(XBRLDocumentWrapper wrpXbrlDoc, XLinkDecl orgXlDecl)
		{
			// Both fields must be set before initLinkInformationList runs, since it reads
			// m_orgXlDecl and reaches TaxonomySet through m_wrpXbrlDoc; a null document wrapper
			// makes construction fail there.
			m_wrpXbrlDoc = wrpXbrlDoc;
			m_orgXlDecl = orgXlDecl;
			initLinkInformationList ();
		}

		/// <summary>
		///
		/// Get the role (xlink:role) attribute of this XBRL XLink declaration
		/// (extended link (exLink) data type element)
		///
		///
		/// @return the role of the XBRL XLink declaration, <tt>null</tt> if this
		/// element does not have the role attribute
		///
		/// </summary>
		public System.String Role
		{
			// Role feeds RoleType's lookup; a null role means RoleType returns null.
			get { return m_orgXlDecl.Role; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// Initialize the link information list
		///
		///
		/// </summary>
		private void initLinkInformationList()
		{
			// One map is shared by every link wrapper built for this declaration, regular and
			// isolated alike, so they all see the same entries.
			IDictionary dicVmap = new System.Collections.Hashtable();

			// LinkInformationList 情報設定
			LinkInformationList orgLInfoList = m_orgXlDecl.LinkInformationList;
			// Sized to the original's count; after the loop the two lists hold the same number of
			// entries in the same order.
			m_wrpLinkInfoList = new Pelvitia.XML.XBRL.XWand.Common.Impl.LinkInformationListImpl (orgLInfoList.size ());
			int wCnt = 0;
			int max = orgLInfoList.size ();
			for (; wCnt < max; wCnt++)
			{
				LinkInformation orgLinkInfo = orgLInfoList.get (wCnt);
				// Wrappers are cached per original object in the taxonomy set, so an original
				// reached from two declarations maps to one wrapper, and the first declaration to
				// build it stays its parent.
				LinkInformation wrpLinkInfo =
					TaxonomySet.getWrpLinkInfo(orgLinkInfo);
				if (wrpLinkInfo == (System.Object) null)
				{
					wrpLinkInfo = new LinkInformationWrapper (this, orgLinkInfo, dicVmap);
					// Registering the new wrapper before moving on means a later declaration
					// sharing this original reuses it instead of building a duplicate.
					TaxonomySet.putWrpLinkInfo (orgLinkInfo, wrpLinkInfo);
				}
				// Added whether found or built, so order and count follow the original even when a
				// wrapper came from the cache.
				m_wrpLinkInfoList.add (wrpLinkInfo);
			}

			// IsolatedLinkInformationList 情報設定
			IsolatedLinkInformationList orgIsoLInfoList = m_orgXlDecl.IsolatedLinkInformationList;
			// Same build-or-reuse pattern as above, sized and ordered to match the original's
			// isolated list.
			m_wrpIsoLinkInfoList = new Pelvitia.XML.XBRL.XWand.Common.Impl.IsolatedLinkInformationListImpl (orgIsoLInfoList.size ());
			wCnt = 0;
			max = orgIsoLInfoList.size ();
			for (; wCnt < max; wCnt++)
			{
				IsolatedLinkInformation orgIsoLinkInfo = orgIsoLInfoList.get (wCnt);
				IsolatedLinkInformation wrpIsoLinkInfo =
					(IsolatedLinkInformation) TaxonomySet.getWrpObj (orgIsoLinkInfo);
				if (wrpIsoLinkInfo == (System.Object) null)
				{
					wrpIsoLinkInfo =
						new IsolatedLinkInformationWrapper (this, orgIsoLinkInfo, dicVmap);
					// Stored so other declarations sharing this isolated entry get this same
					// wrapper.
					TaxonomySet.putWrpObj (orgIsoLinkInfo, wrpIsoLinkInfo);
				}
				m_wrpIsoLinkInfoList.add (wrpIsoLinkInfo);
			}
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo link info object
		///
		/// </summary>
		public void addLinkInformation(LinkInformation linkInfo)
		{
			// Every add, insert and remove on this wrapper throws, so the wrapped lists can only
			// be read.
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo link info object
		/// @param ref reference link info object
		///
		/// </summary>
		public void insertLinkInformation(LinkInformation linkInfo, LinkInformation ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo link info object
		///
		/// @return deleted link info object
		///
		/// </summary>
		public bool removeLinkInformation(LinkInformation linkInfo)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo isolated link info object
		///
		/// </summary>
		public void addIsolatedLinkInformation(IsolatedLinkInformation linkInfo)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo isolated link info object
		/// @param ref isolated reference link info object
		///
		/// </summary>
		public void insertIsolatedLinkInformation(IsolatedLinkInformation linkInfo, IsolatedLinkInformation ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkInfo isolated link info object
		///
		/// @return deleted isolated link info object
		///
		/// </summary>
		public bool removeIsolatedLinkInformation(IsolatedLinkInformation linkInfo)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// Get the target locator object of the extended link (exLink)
		/// containing this XBRL XLink declaration by the specified label
		///
		/// Return <tt>null</tt> if the corresponding target locator is not
		/// found
		///
		///
		/// @param label  the label of the target locator object
		///
		/// @return the found target locator object in this extended link
		///
		/// </summary>
		public Locator getLocatorByLabel(System.String label)
		{
			// Passes this wrapper rather than the original, so the search runs over the wrapped
			// link information and the locators found come from the wrapper graph.
			return LinkbaseUtils.getLocatorByLabel (this, label);
		}

		/// <summary>
		///
		/// Get the target locator list which has the specified label of
		/// the extended link (exLink) containing this XBRL XLink
		/// declaration
		///
		/// Return empty list if the corresponding target locator is not
		/// found
		///
		///
		/// @param label  the label of the target locator object
		///
		/// @return the found target locator list in this extended link
		///
		/// </summary>
		public LocatorList getLocatorsByLabel(System.String label)
		{
			// Like getLocatorByLabel, this searches through the wrapper; per the contract an
			// unknown label gives an empty list, not null.
			return LinkbaseUtils.getLocatorsByLabel (this, label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param srcLocLabel source locator label
		/// @param destLocLabel destination locator label
		/// @param arc arc object
		///
		/// @return created link information object
		///
		/// </summary>
		public LinkInformation createLinkInformation(Locator srcLoc, Locator destLoc, Arc arc)
		{
			// Creation methods all throw; a read-only view cannot build new link entries.
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in 
		///             <ul>
		///             <li><code>LinkType.CALCULATION_ARC</code></li>
		///             <li><code>LinkType.DEFINITION_ARC</code></li>
		///             <li><code>LinkType.PRESENTATION_ARC</code></li>
		///             <li><code>LinkType.LABEL_ARC</code></li>
		///             <li><code>LinkType.REFERENCE_ARC</code></li>
		///             </ul>
		///             can be accepted.
		///
		/// @param srcLocLabel source locator label
		/// @param destLocLabel destination locator label
		///
		/// @return created link information object
		///
		/// </summary>
		public LinkInformation createLinkInformation(LinkType linkType, System.String srcLocLabel, System.String destLocLabel, System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in
		///             <ul>
		///             <li><code>LinkType.LABEL_ARC</code></li>
		///             <li><code>LinkType.REFERENCE_ARC</code></li>
		///             <li><code>LinkType.FOOTNOTE_ARC</code></li>
		///             </ul>
		///             can be accepted.
		///
		/// @param srcLocLabel source locator label
		/// @param destResLabel destination resource/anchor label
		/// @param destResRole destination resource role
		/// @param destResId destination resourceid
		///
		/// @return created link information object
		///
		/// </summary>
		public LinkInformation createLinkInformation(LinkType linkType, System.String srcLocLabel, System.String destResLabel, System.String destResRole, System.String destResId, System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param label locator label
		/// @param anchor anchor label
		///
		///
		/// @return created isolated link information object
		///
		/// </summary>
		public IsolatedLinkInformation createIsolatedLinkInformation(Locator loc, Anchor anchor)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation Arc object
		///
		///
		/// </summary>
		public PresentationArc createPresentationArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation Arc object
		///
		///
		/// </summary>
		public PresentationArc createPresentationArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation Arc object
		///
		///
		/// </summary>
		public CalculationArc createCalculationArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation Arc object
		///
		///
		/// </summary>
		public CalculationArc createCalculationArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition Arc object
		///
		///
		/// </summary>
		public DefinitionArc createDefinitionArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition Arc object
		///
		///
		/// </summary>
		public DefinitionArc createDefinitionArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label Arc object
		///
		///
		/// </summary>
		public LabelArc createLabelArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label Arc object
		///
		///
		/// </summary>
		public LabelArc createLabelArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference Arc object
		///
		///
		/// </summary>
		public ReferenceArc createReferenceArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		///
		/// @return newly created reference Arc object
		///
		/// </summary>
		public ReferenceArc createReferenceArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote Arc object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteArc createFootnoteArc()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote Arc object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteArc createFootnoteArc(System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in 
		///             <ul>
		///             <li><code>LinkType.CALCULATION_ARC</code></li>
		///             <li><code>LinkType.DEFINITION_ARC</code></li>
		///             <li><code>LinkType.PRESENTATION_ARC</code></li>
		///             <li><code>LinkType.LABEL_ARC</code></li>
		///             <li><code>LinkType.REFERENCE_ARC</code></li>
		///             <li><code>LinkType.FOOTNOTE_ARC</code></li>
		///             </ul>
		///             can be accepted.
		///
		/// @return newly created Arc object
		///
		///
		/// </summary>
		public Arc createArc(LinkType linkType)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in 
		///             <ul>
		///             <li><code>LinkType.CALCULATION_ARC</code></li>
		///             <li><code>LinkType.DEFINITION_ARC</code></li>
		///             <li><code>LinkType.PRESENTATION_ARC</code></li>
		///             <li><code>LinkType.LABEL_ARC</code></li>
		///             <li><code>LinkType.REFERENCE_ARC</code></li>
		///             <li><code>LinkType.FOOTNOTE_ARC</code></li>
		///             </ul>
		///             can be accepted.
		///
		/// @return newly created Arc object
		///
		///
		/// </summary>
		public Arc createArc(LinkType linkType, System.String arcrole)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation locator object
		///
		///
		/// </summary>
		public PresentationLocator createPresentationLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation locator object
		///
		///
		/// </summary>
		public PresentationLocator createPresentationLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation locator object
		///
		///
		/// </summary>
		public CalculationLocator createCalculationLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation locator object
		///
		///
		/// </summary>
		public CalculationLocator createCalculationLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition locator object
		///
		///
		/// </summary>
		public DefinitionLocator createDefinitionLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition locator object
		///
		///
		/// </summary>
		public DefinitionLocator createDefinitionLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label locator object
		///
		///
		/// </summary>
		public LabelLocator createLabelLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label locator object
		///
		///
		/// </summary>
		public LabelLocator createLabelLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference locator object
		///
		///
		/// </summary>
		public ReferenceLocator createReferenceLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference locator object
		///
		///
		/// </summary>
		public ReferenceLocator createReferenceLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote locator object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteLocator createFootnoteLocator()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote locator object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteLocator createFootnoteLocator(System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in 
		///             <ul>
		///             <li><code>LinkType.CALCULATION_LOCATOR</code></li>
		///             <li><code>LinkType.DEFINITION_LOCATOR</code></li>
		///             <li><code>LinkType.PRESENTATION_LOCATOR</code></li>
		///             <li><code>LinkType.LABEL_LOCATOR</code></li>
		///             <li><code>LinkType.REFERENCE_LOCATOR</code></li>
		///             <li><code>LinkType.FOOTNOTE_LOCATOR</code></li>
		///             </ul>
		///             can be accepted.
		///
		/// @return newly created Locator object
		///
		///
		/// </summary>
		public Locator createLocator(LinkType linkType)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param linkType type of link. Only a value in 
		///             <ul>
		///             <li><code>LinkType.CALCULATION_LOCATOR</code></li>
		///             <li><code>LinkType.DEFINITION_LOCATOR</code></li>
		///             <li><code>LinkType.PRESENTATION_LOCATOR</code></li>
		///             <li><code>LinkType.LABEL_LOCATOR</code></li>
		///             <li><code>LinkType.REFERENCE_LOCATOR</code></li>
		///             <li><code>LinkType.FOOTNOTE_LOCATOR</code></li>
		/// 	</ul>
		///             can be accepted.
		///
		/// @return newly created Locator object
		///
		///
		/// </summary>
		public Locator createLocator(LinkType linkType, System.String label)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param title title object
		///
		/// </summary>
		public void addTitle(Title title)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param title title object
		/// @param ref reference title object
		///
		/// </summary>
		public void insertTitle(Title title, Title ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param title title object
		///
		/// @return deleted title object
		///
		/// </summary>
		public bool removeTitle(Title title)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// Check whether label is exist.
		///
		///
		/// @return <tt>true</tt> is exist; <tt>false</tt> if not
		///
		/// </summary>
		public bool hasTitles()
		{
			// Read straight from the original; it agrees with Titles, which also comes from the
			// original.
			return m_orgXlDecl.hasTitles ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param documentation documentation object
		///
		/// </summary>
		public void addDocumentation(Documentation documentation)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param documentation documentation object
		/// @param ref reference documentation object
		///
		/// </summary>
		public void insertDocumentation(Documentation documentation, Documentation ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @param documentation documentation object
		///
		/// @return deleted documentation object
		///
		/// </summary>
		public bool removeDocumentation(Documentation documentation)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		///
		/// Get the type of the XBRL XLink (XLink type) object
		///
		///
		/// @return the xlink type value
		///
		/// @see LinkType
		///
		/// </summary>
		public LinkType LinkType
		{
			// Same XLinkDeclInt cast requirement as DataProperties; the setter is refused.
			get { return ((XLinkDeclInt) m_orgXlDecl).LinkType; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		///
		/// 文字列表現を取得する。
		///
		/// 2004/08/09
		///
		///
		/// @return このオブジェクトの文字列表現
		///
		/// </summary>
		public override System.String ToString()
		{
			// Delegates so a wrapper prints exactly like the declaration it wraps.
			return m_orgXlDecl.ToString ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation Arc object
		///
		///
		/// </summary>
		public PresentationArc createNewPresentationArc()
		{
			// The createNew... methods only forward to the matching create... method, so they
			// throw NotSupportedException as well; they give COM clients overloads with distinct
			// names.
			return createPresentationArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation Arc object
		///
		///
		/// </summary>
		public PresentationArc createNewPresentationArcWithArcrole(System.String arcrole)
		{
			return createPresentationArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation Arc object
		///
		///
		/// </summary>
		public CalculationArc createNewCalculationArc()
		{
			return createCalculationArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation Arc object
		///
		///
		/// </summary>
		public CalculationArc createNewCalculationArcWithArcrole(System.String arcrole)
		{
			return createCalculationArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition Arc object
		///
		///
		/// </summary>
		public DefinitionArc createNewDefinitionArc()
		{
			return createDefinitionArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition Arc object
		///
		///
		/// </summary>
		public DefinitionArc createNewDefinitionArcWithArcrole(System.String arcrole)
		{
			return createDefinitionArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label Arc object
		///
		///
		/// </summary>
		public LabelArc createNewLabelArc()
		{
			return createLabelArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label Arc object
		///
		///
		/// </summary>
		public LabelArc createNewLabelArcWithArcrole(System.String arcrole)
		{
			return createLabelArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference Arc object
		///
		///
		/// </summary>
		public ReferenceArc createNewReferenceArc()
		{
			return createReferenceArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		///
		/// @return newly created reference Arc object
		///
		/// </summary>
		public ReferenceArc createNewReferenceArcWithArcrole(System.String arcrole)
		{
			return createReferenceArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote Arc object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteArc createNewFootnoteArc()
		{
			return createFootnoteArc ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote Arc object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteArc createNewFootnoteArcWithArcrole(System.String arcrole)
		{
			return createFootnoteArc (arcrole);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation locator object
		///
		///
		/// </summary>
		public PresentationLocator createNewPresentationLocator()
		{
			return createPresentationLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created presentation locator object
		///
		///
		/// </summary>
		public PresentationLocator createNewPresentationLocatorWithLang(System.String label)
		{
			// The name says Lang but the argument is passed on as the locator label; the call
			// throws regardless.
			return createPresentationLocator (label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation locator object
		///
		///
		/// </summary>
		public CalculationLocator createNewCalculationLocator()
		{
			return createCalculationLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created calculation locator object
		///
		///
		/// </summary>
		public CalculationLocator createNewCalculationLocatorWithLang(System.String label)
		{
			return createCalculationLocator (label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition locator object
		///
		///
		/// </summary>
		public DefinitionLocator createNewDefinitionLocator()
		{
			return createDefinitionLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created definition locator object
		///
		///
		/// </summary>
		public DefinitionLocator createNewDefinitionLocatorWithLang(System.String label)
		{
			return createDefinitionLocator (label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label locator object
		///
		///
		/// </summary>
		public LabelLocator createNewLabelLocator()
		{
			return createLabelLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created label locator object
		///
		///
		/// </summary>
		public LabelLocator createNewLabelLocatorWithLang(System.String label)
		{
			return createLabelLocator (label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference locator object
		///
		///
		/// </summary>
		public ReferenceLocator createNewReferenceLocator()
		{
			return createReferenceLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created reference locator object
		///
		///
		/// </summary>
		public ReferenceLocator createNewReferenceLocatorWithLang(System.String label)
		{
			return createReferenceLocator (label);
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote locator object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteLocator createNewFootnoteLocator()
		{
			return createFootnoteLocator ();
		}

		/// <summary>
		///
		/// not support UnsupportedOperationException
		///
		///
		/// @return newly created footnote locator object
		///
		///
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Instance.FootnoteLocator createNewFootnoteLocatorWithLang(System.String label)
		{
			return createFootnoteLocator (label);
		}
	}
}
