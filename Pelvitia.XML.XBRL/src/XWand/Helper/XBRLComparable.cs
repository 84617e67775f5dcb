using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Helper {
	/// <summary>
	/// XBRLSupport オブジェクトへの同値／階層比較を定義するためのインターフェイス。
	/// </summary>
	//####################################
	//XBRLComparable
	public interface XBRLComparable {
		/// <summary>
		/// 与えられたオブジェクトと同値／階層比較を行います。<br/>
		/// 比較に失敗した場合はfalse。
		/// </summary>
		/// <param name="comparable">比較対象のオブジェクト。</param>
		/// <param name="compCache">比較途中の結果キャッシュ。</param>
		/// <returns>
		/// 与えられたオブジェクトと一致する場合はtrue。<br/>
		/// 一致を確認できなかった場合はfalse。
		/// </returns>
		bool s_equals(XBRLComparable comparable,IDictionary compCache);
	}
}
