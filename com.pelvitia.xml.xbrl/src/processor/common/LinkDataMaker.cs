/*
 * Caches one presentation, calculation and definition link data object per XBRL element, created
 * on first request from a document set beforehand. Each getter looks its element up in its own map
 * and, on a miss, asks the document for link data of the matching type. It then sets the element
 * and stores the result, so later calls for that element return the same object. The enumerator
 * properties expose the three maps so a caller can walk everything created so far.
 */
using System.Collections;

using XBRLDataException      = com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException;
using XBRLLinkDataType       = com.pelvitia.xml.xbrl.datamodel.common.XBRLLinkDataType;

using XBRLDocument          = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
using XBRLElement           = com.pelvitia.xml.xbrl.datamodel.core.XBRLElement;
using CalculationLinkData   = com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData;
using DefinitionLinkData    = com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData;
using PresentationLinkData  = com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData;

namespace com.pelvitia.xml.xbrl.processor.common
{
	/// <summary>
	/// LinkDataMaker 
	/// <para>
	/// Title: リンクデータ統合機能用リンクデータ作成クラス
	/// </para>
	/// </summary>
	/// 
	public sealed class LinkDataMaker
	{
//コンストラクタ　start //

		public LinkDataMaker()
		{
			// Maps start empty; the matching getter fills each one, and nothing removes entries.
			presLinkDataMap = new Hashtable();
			calLinkDataMap = new Hashtable();
			defLinkDataMap = new Hashtable();
		}

//コンストラクタ　end //

		/// <summary>
		/// リンクデータの作成元となるXBRL文書を設定します。
		/// </summary>
		public XBRLDocument Document
		{
			// Must be set before any getter misses its map, or the createLinkData call goes
			// through a null document. Setting another document later does not clear the maps.
			set
			{
				xbrlDoc = value;
			}
		}

		/// <summary>
		/// Yields DictionaryEntry items whose key is the element and whose value is its link data,
		/// in Hashtable order.
		/// </summary>
		public IEnumerator PresentationLinkData
		{
			get
			{
				return presLinkDataMap.GetEnumerator();
			}
		}

		public IEnumerator CalculationLinkData
		{
			get
			{
				return calLinkDataMap.GetEnumerator();
			}
		}

		public IEnumerator DefinitionLinkData
		{
			get
			{
				return defLinkDataMap.GetEnumerator();
			}
		}

		/// <summary>
		/// 指定の要素のプレゼンテーションリンク群のリンクデータを取得します。
		/// リンクデータが未作成の場合は、作成してから返却します。
		/// </summary>
		/// <param name="element">取得対象要素
		/// </param>
		/// <returns> プレゼンテーションリンク群のリンクデータ
		/// </returns>
		public PresentationLinkData getPresentationLinkData(XBRLElement element)
		{
			// A null element makes this Hashtable lookup throw ArgumentNullException.
			PresentationLinkData presLinkData = (PresentationLinkData)presLinkDataMap[element];
			if (presLinkData == null)
			{
				presLinkData = (PresentationLinkData)xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_PRESENTATION);
				// The element is set on the new link data before it is cached, so every stored
				// object already refers to its own key.
				presLinkData.Element = element;
				presLinkDataMap[element] = presLinkData;
			}
			return presLinkData;
		}

		/// <summary>
		/// 指定の要素の計算リンク群のリンクデータを取得します。
		/// リンクデータが未作成の場合は、作成してから返却します。
		/// </summary>
		/// <param name="element">取得対象要素
		/// </param>
		/// <returns> 計算リンク群のリンクデータ
		/// </returns>
		public CalculationLinkData getCalculationLinkData(XBRLElement element)
		{
			CalculationLinkData calLinkData = (CalculationLinkData)calLinkDataMap[element];
			if (calLinkData == null)
			{
				// Same lazy pattern as the presentation getter: created once per element, then
				// reused from calLinkDataMap.
				calLinkData = (CalculationLinkData)xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_CALCULATION);
				calLinkData.Element = element;
				calLinkDataMap[element] = calLinkData;
			}
			return calLinkData;
		}

		/// <summary>
		/// 指定の要素の定義リンク群のリンクデータを取得します。
		/// リンクデータが未作成の場合は、作成してから返却します。
		/// </summary>
		/// <param name="element">取得対象要素
		/// </param>
		/// <returns> 定義リンク群のリンクデータ
		/// </returns>
		public DefinitionLinkData getDefinitionLinkData(XBRLElement element)
		{
			DefinitionLinkData defLinkData = (DefinitionLinkData)defLinkDataMap[element];
			if (defLinkData == null)
			{
				// Same lazy pattern again, using the definition link data type and defLinkDataMap.
				defLinkData = (DefinitionLinkData)xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_DEFINITION);
				defLinkData.Element = element;
				defLinkDataMap[element] = defLinkData;
			}
			return defLinkData;
		}

//	メンバ //
		/// <summary>
		/// プレゼンテーションリンクデータマップ
		/// </summary>
		private Hashtable presLinkDataMap; // XBRLElement -> PresentationLinkData

		/// <summary>
		/// 計算リンクデータマップ
		/// </summary>
		private Hashtable calLinkDataMap; // XBRLElement -> CalclationLinkData

		/// <summary>
		/// 定義リンクデータマップ
		/// </summary>
		private Hashtable defLinkDataMap; // XBRLElement -> DefinitionLinkData

		// リンクデータの作成元となるXBRL文書
		private XBRLDocument xbrlDoc;
	}
}
