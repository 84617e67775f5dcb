namespace Pelvitia.XML.XBRL.XWand.Helper {
	/// <summary>
	/// QNameFilter は、名前を受ける対象を表します。<br/>
	/// accept(string,string)メソッドでフィルタリングを行います。
	/// </summary>
	public interface QNameFilter {
		/// <summary>
		/// 与えられた名前とマッチするか検査します。
		/// </summary>
		/// <param name="namespaceURI">名前空間URI。</param>
		/// <param name="localName">ローカル名。</param>
		/// <returns>
		/// マッチする場合はtrue。<br/>
		/// マッチしない場合はfalse。</returns>
		bool accept(string namespaceURI,string localName);
	}
}
