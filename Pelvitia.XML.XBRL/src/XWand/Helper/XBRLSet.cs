using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Helper {
	/// <summary>
	/// XBRLSet インターフェイスは、異なるXBRL実装オブジェクトにも対応可能な比較手段を提供します。<br/>
	/// 独自の要素クラスを使用して比較を行うことができます。
	/// </summary>
	public interface XBRLSet : XBRLComparable {
		/// <summary>
		/// XBRLSet 内のXBRLComparableを反復処理するEnumeratorを取得します。
		/// </summary>
		/// <returns>
		/// XBRLSet 内のXBRLComparableを反復処理するEnumerator。
		/// </returns>
		IEnumerator iterator();
	}
}
