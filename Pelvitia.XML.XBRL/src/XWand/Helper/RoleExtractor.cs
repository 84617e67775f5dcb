/*
 * Builds RoleInfo role summaries for a single XBRL document, or for every schema and linkbase of a
 * taxonomy set, and then merges queries across an array of them. Each RoleInfo is analysed once,
 * when it is constructed, using the role and link type masks passed here. Later queries with wider
 * masks therefore cannot find roles that were filtered out at that point. The merge helpers walk
 * the array in order: they concatenate role lists and model object lists, or stop at the first
 * RoleInfo that reports a role.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Helper
{


public abstract class RoleExtractor {

	/**
	  * @since 5.0.0
	  */
    public static RoleInfo getRoleInfo(XBRLDocument xbrlDoc)
    {
        return getRoleInfo(xbrlDoc, RoleInfo.ROLE_TYPE_ALL, RoleInfo.LINK_TYPE_ALL);
    }

    public static RoleInfo getRoleInfo(XBRLDocument xbrlDoc, int roleType, int linkType)
    {
        return new RoleInfo(xbrlDoc, roleType, linkType);
    }

	/**
	  * @since 5.0.0
	  */
    public static RoleInfo[] getRoleInfos(TaxonomySet taxonomySet)
    {
        return getRoleInfos(taxonomySet, RoleInfo.ROLE_TYPE_ALL, RoleInfo.LINK_TYPE_ALL);
    }

    public static RoleInfo[] getRoleInfos(TaxonomySet taxonomySet, int roleType, int linkType)
    {
        // Schemas come first in the result, in AllSchemas order, followed by linkbases in link
        // type order.
        ArrayList roleInfoCol = new ArrayList();
        // The same linkbase can be returned for more than one link type, so this set keeps each
        // linkbase to a single RoleInfo.
        SetSupport checkedLinkbases = new HashSetSupport();

        XBRLDocumentList schemas = taxonomySet.AllSchemas;
        for (int i = 0, n = schemas.size(); i < n; ++i) {
            XMLSchema schema = (XMLSchema)schemas.get(i);
            roleInfoCol.Add(getRoleInfo(schema, roleType, linkType));
        }

        // Walks the link types from LINK_TYPE_UNSPECIFIED through LINK_TYPE_REFERENCE by
        // incrementing the enum value.
        for (LinkType lt = LinkType.LINK_TYPE_UNSPECIFIED; lt <= LinkType.LINK_TYPE_REFERENCE; ++lt) {
            XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(lt);
            for (int i = 0, n = linkbases.size(); i < n; ++i) {
                Linkbase linkbase = (Linkbase)linkbases.get(i);
                if (!checkedLinkbases.Contains(linkbase)) {
                    roleInfoCol.Add(getRoleInfo(linkbase, roleType, linkType));
                    checkedLinkbases.Add(linkbase);
                }
            }
        }

        RoleInfo[] roleInfo = new RoleInfo[roleInfoCol.Count];
        roleInfoCol.CopyTo(roleInfo);
        return roleInfo;
    }

    public static IList getRoleList(RoleInfo[] roleInfos)
    {
        return getRoleList(roleInfos, RoleInfo.ROLE_TYPE_ALL, RoleInfo.LINK_TYPE_ALL);
    }

    public static IList getRoleList(RoleInfo[] roleInfos, int roleType, int linkType)
    {
        IList roleList = new ArrayList();
        // Lists are concatenated without de-duplication, so a role found in several documents
        // appears once per document that holds it.
        for (int i = 0; i < roleInfos.Length; i++) {
            RoleInfo roleInfo = roleInfos[i];
            XBRLUtils.addAll(roleList, roleInfo.getRoleList(roleType, linkType));
        }
        return roleList;
    }

    public static bool containsRole(RoleInfo[] roleInfos, String role)
    {
        return containsRole(roleInfos, RoleInfo.ROLE_TYPE_ALL, RoleInfo.LINK_TYPE_ALL, role);
    }

    public static bool containsRole(RoleInfo[] roleInfos, int roleType, int linkType, String role)
    {
        // Returns true at the first RoleInfo that has the role; an empty array returns false.
        for (int i = 0; i < roleInfos.Length; i++) {
            RoleInfo roleInfo = roleInfos[i];
            if (roleInfo.containsRole(roleType, linkType, role))
                return true;
        }
        return false;
    }

	/**
	  * @since 5.0.0
	  */
    public static IList getModelObjectList(RoleInfo[] roleInfos, String role)
    {
        IList modelObjectList = new ArrayList();
        for (int i = 0; i < roleInfos.Length; i++) {
            RoleInfo roleInfo = roleInfos[i];
            XBRLUtils.addAll(modelObjectList, roleInfo.getModelObjectList(role));
        }
        return modelObjectList;
    }
}
}
