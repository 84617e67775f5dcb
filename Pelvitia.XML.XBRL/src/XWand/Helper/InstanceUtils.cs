/*
 * Static helpers for XBRL instances: rounding a BigDecimal to a precision (significant digits) or
 * to decimals (places after the point), and checking an instance's numeric items against its
 * calculation linkbases. The check builds a map from element declaration to numeric items and
 * another from anchor declaration to calculation link. It then collects calculation link roles
 * and, for each role, walks every root calculation link tree, asking each numeric item under an
 * anchor to calculate itself and reporting any inconsistent items to the error handler. Each
 * item's calculated value is shared state: the public entry point snapshots and clears it before
 * checking and restores it afterwards.
 */
using System;
using System.Globalization;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	
	
    public abstract class InstanceUtils : XBRLNamespaceURIs, XBRLWords
	{
		
		/// <summary>
		/// Constants used for comparison and scaling; ZERO also supplies the result when the value
		/// being rounded is zero.
		/// </summary>
		private static readonly BigDecimal ZERO = new BigDecimal("0");
		private static readonly BigDecimal ONE = new BigDecimal("1");
		
		/// <summary>
		/// Selects only numeric items, so the snapshot taken in checkCalLink covers exactly the
		/// items whose calculated values are cleared and restored.
		/// </summary>
		private static readonly InstanceElementFilter NUMERIC_ITEM_FILTER = new ElementTypeFilter(InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM);

		public static InstanceElement getRootElement(InstanceElement insElem)
		{
			// Walks up by recursion until an element with no parent is found; an element with no
			// parent is returned as its own root.
			if (insElem.Parent == null)
			{
				return insElem;
			}
			
			return getRootElement(insElem.Parent);
		}
		
		public static Math.BigDecimal convertPrecision(Math.BigDecimal val1, System.String precision, RoundingMode roundingMode)
		{
			// A null precision, INF or "0" all mean no rounding and return the input as is; a
			// string that is not an integer makes int.Parse throw here.
			if (precision == null || precision.Equals(NumericValue_Fields.INF) || int.Parse(precision, System.Globalization.NumberFormatInfo.InvariantInfo) == 0)
			{
				return val1;
			}
			
			int p = int.Parse(precision, System.Globalization.NumberFormatInfo.InvariantInfo);
			Math.BigDecimal result = convertPrecision_sub(val1, p, roundingMode);
			
			return result;
		}
		
		private static Math.BigDecimal convertPrecision_sub(Math.BigDecimal val1, int precision, RoundingMode roundingMode)
		{
			// The scale is the count of digits after the point, so moving the point right by it
			// gives the unscaled integer, e.g. 123.45 has scale 2 and becomes 12345.
			int decimalPointPosition = val1.getScale();
			
			Math.BigDecimal valNoDecimalPoint = Math.BigDecimal.movePointRight(val1, decimalPointPosition);
			
			if (valNoDecimalPoint.compareTo(ZERO) == 0)
			{
				// Zero has no significant digits to count, so it is returned as zero with
				// precision-1 places, e.g. precision 3 gives 0.00.
				return ZERO.setScale(precision - 1, roundingMode);
			}
			
			// Counts the integer's digits from its string form, dropping one character for a minus
			// sign, e.g. 12345 gives 5 and -12345 also gives 5.
			int precisionWithoutSignOfNumber = (System.Math.Sign(valNoDecimalPoint.GetDecimal()) >= 0)?Utils.ToString(valNoDecimalPoint).Length:Utils.ToString(valNoDecimalPoint).Length - 1;
			
			// After this the value equals val times ten to the power of minus
			// decimalPointPosition; for 123.45 the position becomes 2-5 = -3 and val is 0.12345.
			decimalPointPosition -= precisionWithoutSignOfNumber;
			Math.BigDecimal val = Math.BigDecimal.movePointLeft(valNoDecimalPoint, precisionWithoutSignOfNumber);
			// With every digit now after the point, setting the scale to precision keeps exactly
			// that many significant digits, e.g. 0.12345 at precision 3 gives 0.123.
			Math.BigDecimal valAfterPrecConversion = val.setScale(precision, roundingMode);
			// Rounding can carry into the units place, e.g. 0.999 at precision 2 rounds up to
			// 1.00, which has one digit too many, so it is rounded again to precision-1 places,
			// giving 1.0.
			if (!(System.Math.Abs(valAfterPrecConversion.GetDecimal()).CompareTo(InstanceUtils.ONE.GetDecimal()) < 0))
			{
				valAfterPrecConversion = valAfterPrecConversion.setScale(precision - 1, roundingMode);
			}
			
			// Shifts the point back by the saved position, so 0.123 with position -3 becomes 123,
			// and 1.0 from 9.99 with position -1 becomes 10.
			return Math.BigDecimal.movePointLeft(valAfterPrecConversion, decimalPointPosition);
		}
		
		public static Math.BigDecimal convertDecimal(Math.BigDecimal val1, System.String decimals, RoundingMode roundingMode)
		{
			
			// Unlike convertPrecision, a decimals value of 0 is not skipped; it rounds to a whole
			// number. Negative values are allowed and round to the left of the point.
			if (decimals == null || decimals.Equals(NumericValue_Fields.INF))
			{
				return val1;
			}
			
			int d = System.Int32.Parse(decimals, System.Globalization.NumberFormatInfo.InvariantInfo);
			
			return convertDecimal_sub(val1, d, roundingMode);
		}
		
		private static Math.BigDecimal convertDecimal_sub(Math.BigDecimal val1, int decimals, RoundingMode roundingMode)
		{
			// Shifts, rounds to an integer, then shifts back, e.g. 123.456 with decimals 2 becomes
			// 12345.6, rounds to 12346 (half-up) and returns 123.46; with decimals -2 it becomes
			// 1.23456, then 1, then 100.
			Math.BigDecimal valBeforeDecConversion = Math.BigDecimal.movePointRight(val1, decimals);
			Math.BigDecimal valAfterDecConvesion = valBeforeDecConversion.setScale(0, roundingMode);
			return Math.BigDecimal.movePointLeft(valAfterDecConvesion, decimals);
		}
		
		/// <summary>If cannot refer to instance's CalculationLinkBase or instance's ElementDecl , doesn't do check.
		/// ( except NumericItem )
		/// </summary>
		public static void  checkCalLink(Instance.Instance instance, CalculationOption option, XBRLErrorHandler errHandler)
		{
			// Not loading, and inconsistencies are reported as errors rather than warnings.
			checkCalLink(instance, option, errHandler, false, false);
		}
		
		/// <summary>If cannot refer to instance's CalculationLinkBase or instance's ElementDecl , doesn't do check.
		/// ( except NumericItem)
		/// </summary>
		public static void  checkCalLink(Instance.Instance instance, CalculationOption option, XBRLErrorHandler errHandler, bool repCalErrorAsWarning, bool isLoading)
		{
			InstanceElementList numItems = null;
			NumericValue[] calValArray = null;
			
			// Outside loading, the calculated values already on the items are kept aside so the
			// check can compute fresh ones without losing them.
			if (!isLoading)
			{
				numItems = instance.getDescendantsAndSelf(NUMERIC_ITEM_FILTER);
				calValArray = new NumericValue[numItems.size()];

                for (int i = 0, x = numItems.size(); i < x; i++)
                {
					NumericItem nItem = (NumericItem) numItems.get(i);
					NumericValue calValOrg = nItem.CalculatedValue;
					// A separate object is needed because the original is cleared next; holding
					// only a reference would lose the saved values.
					NumericValue calVal = new NumericValueImpl();
					copy(calValOrg, calVal);
					calValArray[i] = calVal;
					// Clearing decimals, precision and value makes ValueSpecified false, which is
					// what lets the per-item check recalculate the item.
					calValOrg.Decimals = null;
					calValOrg.Precision = null;
					calValOrg.Value = null;
				}
			}
			
			checkCalLink_sub(instance, option, errHandler, repCalErrorAsWarning);
			
			// Only true when the snapshot was taken, so a loading run leaves the values as the
			// check left them.
			if (numItems != null && calValArray != null)
			{
                for (int i = 0, x = numItems.size(); i < x; i++)
                {
					NumericItem nItem = (NumericItem) numItems.get(i);
					NumericValue calVal = nItem.CalculatedValue;
					NumericValue calValOrg = calValArray[i];
					// Restores all six fields, including the infinity and NaN flags, so each item
					// ends the check with its calculated value as it was before.
					copy(calValOrg, calVal);
				}
			}
		}
		
		/// <summary>
		/// Copies field by field into an existing object, so the target keeps its identity and only
		/// its contents change.
		/// </summary>
		internal static void copy(NumericValue calValOrg, NumericValue calVal)
		{
			calVal.Decimals = calValOrg.Decimals;
			calVal.Precision = calValOrg.Precision;
			calVal.Value = calValOrg.Value;
			calVal.Infinity = calValOrg.Infinity;
			calVal.NegativeInfinity = calValOrg.NegativeInfinity;
			calVal.NaN = calValOrg.NaN;
		}
		
		internal static void  checkCalLink_sub(Instance.Instance instance, CalculationOption option, XBRLErrorHandler errHandler, bool repCalErrorAsWarning)
		{
			System.Collections.IDictionary elemToItemListMap = createElementDeclToNumericItemListMap(instance);
			
			System.Collections.IList calLinkRoleList = getCalculationXLinkRoleList(instance);
			
			// A relation link map is built only when there is more than one role; with one role it
			// stays null and the per-role and per-link steps fall back to querying the taxonomy
			// set and the link directly.
			RelationLinkMap roleToCalLinkListMap = (calLinkRoleList.Count > 1)?instance.TaxonomySet.getRelationLinkMap(LinkType.LINK_TYPE_CALCULATION, null, CalculationArc_Fields.ARCROLE_SUMMATION_ITEM):null;
			
			// The comparison cache and the anchor-to-link map are shared across all roles, while
			// the child model map below is recreated for each role.
			System.Collections.IDictionary compCache = new System.Collections.Hashtable();
			
			// キャッシュ作成
			System.Collections.IDictionary elemDeclToCalLinkMap = createElementDeclToCalculationLinkMap(instance.TaxonomySet);
			
			for (int i = 0, x = calLinkRoleList.Count; i < x; i++)
			{
				System.String calLinkRole = (System.String) calLinkRoleList[i];
				System.Collections.IDictionary calLinkToChildModelListMap = new System.Collections.Hashtable();
				
				checkCalLink_sub(instance, calLinkRole, option, elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap, roleToCalLinkListMap, compCache, errHandler, repCalErrorAsWarning);
			}
		}
		
		/// <summary> calcLinkbaseのRoleリストを取得する
		/// 取得の流れ
		/// TaxonomySet->asdSchemaList,asdCalculationLinkbaseList,asdOtherList
		/// 各リストから、XLinkDeclのroleAttrを抽出し、並び順を維持して、
		/// 重複を削除したもの。
		/// 
		/// </summary>
		public static System.Collections.IList getCalculationXLinkRoleList(Instance.Instance instance)
		{
			// Roles are gathered in document order: all schemas first, then calculation linkbases,
			// then linkbases of unspecified type.
			System.Collections.IList calLinkRoleList = new System.Collections.ArrayList();
			
			TaxonomySet taxonomySet = instance.TaxonomySet;
			
			XBRLDocumentList asdSchemaList = taxonomySet.AllSchemas;
            for (int i = 0, x = asdSchemaList.size(); i < x; i++)
            {
				XMLSchema xmlSchema = (XMLSchema) asdSchemaList.get(i);
				XBRLUtils.addAll(calLinkRoleList, getXLinkRoleList(xmlSchema, LinkType.LINK_TYPE_CALCULATION));
			}
			
			XBRLDocumentList asdCalculationLinkbaseList = taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_CALCULATION);
            for (int i = 0, x = asdCalculationLinkbaseList.size(); i < x; i++)
            {
				Linkbase linkbase = (Linkbase) asdCalculationLinkbaseList.get(i);
				XBRLUtils.addAll(calLinkRoleList, getXLinkRoleList(linkbase, LinkType.LINK_TYPE_CALCULATION));
			}
			
			XBRLDocumentList asdOtherList = taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_UNSPECIFIED);
            for (int i = 0, x = asdOtherList.size(); i < x; i++)
            {
				Linkbase linkbase = (Linkbase) asdOtherList.get(i);
				XBRLUtils.addAll(calLinkRoleList, getXLinkRoleList(linkbase, LinkType.LINK_TYPE_CALCULATION));
			}
			
			return calLinkRoleList;
		}
		
		private static void checkCalLink_sub(Instance.Instance instance, System.String role, CalculationOption option, System.Collections.IDictionary elemToItemListMap, System.Collections.IDictionary elemDeclToCalLinkMap, System.Collections.IDictionary calLinkToChildModelListMap, RelationLinkMap roleToLinkListMap, System.Collections.IDictionary compCache, XBRLErrorHandler errHandler, bool repCalErrorAsWarning)
		{
			TaxonomySet taxonomySet = instance.TaxonomySet;
			// Prefers the prebuilt map; if it is absent or has no root links for this role, the
			// taxonomy set supplies the roots.
			LinkList rootCalLinksInCalLinkRole = (roleToLinkListMap != null)?roleToLinkListMap.getRootRelationLinks(role):null;
			if (rootCalLinksInCalLinkRole == null)
			{
				rootCalLinksInCalLinkRole = taxonomySet.getRootCalculationLinks(role, CalculationArc_Fields.ARCROLE_SUMMATION_ITEM);
			}
			
			// One visited set is shared by all roots of the role, so a link reachable from two
			// roots is processed only once per role.
			SetSupport createdCalLinkSet = new HashSetSupport();
			
			for (int i = 0, x = rootCalLinksInCalLinkRole.size(); i < x; i++)
			{
				CalculationLink calLink = (CalculationLink) rootCalLinksInCalLinkRole.get(i);
				
				checkCalLink_sub(calLink, role, option, elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap, roleToLinkListMap, compCache, errHandler, repCalErrorAsWarning, createdCalLinkSet);
			}
		}
		
		private static void checkCalLink_sub(CalculationLink calLink, System.String role, CalculationOption option, System.Collections.IDictionary elemToItemListMap, System.Collections.IDictionary elemDeclToCalLinkMap, System.Collections.IDictionary calLinkToChildModelListMap, RelationLinkMap roleToLinkListMap, System.Collections.IDictionary compCache, XBRLErrorHandler errHandler, bool repCalErrorAsWarning, SetSupport path)
		{
			// Cloneと同じような判定処理
			// Duplicate Arc がある場合には、(Facetの上では)サイクルになるので、このチェックを入れないと、無限ループになる。
			if (path.Contains(calLink))
			{
				return ;
			}
			
			path.Add(calLink);
			
			ElementDecl calAnchor = (ElementDecl) calLink.Anchor;
			if (calAnchor != null)
			{
				// Every numeric item whose declaration is this link's anchor is checked; an anchor
				// with no reported items is skipped.
				InstanceElementList nitmList = (InstanceElementList) elemToItemListMap[calAnchor];
				
				if (nitmList != null)
				{
                    for (int i = 0, x = nitmList.size(); i < x; i++)
                    {
						NumericItem nitm = (NumericItem) nitmList.get(i);
						checkCalLink_sub(nitm, role, option, elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap, roleToLinkListMap, compCache, errHandler, repCalErrorAsWarning);
					}
				}
			}
			
			// Children come from the prebuilt map when present, otherwise from the link itself
			// filtered by role and the summation-item arcrole.
			LinkModelList childModelList = (roleToLinkListMap != null)?roleToLinkListMap.getChildModels(role, calLink):calLink.getChildModels(RelationLink_Fields.FILTER_DO_NOTHING, role, CalculationArc_Fields.ARCROLE_SUMMATION_ITEM);

            for (int i = 0, x = childModelList.size(); i < x; i++)
            {
				LinkModel childModel = childModelList.get(i);
				CalculationLink childLink = (CalculationLink) childModel.Link;
				checkCalLink_sub(childLink, role, option, elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap, roleToLinkListMap, compCache, errHandler, repCalErrorAsWarning, path);
			}
		}
		
		internal static void  checkCalLink_sub(NumericItem nItem, System.String role, CalculationOption option, System.Collections.IDictionary elemToItemListMap, System.Collections.IDictionary elemDeclToCalLinkMap, System.Collections.IDictionary calLinkToChildModelListMap, RelationLinkMap roleToLinkListMap, System.Collections.IDictionary compCache, XBRLErrorHandler errHandler, bool repCalErrorAsWarning)
		{
			NumericValue calVal = nItem.CalculatedValue;
			// An item that already has a specified calculated value is not calculated again.
			if (!calVal.ValueSpecified)
			{
				// The item's calculate call returns the items it found inconsistent; each one
				// becomes a separate report.
				InstanceElementList inconsistentItemList = ((NumericItemImpl) nItem).calculate(role, option, elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap, roleToLinkListMap, compCache);
                for (int i = 0, x = inconsistentItemList.size(); i < x; i++)
                {
					NumericItem item = (NumericItem) inconsistentItemList.get(i);
					ElementDecl elemDecl = item.ElementDecl;
					System.String elemNsUri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
					System.String elemName = elemDecl.Name;
					
					System.String fileInfo = item.OwnerInstance.SystemId;
					
					// The message arguments are the role, the element namespace and name, the
					// calculated value and the reported value, in that order.
					System.String val1 = ToString(item.CalculatedValue);
					System.String val2 = ToString(item);
					System.String[] messageArgs = new System.String[]{role, elemNsUri, elemName, val1, val2};
					System.Object[] messageLocation = new System.Object[]{item, role};
					
					// Same arguments and location either way; only the code and the severity
					// differ between warning 8240 and error 12420.
					if (repCalErrorAsWarning)
					{
						XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8240, messageArgs, messageLocation, null, fileInfo, - 1, - 1));
					}
					else
					{
						XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12420, messageArgs, messageLocation, null, fileInfo, - 1, - 1));
					}
				}
			}

            // Runs whether or not the calculation ran, so the item's calculated value is
            // unspecified again when it is next visited.
            calVal.Decimals = null;
            calVal.Precision = null;
            calVal.Value = null;
		}
		
        private static System.String ToString(NumericValue value_Renamed)
		{
			
			// The numeric value wins over the flags; with no value and no flag set, the empty word
			// is returned.
			if (value_Renamed.Value != null)
			{
				return Utils.ToString(value_Renamed.Value);
			}
			if (value_Renamed.Infinity)
			{
				return XBRLWords_Fields.W_INF;
			}
			if (value_Renamed.NegativeInfinity)
			{
				return XBRLWords_Fields.W_NINF;
			}
			if (value_Renamed.NaN)
			{
				return XBRLWords_Fields.W_NAN;
			}
			
			return XBRLWords_Fields.W_EMPTY;
		}
		
		private static System.String ToString(NumericItem nItem)
		{
			ElementDecl decl = nItem.ElementDecl;
			// Fraction items have no single value, so they print as numerator/denominator, with
			// the empty word for a missing part.
			if (decl.FractionItemDecl)
			{
				return ToString(nItem.Numerator) + "/" + ToString(nItem.Denominator);
			}
			
			return ToString((NumericValue) nItem);
		}
		
		private static System.String ToString(BigDecimal bd)
		{
			if (bd != null)
			{
				return Utils.ToString(bd);
			}
			return XBRLWords_Fields.W_EMPTY;
		}
		
		/// <summary>XLinkDeclのroleを抽出する
		/// 
		/// </summary>
		private static System.Collections.IList getXLinkRoleList(XBRLDocument xbrlDoc, LinkType linkType)
		{
			XLinkDeclList xlinkDecls = xbrlDoc.XLinkDecls;
			System.Collections.IList list = new System.Collections.ArrayList(xlinkDecls.size());
            for (int i = 0, x = xlinkDecls.size(); i < x; i++)
            {
				XLinkDeclInt xld = (XLinkDeclInt) xlinkDecls.get(i);
				
				// ここを変更しないとCalculationArcBaseでCalOrDefのLinkTypeを取れない
				System.String role = xld.Role;
				// Keeps only declarations of the requested link type that carry a role, and keeps
				// the first occurrence of each role within this document.
				if (xld.LinkType == linkType && role != null && !list.Contains(role))
				{
					list.Add(role);
				}
			}
			
			return list;
		}
		
		/// <summary>asdElementDeclToNumericItemListMapを作る。
		/// 
		/// </summary>
		private static System.Collections.IDictionary createElementDeclToNumericItemListMap(Instance.Instance instance)
		{
			// key : elementDecl value : InstanceElementListImple
			System.Collections.IDictionary map = new System.Collections.Hashtable();
			embedElementDeclToNumericItemListMap(map, instance);
			
			return map;
		}
		
		/// <summary> asdElementDeclToNumericItemListMapにInstanceElementの配下にある
		/// NumericItemを追加する
		/// 
		/// </summary>
		private static void  embedElementDeclToNumericItemListMap(System.Collections.IDictionary map, InstanceElement insElem)
		{
			// A numeric item is appended to its declaration's list, which is created on first use;
			// lists keep document order, and a numeric item's own children are not walked.
			if (insElem.ElementType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
			{
				NumericItem nItem = (NumericItem) insElem;
				ElementDecl key = nItem.ElementDecl;
				InstanceElementListImpl insElemList = (InstanceElementListImpl) map[key];
				if (insElemList == null)
				{
					insElemList = new InstanceElementListImpl();
					map[key] = insElemList;
				}
				insElemList.add(nItem);
				
			}
			else if (!(insElem is InstanceElementImpl) || ((InstanceElementImpl) insElem).hasChildren())
			{
				InstanceElementList list = insElem.Children;
				
                for (int i = 0, x = list.size(); i < x; i++)
                {
					InstanceElement child = list.get(i);
					embedElementDeclToNumericItemListMap(map, child);
				}
			}
		}
		
		private static System.Collections.IDictionary createElementDeclToCalculationLinkMap(TaxonomySet taxonomySet)
		{
			System.Collections.IDictionary caMap = new System.Collections.Hashtable();
			SetSupport procSet = new HashSetSupport();
			
			// Built from all root calculation links regardless of role.
			LinkList rootCalLinks = taxonomySet.RootCalculationLinks;
            for (int i = 0, x = rootCalLinks.size(); i < x; i++)
            {
				CalculationLink cLink = (CalculationLink) rootCalLinks.get(i);
				embedElementDeclToCalculationLinkMap(cLink, caMap, procSet);
			}
			
			return caMap;
		}
		
		private static void  embedElementDeclToCalculationLinkMap(RelationLink calLink, System.Collections.IDictionary elemDeclToCalLinkMap, SetSupport procSet)
		{
			// インスタンス生成を行った時にサイクルが発生しているとここで無限ループになってしまうのでサイクルしていないかチェックを行う
			if (procSet.Contains(calLink))
			{
				return ;
			}
			
			// Each anchor maps to a single link; if several links share an anchor, the last one
			// visited replaces the earlier ones.
			elemDeclToCalLinkMap[calLink.Anchor] = calLink;
			
			procSet.Add(calLink);
			
			// The visited set also stops shared subtrees from being walked twice.
			LinkList childCalLinks = calLink.Children;
            for (int i = 0, x = childCalLinks.size(); i < x; i++)
            {
				CalculationLink child = (CalculationLink) childCalLinks.get(i);
				embedElementDeclToCalculationLinkMap(child, elemDeclToCalLinkMap, procSet);
			}
		}
		
		/// <summary>UserElementが同じスキーマを持つ兄弟があるかどうかを判定する
		/// 
		/// </summary>
		public static bool hasDuplicateSiblings(UserElement userElem)
		{
			return hasDuplicateSiblings(userElem, null);
		}
		
		/// <summary>UserElementが同じスキーマを持つ兄弟があるかどうかを判定する
		/// 
		/// </summary>
		public static bool hasDuplicateSiblings(UserElement userElem, System.Collections.IDictionary compCache)
		{
			InstanceElement currParent = userElem.Parent;
			
			if (currParent != null)
			{
				// Searches the parent and all of its descendants with the same declaration, not
				// only its direct children, and stops at the first match that isDuplicate accepts.
				InstanceElementList list2 = currParent.getDescendantsAndSelf(userElem.ElementDecl);
				
                for (int i = 0, x = list2.size(); i < x; i++)
                {
					InstanceElement inEl2 = list2.get(i);
					UserElement usrEl2 = (UserElement) inEl2;
					
					if (usrEl2.isDuplicate(userElem, compCache))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>その要素以下と自分の要素を含めた要素リストを作成する
		/// 
		/// </summary>
		public static InstanceElementList getDescendantAndSelf(InstanceElement insElem, ElementDecl[] elemDecls)
		{
			InstanceElementListImpl list = new InstanceElementListImpl();
			
            // Lists are appended in array order and no duplicates are removed here; an empty array
            // gives an empty list.
            for (int i = 0, x = elemDecls.Length; i < x; i++)
            {
				ElementDecl decl = elemDecls[i];
				
				list.addAll(insElem.getDescendantsAndSelf(decl));
			}
			
			return list;
		}
	}
}
