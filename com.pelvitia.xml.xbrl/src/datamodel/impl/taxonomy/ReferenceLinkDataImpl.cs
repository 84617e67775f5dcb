/*
 * Records, for each XBRL element of the owning document, an ordered list of attached Reference
 * objects, and separately the link information for each element-reference pair. A caller attaches
 * a reference with addReference and then binds its link information with setLinkInformation.
 * getResolvedReferences needs that binding for every attached reference, and picks one reference
 * per language by arc priority and then by owner taxonomy index. removeReference clears a pair
 * from both maps and drops an element once its list is empty.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	using XBRLDataException      = com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException;
	using XBRLArcType            = com.pelvitia.xml.xbrl.datamodel.common.XBRLArcType;
	using XBRLLinkDataType       = com.pelvitia.xml.xbrl.datamodel.common.XBRLLinkDataType;
	using LinkInformation        = com.pelvitia.xml.xbrl.datamodel.common.LinkInformation;
	using LinkDataImpl           = com.pelvitia.xml.xbrl.datamodel.impl.common.LinkDataImpl;
	using XBRLDocument           = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
	using XBRLElement            = com.pelvitia.xml.xbrl.datamodel.core.XBRLElement;	using ResourceBundle         = com.pelvitia.xml.xbrl.util.ResourceBundle;
	using EmptyEnumeration       = com.pelvitia.xml.xbrl.util.EmptyEnumeration;
	using XBRLUtils              = com.pelvitia.xml.xbrl.util.XBRLUtils;
	using Reference              = com.pelvitia.xml.xbrl.datamodel.taxonomy.Reference;
	using ReferenceLinkData      = com.pelvitia.xml.xbrl.datamodel.taxonomy.ReferenceLinkData;	using System;
	using System.Collections;
	[System.Serializable]
	/// <summary>
	/// ReferenceLinkDataImpl 
	/// <para>
	/// Title: 参照リンクデータ インプリメント
	/// </para>
	/// <para>
	/// Description: ReferenceLinkDataの実装クラスです。
	/// </para>
	/// </summary>
	public sealed class ReferenceLinkDataImpl : LinkDataImpl, ReferenceLinkData
	{
		/// <summary>
		/// Map key used for references whose Language is null, so they all compete as one language
		/// group in getResolvedReferences.
		/// </summary>
		private const string EMPTY = "";

		/// <summary>
		/// Loaded once when the type is initialised; setLinkInformation reads its "reference" entry
		/// as the message argument when the arc type is wrong.
		/// </summary>
		internal static ResourceBundle res;

		static ReferenceLinkDataImpl()
		{
			res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");
		}

		/// <summary>
		/// このインスタンスに参照情報が付与された全XBRL要素を返却します。
		/// </summary>
		/// <returns> 全XBRL要素</returns>
		public IEnumerator Elements
		{
			get
			{
				// Lists only elements that still have references: addReference never leaves an
				// empty list and removeReference deletes a list once it empties.
				return refMap.Keys.GetEnumerator();
			}
		}

		/// <summary>
		/// このインスタンスのXBRLリンクデータ種別を取得します。
		/// </summary>
		/// <returns> XBRLリンクデータ種別</returns>
		public override XBRLLinkDataType LinkDataType
		{
			get
			{
				return XBRLLinkDataType.LINK_DATA_TYPE_REFERENCE;
			}
		}

		/// <summary>
		/// Each list keeps insertion order and holds no duplicates (by Equals), because
		/// addReference checks Contains before adding.
		/// </summary>
		private Hashtable refMap; //<XBRLElement, ArrayList<Reference>>
		/// <summary>
		/// Inner tables are keyed by Reference; setLinkInformation only adds an entry for a
		/// reference already present in refMap for the same element.
		/// </summary>
		private Hashtable linkInfoSet;  //<XBRLElement, Hashtable<Reference, LinkInformation>>

		/// <summary>
		/// インスタンスを生成します。
		/// </summary>
		/// <param name="xbrlDoc"> XBRL文書
		/// </param>
		public ReferenceLinkDataImpl(XBRLDocument xbrlDoc) : base(xbrlDoc)
		{

			refMap = new Hashtable();
			linkInfoSet = new Hashtable();
		}

		/// <summary>
		/// 指定のXBRL要素に付与したすべての参照情報を返却します。
		/// 本メソッドで参照情報が取得できない場合は空の列挙を返却します。
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <returns> 指定のXBRL要素に付与した参照情報
		/// </returns>
		public IEnumerator getReferences(XBRLElement element)
		{
			// Returns the live list's enumerator, so adding or removing references for this
			// element while enumerating invalidates it.
			ArrayList refs = (ArrayList) refMap[element];
			if (refs == null)
			{
				return new EmptyEnumeration();
			}
			return refs.GetEnumerator();
		}

		/// <summary>
		/// 指定のXBRL要素に参照情報を付与します。
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <param name="ref"> 参照情報
		/// </param>
		/// <returns> 付与した場合：true、既に指定の参照情報がXBRL要素に付与済みの場合：false
		/// </returns>
		/// <exception cref="XBRLDataException">
		/// 指定のXBRL要素が文書内に存在しない場合<br />
		/// scenario:8193</exception>

		public bool addReference(XBRLElement element, Reference ref_Renamed)
		{
			bool bValue = element != null && ref_Renamed != null;
			if (!bValue)
			{
				throw new NullReferenceException();
			}
			// Only elements the owning document contains may get references, which keeps refMap
			// keys limited to this document.
			if (!OwnerDocument.containsElement(element))
			{
				String[] sValues = new String[1];
				sValues[0] = element.Name;
				object[] oValues = null;
				throw new XBRLDataException(XBRLDataException.ARG_ELEMENT_IS_NOT_EXIST_IN_XBRLDOC, sValues, oValues);
			}
			// The list is created lazily; since a new list is empty, the Contains check below
			// always passes, so no empty list is stored.
			ArrayList refs = (ArrayList) refMap[element];
			if (refs == null)
			{
				refs = new ArrayList();
				refMap[element] = refs;
			}
			bValue = refs.Contains(ref_Renamed);
			if (bValue)
			{
				return false;
			}
			else
			{
				refs.Add(ref_Renamed);
				return true;
			}
		}

		/// <summary>
		/// 指定のXBRL要素に付与した指定の参照情報を削除します。
		/// 本メソッドで削除対象が存在しない場合はfalseを返却します。
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <param name="ref"> 参照情報
		/// </param>
		/// <returns> 削除された場合：true、削除対象が存在しない場合：false
		/// </returns>
		public bool removeReference(XBRLElement element, Reference ref_Renamed)
		{
			bool bValue = element != null && ref_Renamed != null;
			if (!bValue)
			{
				throw new NullReferenceException();
			}
			// Link information is dropped even when the reference turns out not to be attached, so
			// no stale binding survives.
			Hashtable linkInfo = (Hashtable) linkInfoSet[element];
			if (linkInfo != null)
			{
				linkInfo.Remove(ref_Renamed);
			}
			ArrayList refs = (ArrayList) refMap[element];
			if (refs == null)
			{
				return false;
			}
			// Taken before Remove, because ArrayList.Remove gives no result; it removes only the
			// first match, which is enough since lists hold no duplicates.
			bool result = refs.IndexOf(ref_Renamed) >= 0;
			refs.Remove(ref_Renamed);
			// Keeps the rule that refMap holds no empty lists, which Elements and getReferences
			// rely on.
			if (refs.Count == 0)
			{
				refMap.Remove(element);
			}
			return result;
		}

		/// <summary>
		/// 指定のXBRL要素に付与された参照情報を、言語毎に解決した全参照情報を返却します。
		/// 同一言語の参照情報が複数存在する場合は、以下を比較し、最も優先される参照情報を返却します。
		/// <ol>
		/// <li>参照リンクの優先順位
		/// <li>参照リンクの所属タクソノミの順序
		/// </ol>
		/// <p>
		/// なお、参照情報の言語は、<code>Reference</code>オブジェクトのLanguageプロパティの値にて決定します。
		/// Languageプロパティ値がnullの場合は、<code>xml:lang</code>属性は""として取り扱います。
		/// </p>
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <returns> 全参照情報
		/// </returns>
		/// <exception cref="XBRLDataException">
		/// 参照情報の持つリンク情報が存在しない場合<br />
		/// シナリオ番号：4097
		/// </exception>
		public IEnumerator getResolvedReferences(XBRLElement element)
		{
			Hashtable resolvedRefs = new Hashtable(); //String -> Reference

			// Goes through getReferences, so an element with no references gives an empty result
			// rather than an error.
			IEnumerator it = getReferences(element);
			while (it.MoveNext())
			{

				Reference curRef = (Reference) it.Current;
				String curLang = curRef.Language == null?EMPTY:curRef.Language;
				// Every attached reference must have link information by now; one missing binding
				// aborts the whole call.
				LinkInformation curLinkInfo = getLinkInformation(element, curRef);
				if (curLinkInfo == null)
				{
					object[] oValues = new object[]{this};
					throw new com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException(XBRLDataException.ILG_VALUE_FOR_LINK_PROCESS_1, null, oValues);
				}
				// The first reference seen for a language is stored as is; its link information
				// was checked above, so mapLinkInfo below is never null.
				Reference mapRef = (Reference) resolvedRefs[curLang];
				if (mapRef == null)
				{ //マップに参照情報の言語が存在していなければ、マップにレコード追加する
					resolvedRefs[curLang] = curRef;
					continue;
				}

				LinkInformation mapLinkInfo = getLinkInformation(element, mapRef);
				int curPriority = curLinkInfo.Arc.Priority;
				int mapPriority = mapLinkInfo.Arc.Priority;
				// A higher arc priority wins. For example, a stored priority of 1 and a current
				// priority of 2 replaces the stored reference, while 2 against 1 keeps it.
				if (curPriority < mapPriority)
				{
					continue;
				}
				else if (curPriority == mapPriority && XBRLUtils.getOwnerTaxonomyIndex(curLinkInfo) >= XBRLUtils.getOwnerTaxonomyIndex(mapLinkInfo))
				{
					continue;
				}

				//マップに参照情報の言語が既に存在していて、current参照情報妥当ならば、上書きする
				resolvedRefs[curLang] = curRef;
			}
			// One reference per language, in Hashtable order, which does not follow list or
			// language order.
			return resolvedRefs.Values.GetEnumerator();
		}

		/// <summary>
		/// 指定のXBRL要素に付与した指定の参照情報のリンク情報を取得します。
		/// 本メソッドでリンク情報が取得できない場合はnullを返却します。
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <param name="ref"> 参照情報
		/// </param>
		/// <returns> 参照情報のリンク情報
		/// </returns>
		public LinkInformation getLinkInformation(XBRLElement element, Reference ref_Renamed)
		{
			bool bValue = element != null && ref_Renamed != null;
			if (!bValue)
			{
				throw new NullReferenceException();
			}
			// No table for the element and no entry for the reference both yield null, so null
			// does not tell which case occurred.
			Hashtable linkInfo = (Hashtable) linkInfoSet[element];
			if (linkInfo == null)
			{
				return null;
			}
			return (LinkInformation) linkInfo[ref_Renamed];
		}

		/// <summary>
		/// 指定の参照情報のリンク情報を設定します。
		/// </summary>
		/// <param name="element"> 指定のXBRL要素
		/// </param>
		/// <param name="ref"> 参照情報
		/// </param>
		/// <param name="linkInfo"> 参照情報のリンク情報
		/// </param>
		/// <exception cref="XBRLDataException">
		/// 本メソッドの第２引数に指定した参照情報が第１引数に指定したXBRL要素に対して付与されていない場合<br />
		/// シナリオ：8198
		/// 第３引数のリンク情報が参照情報に限定したリンク情報でない場合<br />
		/// シナリオ：24578
		/// 第３引数のリンク情報の所属リンクデータと本インスタンスが異なる場合<br />
		/// シナリオ：12294
		/// </exception>
		public void setLinkInformation(XBRLElement element, Reference ref_Renamed, LinkInformation linkInfo)
		{
			bool bValue = element != null && ref_Renamed != null && linkInfo != null;
			if (!bValue)
			{
				throw new NullReferenceException();
			}
			// The reference must first be attached with addReference; otherwise the call throws
			// with scenario code 8198.
			ArrayList refs = (ArrayList) refMap[element];
			if (refs == null || !refs.Contains(ref_Renamed))
			{
				object[] oValues = null;
				throw new XBRLDataException(8198, null, oValues);
			}
			if (linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_REFERENCE)
			{
				String[] sValues = new String[]{res.getString("reference")};
				object[] oValues = null;
				throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_2, sValues, oValues);
			}
			// Identity comparison: the link information must belong to this very instance, not
			// just an equal one.
			if (linkInfo.OwnerLinkData != this)
			{
				throw new XBRLDataException(12294, null, null);
			}
			// A second call for the same pair overwrites the earlier link information.
			Hashtable linkInfoBox = (Hashtable) linkInfoSet[element];
			if (linkInfoBox == null)
			{
				linkInfoBox = new Hashtable();
				linkInfoSet[element] = linkInfoBox;
			}
			linkInfoBox[ref_Renamed] = linkInfo;
		}

		/// <summary>
		/// このインスタンスと文書的に等価な文書内で一意の
		/// <code>com.pelvitia.xml.xbrl.datamodel.taxonomy.Reference</code>
		/// オブジェクトを生成します。
		/// </summary>
		/// <returns> <code>com.pelvitia.xml.xbrl.datamodel.taxonomy.Reference</code>
		/// オブジェクト
		/// </returns>
		public Reference createReference()
		{
			// The new reference is attached to nothing; pass it to addReference before using it
			// with the other methods.
			return new ReferenceImpl();
		}
	}

}
