using System;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.Support;
namespace Pelvitia.XML.XBRL.XWand.Common {
	/// <summary>
	/// XLinkDeclList は、順序付きのXLinkDecl の戻りリストを表します。
	/// </summary>
	[Guid("BC484BB1-A386-426f-B7E5-8991376EAFC2")]
	public interface XLinkDeclList {
		/// <summary>
		/// 指定したインデックス位置にある要素を取得します。インデックスは 0 から始まります。
		/// </summary>
		/// <param name="index">取得する要素の、0 から始まるインデックス。</param>
		/// <returns>リスト内の指定したインデックス位置にある XLinkDecl。</returns>
		XLinkDecl get(int index);
		/// <summary>
		/// 実際に XLinkDeclList に格納されている要素の数を取得します。
		/// </summary>
		/// <returns>XLinkDeclList に実際に格納されている要素の数。</returns>
		int size();
		/// <summary>
		/// 指定したXLinkDecl が XLinkDeclList 内にあるかどうかを返します。
		/// </summary>
		/// <param name="ld">XLinkDeclList 内で検索する XLinkDecl。</param>
		/// <returns>
		/// 指定したXLinkDecl が XLinkDeclList 内にある場合は true 。<br/>
		/// それ以外の場合は false 。
		/// </returns>
		bool contains(XLinkDecl ld);
		/// <summary>The element at the index, as get gives it.</summary>
		XLinkDecl get_Renamed(int index) => get(index);
		XLinkDecl this[int index] { get { return get(index); } }
	}
}
