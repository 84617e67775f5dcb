/*
 * Collects, for one XBRL document, the role and arcrole URIs used by its extended links, arcs,
 * locators and simple links, and maps each URI to the model objects that carry it. The constructor
 * allocates one empty list per link type for each of the three extended-link role kinds.
 * analyzeRoles then fills only the kinds and link types selected by the two bit masks. Queries
 * filter the stored lists again with their own masks, using ROLE_TYPES and LINK_TYPES to turn
 * array positions into mask bits. The role-to-object map is shared by all role kinds and feeds
 * getModelObjectList.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Helper
{


/**
 * This class captures information of roles in XBRL Extended Links.
 * <p>
 * This maintains roles defined in the specific XBRL document. The roles are sorted by
 * a pair of a role type of {@link #ROLE_TYPE_XLINK_ROLE ROLE_TYPE_XLINK_ROLE} and a link type defined in
 * {@link com.pelvitia.xml.xbrl.common.LinkType LinkType} interface. Please see <a href="http://www.xbrl.org/2003/xl-2003-12-31.xsd">
 * XBRL spec</a>.
 * <p>
 * {@link com.pelvitia.xml.xbrl.common.LinkType#LINK_TYPE_UNSPECIFIED com.pelvitia.xml.xbrl.common.LinkType.LINK_TYPE_UNSPECIFIED} is 
 * used as a link type for general extended link roles. And other link types are used as a link type for presentation 
 * extended link roles, calculation extended link roles and so on.
 * <p>
 * This class also maintains roles defined as values of <code>xlink:arcrole</code> attribute, and these are sorted by a
 * pair of a role type of {@link #ROLE_TYPE_ARCROLE ROLE_TYPE_ARCROLE} and a link type. Arcrole is a role for the arc
 * linking between 2 participating resources.
 * <p>
 * This class also maintains roles defined as values of <code>xlink:role</code> attribute included in
 * <code>locator</code> element, and these are sorted by a pair of a role type of 
 * {@link #ROLE_TYPE_LOCATOR_ROLE ROLE_TYPE_LOCATOR_ROLE} and a link type.
 * <p>
 * And this class also maintains <code>LinkbaseRef</code> simple link roles (values of <code>xlink:role</code> attribute) 
 * and arcroles (values of <code>xlink:arcrole</code> attribute) of the linkbases.
 *
 * @since 4.0.0
 *
 * @see RoleExtractor#getRoleInfo(XBRLDocument xbrlDoc)
 * @see RoleExtractor#getRoleInfo(XBRLDocument xbrlDoc, int roleType, int linkType)
 */
public sealed class RoleInfo {

	/// <summary>
	/// Role kinds are single bits so callers can OR them into a mask; for example,
	/// ROLE_TYPE_ARCROLE | ROLE_TYPE_LOCATOR_ROLE is 0x06.
	/// </summary>
	public const int ROLE_TYPE_XLINK_ROLE       = 0x01;
	public const int ROLE_TYPE_ARCROLE          = 0x02;
	public const int ROLE_TYPE_LOCATOR_ROLE     = 0x04;
	public const int ROLE_TYPE_SIMPLE_LINK_ROLE = 0x08;
	public const int ROLE_TYPE_SIMPLE_LINK_ARCROLE = 0x10;
	/// <summary>
	/// All five role bits together, 0x1F.
	/// </summary>
	public static readonly  int ROLE_TYPE_ALL = (ROLE_TYPE_XLINK_ROLE | ROLE_TYPE_ARCROLE | ROLE_TYPE_LOCATOR_ROLE |
			ROLE_TYPE_SIMPLE_LINK_ROLE | ROLE_TYPE_SIMPLE_LINK_ARCROLE);

	/// <summary>
	/// Link type bits, one per list slot; LINK_TYPE_ALL below combines them into 0x7F.
	/// </summary>
	public const int LINK_TYPE_UNSPECIFIED = 0x01;
	public const int LINK_TYPE_PRESENTATION = 0x02;
	public const int LINK_TYPE_CALCULATION = 0x04;
	public const int LINK_TYPE_DEFINITION = 0x08;
	public const int LINK_TYPE_LABEL = 0x10;
	public const int LINK_TYPE_REFERENCE = 0x20;
	public const int LINK_TYPE_FOOTNOTE = 0x40;
	public static readonly  int LINK_TYPE_ALL =
			(LINK_TYPE_UNSPECIFIED | LINK_TYPE_PRESENTATION | LINK_TYPE_CALCULATION |
			LINK_TYPE_DEFINITION | LINK_TYPE_LABEL | LINK_TYPE_REFERENCE | LINK_TYPE_FOOTNOTE);

    /// <summary>
    /// Mask bit for each entry of m_roleListss, in the same order. The two simple link kinds are
    /// absent because their lists are not split by link type and are checked separately.
    /// </summary>
    private static readonly int[] ROLE_TYPES = new int[] {
            ROLE_TYPE_XLINK_ROLE, ROLE_TYPE_ARCROLE, ROLE_TYPE_LOCATOR_ROLE
    };

    /// <summary>
    /// Position i holds the mask bit for list slot i, so slot (int)lt is selected when linkType
    /// &amp; LINK_TYPES[(int)lt] is non-zero.
    /// </summary>
    private static readonly int[] LINK_TYPES = new int[] {
            LINK_TYPE_UNSPECIFIED, LINK_TYPE_PRESENTATION, LINK_TYPE_CALCULATION,
            LINK_TYPE_DEFINITION, LINK_TYPE_LABEL, LINK_TYPE_REFERENCE, LINK_TYPE_FOOTNOTE
    };

    private XBRLDocument m_xbrlDoc;
    /// <summary>
    /// Per-link-type lists of the roles on extended link declarations, indexed by (int)LinkType.
    /// Each list holds a URI at most once, in the order it was first met.
    /// </summary>
    private IList[] m_xlinkRoleLists = new ArrayList[(int)LinkType.LINK_TYPE_FOOTNOTE + 1];
    private IList[] m_arcRoleLists = new ArrayList[(int)LinkType.LINK_TYPE_FOOTNOTE + 1];
    private IList[] m_locRoleLists = new ArrayList[(int)LinkType.LINK_TYPE_FOOTNOTE + 1];
    /// <summary>
    /// Simple link roles and arcroles from linkbaseRef properties and, for instances, from
    /// schemaRef properties; these lists are not split by link type.
    /// </summary>
    private IList m_slRoleList = new ArrayList();
    private IList m_slArcroleList = new ArrayList();
    /// <summary>
    /// Maps a role or arcrole URI to an ArrayList of the objects carrying it. A URI used both as a
    /// role and as an arcrole gathers objects of both kinds under one key.
    /// </summary>
    private IDictionary m_roleToObjListMap = new Hashtable();

    private IList[][] m_roleListss;

    /// <summary>
    /// Groups the three per-link-type array sets in ROLE_TYPES order. The arrays already exist from
    /// the field initialisers, so only their references are captured here.
    /// </summary>
    private void InitBlock()
    {
        m_roleListss = new IList[][] { m_xlinkRoleLists, m_arcRoleLists, m_locRoleLists };
    }

    /*
     *  fields
     */
    public XBRLDocument TargetDocument
    {
        get { return m_xbrlDoc; }
    }

    /*
     *  ctors
     */
    internal RoleInfo(XBRLDocument xbrlDoc)
        : this(xbrlDoc, ROLE_TYPE_ALL, LINK_TYPE_ALL)
    {
    }

    internal RoleInfo(XBRLDocument xbrlDoc, int roleType, int linkType)
    {
        InitBlock();
        this.m_xbrlDoc = xbrlDoc;
        // Every slot gets an empty list before analysis, so queries can iterate all slots even for
        // link types that analyzeRoles skipped.
        for (LinkType linkType0 = LinkType.LINK_TYPE_UNSPECIFIED; linkType0 <= LinkType.LINK_TYPE_FOOTNOTE; ++linkType0) {
            m_xlinkRoleLists[(int)linkType0] = new ArrayList();
            m_arcRoleLists[(int)linkType0] = new ArrayList();
            m_locRoleLists[(int)linkType0] = new ArrayList();
        }
        // Analysis happens only here; a RoleInfo built with narrow masks keeps nothing outside
        // them.
        analyzeRoles(roleType, linkType);
    }

    /*
     *  methods
     */
    public IList getRoleList()
    {
        return getRoleList(ROLE_TYPE_ALL, LINK_TYPE_ALL);
    }

    public IList getRoleList(int roleType, int linkType)
    {
        // Example: roleType 0x01 with LINK_TYPE_CALCULATION selects only m_xlinkRoleLists, and
        // inside it only slot 2, whose bit is 0x04. Each slot is de-duplicated on its own, so a
        // URI can appear more than once when it occurs under several link types or role kinds.
        IList roleList = new ArrayList();
        for (short i = 0; i < m_roleListss.Length; i++) {
            if ((roleType & ROLE_TYPES[i]) != 0)
                XBRLUtils.addAll(roleList, getRoleList(m_roleListss[i], linkType));
        }
        // The simple link lists are added whenever their role bit is set, regardless of linkType.
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ROLE) != 0)
            XBRLUtils.addAll(roleList, m_slRoleList);
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ARCROLE) != 0)
            XBRLUtils.addAll(roleList, m_slArcroleList);
        return roleList;
    }

    private IList getRoleList(IList[] roleLists, int linkType)
    {
        IList roleList = new ArrayList();
        for (short i = 0; i < roleLists.Length; i++) {
            if ((linkType & LINK_TYPES[i]) != 0)
                XBRLUtils.addAll(roleList, roleLists[i]);
        }
        return roleList;
    }

    public bool containsRole(String role)
    {
        return containsRole(ROLE_TYPE_ALL, LINK_TYPE_ALL, role);
    }

	/**
	  * @since 5.0.0
	  */
    public bool containsRole(int roleType, int linkType, String role)
    {
        // Uses the same mask filtering as getRoleList but returns at the first match.
        for (short i = 0; i < m_roleListss.Length; i++) {
            if ((roleType & ROLE_TYPES[i]) != 0 &&
                containsRole(m_roleListss[i], linkType, role))
                return true;
        }
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ROLE) != 0 &&
            m_slRoleList.Contains(role))
            return true;
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ARCROLE) != 0 &&
            m_slArcroleList.Contains(role))
            return true;
        return false;
    }

	/**
	  * @since 5.0.0
	  */
    private bool containsRole(IList[] roleLists, int linkType, String role)
    {
        for (short i = 0; i < roleLists.Length; i++) {
            if ((linkType & LINK_TYPES[i]) != 0)
            {
                if (roleLists[i].Contains(role))
                    return true;
            }
        }
        return false;
    }

	/**
     * @since 5.0.0
     */
    public IList getModelObjectList(String role)
    {
        // Returns the stored list itself when the role is registered; otherwise returns a new
        // empty list.
        ArrayList moL = (ArrayList)m_roleToObjListMap[role];
        if (moL == null)
            moL = new ArrayList();
        return moL;
    }

    /**
     * @since 5.0.4
     */
    public IList getModelObjectList(AbstractRoleTypeInt roleType)
    {
        IList moL = new ArrayList();
        // A role type without a name yields an empty list.
        if (roleType.Name != null)
        {
            IList moL0 = getModelObjectList(roleType.Name);
            for (int i = 0, n = moL0.Count; i < n; i++)
            {
                Object mo = moL0[i];
                // Keeps only objects whose own role type is this exact roleType, so other objects
                // that merely share the URI are dropped.
                if (isUsed(mo, roleType))
                    moL.Add(mo);
            }
        }
        return moL;
    }

    private bool isUsed(Object modelObject, AbstractRoleTypeInt roleType)
    {
        // Compares with ==; SimpleLinkProps and any other object type never count as used.
        if (modelObject is XLinkDeclInt)
            return ((XLinkDeclInt)modelObject).RoleType == roleType;
        else if (modelObject is ArcInt)
            return ((ArcInt)modelObject).ArcroleType == roleType;
        else if (modelObject is LocatorInt)
            return ((LocatorInt)modelObject).RoleType == roleType;
        else
            return false;
    }

    /*
     *  analyzing methods
     */
    internal void analyzeRoles(int roleType, int linkType)
    {
        // Each step fills only its own list set and adds to the shared map. Their order only
        // decides the order of objects within each map list.
        if ((roleType & ROLE_TYPE_XLINK_ROLE) != 0) {
            analyzeRoles_XLinkRole(linkType);
        }
        if ((roleType & ROLE_TYPE_ARCROLE) != 0) {
            analyzeRoles_Arcrole(linkType);
        }
        if ((roleType & ROLE_TYPE_LOCATOR_ROLE) != 0) {
            analyzeRoles_LocatorRole(linkType);
        }
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ROLE) != 0) {
            analyzeRoles_SimpleLinkRole();
        }
        if ((roleType & ROLE_TYPE_SIMPLE_LINK_ARCROLE) != 0) {
            analyzeRoles_SimpleLinkArcrole();
        }
    }

    private void analyzeRoles_XLinkRole(int linkType)
    {
        XLinkDeclList declL = m_xbrlDoc.XLinkDecls;
        for (int i = 0, n = declL.size(); i < n; ++i)
        {
            XLinkDecl decl = declL.get(i);
            // The link type here comes from the declaration itself. Declarations whose bit is not
            // in linkType are skipped entirely, including registration in the map.
            LinkType lt = ((XLinkDeclInt)decl).LinkType;
            if ((linkType & LINK_TYPES[(int)lt]) == 0)
                continue;
            String role = decl.Role;
            // Null roles are kept out of the list, and registObject ignores them as well.
            if (role != null && !m_xlinkRoleLists[(int)lt].Contains(role)) {
                m_xlinkRoleLists[(int)lt].Add(role);
            }
            registObject(role, decl);
        }
    }

    private void analyzeRoles_Arcrole(int linkType)
    {
        XLinkDeclList declL = m_xbrlDoc.XLinkDecls;
        for (int i = 0, n = declL.size(); i < n; ++i)
        {
            XLinkDecl decl = declL.get(i);
            LinkInformationList linkiL = decl.LinkInformationList;
            for (int j = 0, x = linkiL.size(); j < x; ++j)
            {
                LinkInformation linki = linkiL.get(j);
                Arc arc = linki.Arc;
                // Here the link type is read from each LinkInformation rather than from the
                // declaration.
                LinkType lt = linki.LinkType;
                if ((linkType & LINK_TYPES[(int)lt]) == 0)
                    continue;
                String arcrole = arc.Arcrole;
                if (arcrole != null && !m_arcRoleLists[(int)lt].Contains(arcrole)) {
                    m_arcRoleLists[(int)lt].Add(arcrole);
                }
                // registObject adds an arc at most once per arcrole, even if the arc is reached
                // again through another entry.
                registObject(arcrole, arc);
            }
        }
    }

    private void analyzeRoles_LocatorRole(int linkType)
    {
        XLinkDeclList declL = m_xbrlDoc.XLinkDecls;
        for (int i = 0, n = declL.size(); i < n; ++i)
        {
            XLinkDecl decl = declL.get(i);
            LinkInformationList linkiL = decl.LinkInformationList;
            for (int j = 0, x = linkiL.size(); j < x; ++j)
            {
                LinkInformation linki = linkiL.get(j);
                Locator srcLoc = linki.SrcLocator;
                Locator destLoc = linki.DestLocator;
                LinkType lt = linki.LinkType;
                if ((linkType & LINK_TYPES[(int)lt]) == 0)
                    continue;
                // Both ends of each pair are recorded; a null role on either end is skipped for
                // that end only.
                String srcRole = srcLoc.Role;
                String destRole = destLoc.Role;
                if (srcRole != null && !m_locRoleLists[(int)lt].Contains(srcRole)) {
                    m_locRoleLists[(int)lt].Add(srcRole);
                }
                if (destRole != null && !m_locRoleLists[(int)lt].Contains(destRole)) {
                    m_locRoleLists[(int)lt].Add(destRole);
                }
                registObject(srcRole, srcLoc);
                registObject(destRole, destLoc);
            }

            // Locators from the isolated link information list are recorded the same way, one
            // locator per entry, each filtered by its own link type.
            IsolatedLinkInformationList linkiL0 = decl.IsolatedLinkInformationList;
            for (int j = 0, x = linkiL0.size(); j < x; ++j)
            {
                IsolatedLinkInformation linki0 = linkiL0.get(j);
                Locator loc = linki0.Locator;
                LinkType lt = linki0.LinkType;
                if ((linkType & LINK_TYPES[(int)lt]) == 0)
                    continue;
                String role = loc.Role;
                if (role != null && !m_locRoleLists[(int)lt].Contains(role)) {
                    m_locRoleLists[(int)lt].Add(role);
                }
                registObject(role, loc);
            }
        }
    }

    private void analyzeRoles_SimpleLinkRole()
    {
        // Covers LINK_TYPE_PRESENTATION through LINK_TYPE_REFERENCE; the linkType mask given to
        // the constructor has no effect on simple link roles.
        for (LinkType i = LinkType.LINK_TYPE_PRESENTATION; i <= LinkType.LINK_TYPE_REFERENCE; ++i)
        {
            XBRLDocumentList linkL = m_xbrlDoc.getLinkbases(i);
            for (int j = 0, n = linkL.size(); j < n; ++j)
            {
                Linkbase linkb = (Linkbase)linkL.get(j);
                SimpleLinkProps props = m_xbrlDoc.getLinkbaseRefProps(i, linkb);
                // Linkbases for which getLinkbaseRefProps returns null are skipped.
                if (props != null)
                {
                    String role = props.Role;
                    if (role != null && !m_slRoleList.Contains(role)) {
                        m_slRoleList.Add(role);
                    }
                    registObject(role, props);
                }
            }
        }
        // For an instance document, roles on the schemaRef properties of its primary schemas are
        // added as well; the cast depends on the DocumentType check above.
        if (m_xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE) {
            Pelvitia.XML.XBRL.XWand.Instance.Instance ins = (Pelvitia.XML.XBRL.XWand.Instance.Instance)m_xbrlDoc;
            XBRLDocumentList schemaL = ins.TaxonomySet.PrimarySchemas;
            for (int i = 0, n = schemaL.size(); i < n; i++) {
                XMLSchema schema = (XMLSchema)schemaL.get(i);
                SimpleLinkProps props = ins.getSchemaRefProps(schema);
                if (props != null)
                {
                    String role = props.Role;
                    if (role != null && !m_slRoleList.Contains(role)) {
                        m_slRoleList.Add(role);
                    }
                    registObject(role, props);
                }
            }
        }
    }

    private void analyzeRoles_SimpleLinkArcrole()
    {
        // Same walk as analyzeRoles_SimpleLinkRole, reading Arcrole instead of Role.
        for (LinkType i = LinkType.LINK_TYPE_PRESENTATION; i <= LinkType.LINK_TYPE_REFERENCE; ++i)
        {
            XBRLDocumentList linkL = m_xbrlDoc.getLinkbases(i);
            for (int j = 0, n = linkL.size(); j < n; ++j)
            {
                Linkbase linkb = (Linkbase)linkL.get(j);
                SimpleLinkProps props = m_xbrlDoc.getLinkbaseRefProps(i, linkb);
                if (props != null)
                {
                    String arcrole = props.Arcrole;
                    if (arcrole != null && !m_slArcroleList.Contains(arcrole)) {
                        m_slArcroleList.Add(arcrole);
                    }
                    registObject(arcrole, props);
                }
            }
        }
        if (m_xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE) {
            Pelvitia.XML.XBRL.XWand.Instance.Instance ins = (Pelvitia.XML.XBRL.XWand.Instance.Instance)m_xbrlDoc;
            XBRLDocumentList schemaL = ins.TaxonomySet.PrimarySchemas;
            for (int i = 0, n = schemaL.size(); i < n; i++) {
                XMLSchema schema = (XMLSchema)schemaL.get(i);
                SimpleLinkProps props = ins.getSchemaRefProps(schema);
                if (props != null)
                {
                    String arcrole = props.Arcrole;
                    if (arcrole != null && !m_slArcroleList.Contains(arcrole)) {
                        m_slArcroleList.Add(arcrole);
                    }
                    registObject(arcrole, props);
                }
            }
        }
    }

    private void registObject(String role, Object obj)
    {
        // Null roles are never used as keys in the map.
        if (role == null)
            return;
        ArrayList moL = (ArrayList)m_roleToObjListMap[role];
        if (moL == null) {
            moL = new ArrayList();
            m_roleToObjListMap[role] = moL;
        }
        // Contains uses Equals, so an object is listed at most once per role even when several
        // analysis steps reach it.
        if (!moL.Contains(obj)) {
            moL.Add(obj);
        }
    }
}
}
