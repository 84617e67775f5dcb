using System;
using System.Linq;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	/// <summary>
	///	XBRLドキュメントノード（<xbrl>要素等）が持つ属性を定義したクラスを表します。
	/// </summary>
	/// <remarks>
	/// このクラスは、識別番号、スキーマ設置情報以外で、修正可能な属性を定義している。あまりこの存在意義は無いが、
	/// 明示的に定義している。
	/// </remarks>
	[Serializable]
	public abstract class XBRLDocAttrListImpl : UserAttrListImpl
	{
		//----------------------------------------------
		//プロパティ
		//----------------------------------------------
		/// <summary>
		/// XBRL用処理制御情報。オーバーライドプロパティ
		/// </summary>
		internal protected override XBRLDataProperties DataProperties { get { return m_xdProps; } }

		/// <summary>
		/// バリデータ
		/// </summary>
		internal protected override XBRLValidator Validator { get { return m_validator; } }

		/// <summary>
		/// 親となるXBRLDocument
		/// </summary>
		internal protected override XBRLDocument OwnerDocument { get { return m_xbrlDoc; } }

		/// <summary>
		/// 認識ハッシュキー作成用ローカルネームセット
		/// </summary>
		private static readonly HashSetSupport phLNSet = new HashSetSupport();

		/// <summary>
		/// 認識ハッシュキー作成用Xsiローカルネームセット
		/// </summary>
		private static readonly HashSetSupport phXsiLNSet = new HashSetSupport();

		/// <summary>
		/// バリデータ
		/// </summary>
		private XBRLValidator m_validator = null;

		/// <summary>
		/// XBRL用処理制御情報
		/// </summary>
		private XBRLDataProperties m_xdProps = null;

		/// <summary>
		/// 親となるXBRLDocument
		/// </summary>
		private XBRLDocument m_xbrlDoc;

		//==============================================
		//各メソッド実装
		//==============================================
		/// <summary>
		/// 設置不可となるローカルネームセットを初期化します。
		/// </summary>
		static XBRLDocAttrListImpl()
		{
			// The sets are static and filled once per type, so every instance blocks the same
			// names; adding a name here blocks it for all documents.
			phLNSet.Add(XBRLWords_Fields.W_ID);						// id
			phXsiLNSet.Add(XBRLWords_Fields.W_SCHEMALOCATION);		// xsi:schemaLocation
		}

		/// <summary>
		///	XBRLドキュメントノード属性情報 属性リスト クラスのコンストラクター。
		/// </summary>
		/// <param name="xbrlDoc">親となるXBRLDocumentノード。</param>
		/// <param name="validator">バリデータ。</param>
		/// <param name="xdProps">XBRLドキュメント用処理制御情報。</param>
		public XBRLDocAttrListImpl(XBRLDocument xbrlDoc, XBRLValidator validator, XBRLDataProperties xdProps)
		{
			// The three values are kept exactly as passed and exposed through the overriding
			// properties, so the base list uses this document's validator and settings.
			m_xbrlDoc = xbrlDoc;
			m_validator = validator; 	// バリデータの設定
			m_xdProps = xdProps;		// 処理実行制御情報設定
		}

		/// <summary>
		/// 指定された名前空間URI、ローカル名のアトリビュートポジションが設定可能かを判定します。
		/// </summary>
		/// <param name="namespaceURI">対象となる名前空間URI。</param>
		/// <param name="localName">対象となるローカル名。</param>
		/// <returns>設定可能なときtrue。otherwise false。</returns>
		/// <remarks>
		///		識別番号となる属性とスキーマ設置情報に関する属性以外が設定可能。</remarks>
		public override bool isSettableAttribute(string namespaceURI, string localName)
		{
			// Returns false only when the name is on a blocked list for its namespace:
			// schemaLocation counts only under the XSI namespace, and id only with an empty
			// namespace, so an id in another namespace is still settable.
			if ((XBRLStringManager.isXmlSchemaInsNsURI(namespaceURI)				// XSI名前空間で対象となる
					&& (localName != null) && (phXsiLNSet.Contains(localName)))		// ローカル名があり、ローカルネームセットにある
				|| ((isEmpty(namespaceURI))											// 空名前空間である
					&& (localName != null) && (phLNSet.Contains(localName))))		// ローカル名があり、ローカルネームセットにある
			{
				return false;														// id、schemaLocationは、設置不可
			}
			else
			{
				// Every name not blocked here still has to pass the general rules of the base
				// list, so this override can only narrow what is settable, never widen it.
				return base.isSettableAttribute(namespaceURI, localName);
			}
		}
	}
}
