using Pelvitia.XML.XBRL.Support;
using System;
using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// ContextList は、順序付きのContext の戻りリストを表します。
	/// </summary>
	[Guid("16104F1D-4F04-"+"455d-8931-"+"5C8522BC6100")]
	public interface ContextList {
		/// <summary>
		/// 指定したインデックス位置にある要素を取得します。インデックスは 0 から始まります。
		/// </summary>
		/// <param name="index">取得する要素の、0 から始まるインデックス。</param>
		/// <returns>リスト内の指定したインデックス位置にある Context。</returns>
		Context get(int index);

		/// <summary>
		/// 実際に ContextList に格納されている要素の数を取得します。
		/// </summary>
		/// <returns>ContextList に実際に格納されている要素の数。</returns>
		int size();
		/// <summary>
		/// 指定したContext が ContextList 内にあるかどうかを返します。
		/// </summary>
		/// <param name="ld">ContextList 内で検索する Context。</param>
		/// <returns>
		/// 指定したContext が ContextList 内にある場合は true 。<br/>
		/// それ以外の場合は false 。
		/// </returns>
		bool contains(Context ld);
	}
}
