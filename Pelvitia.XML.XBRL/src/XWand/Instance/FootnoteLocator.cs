using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.XWand.Common;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// FootnoteLocator クラスは、UserElementのタクソノミ中でのロケータを表現する抽象クラスです。<br/>
	/// ノードとしてUserElementを登録したり、Arcをたどる時に使用したりします。
	/// </summary>
	[Guid("55B9F80A-E409-"+"4a8a-BA6D-"+"6D5688B5836B")]
	public interface FootnoteLocator : Locator, TitleHolder {
        /// <summary>
        /// These members hide TitleHolder's without new, so the compiler gives a warning for them.
        /// </summary>
        TitleList Titles{get;}
		void addTitle(Title title);
		void insertTitle(Title title,Title ref_Renamed);
		bool removeTitle(Title title);
		#region Attributes
		#region XLink Attributes
		/// <summary>
		/// FootnoteLocator のId属性を取得または設定します。
		/// </summary>
		string Id{get; set;}

		/// <summary>
		/// FootnoteLocator のXLink title 属性を取得または設定します。
		/// </summary>
		string Title{get; set;}

		/// <summary>
		/// FootnoteLocator のXLink role 属性を取得または設定します。
		/// </summary>
		string Role{get; set;}

		/// <summary>
		/// FootnoteLocator のXLink label 属性を取得または設定します。
		/// </summary>
		string Label{get; set;}
		#endregion

		XLinkDecl OwnerXLinkDecl{get;}

	    /// <summary>
	    /// LocatorType gives the kind of link that this locator belongs to.
	    /// </summary>
	    LinkType LocatorType {get;}
        #endregion
    }
}
