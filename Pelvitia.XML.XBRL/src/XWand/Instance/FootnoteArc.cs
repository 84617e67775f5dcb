/*
 * COM-visible arc type for footnote links. It carries the XLink arc attributes arcrole, actuate,
 * show, title, use, priority and order. It also holds a title list, user attributes, its arc link
 * type and the XLinkDecl that owns it.
 */
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	[Guid("912D12E4-D353-"+"4308-BD2F-"+"259D8871BA9D")]
	public interface FootnoteArc : Arc, TitleHolder {
		/// <summary>
		/// These title-list members are redeclared with new from TitleHolder so that they appear on
		/// this interface.
		/// </summary>
		new TitleList Titles{get;}
		new void addTitle(Title title);
		new void insertTitle(Title title,Title ref_Renamed);
		new bool removeTitle(Title title);

		#region Attributes
		/// <summary>
		/// This is the arc's arcrole as a plain string, kept separate from ArcType.
		/// </summary>
		string Arcrole{get; set;}

		/// <summary>
		/// FootnoteArc のXLinkのActuate属性を設定または設定します。<br/>
		/// このリンクをたどった結果表示されるアプリケーションの動作を決定します。<br/>
		/// </summary>
		string Actuate{get; set;}

		/// <summary>
		/// FootnoteArc のXLinkのShow属性を取得または設定します。<br/>
		/// このリンクをたどった結果表示されるアプリケーションの動作を決定します。
		/// </summary>
		string Show{get; set;}

		/// <summary>
		/// This string is the XLink title attribute. It hides the inherited Title with new and is
		/// distinct from the Titles list above.
		/// </summary>
		new string Title{get; set;}

		/// <summary>
		/// FootnoteArc のXLinkのUse属性を取得または設定します。<br/>
		/// </summary>
		string Use{get; set;}
		/// <summary>
		/// FootnoteArc のXLinkのPriority属性を取得または設定します。<br/>
		/// 必須のロケータたちのなかで整合性を取るために用いられます。<br/>
		/// PriorityはDefaultで0を表します。<br/>
		/// </summary>
		int Priority{get; set;}
		/// <summary>
		/// FootnoteArc のXLinkのOrder属性を取得または設定します。<br/>
		/// 必須のロケータたちの処理順序を決定する際に使用します。<br/>
		/// XBRLの仕様書の解説では1.0を書くことを推奨していますが、Orderの省略も可能であり<br/>
		/// 明示的に1.0以上の数値を書く必然性はありません。
		/// </summary>
		double Order{get; set;}
		/// <summary>
		/// Back-reference to the declaration that contains this arc. It is read-only.
		/// </summary>
		XLinkDecl OwnerXLinkDecl{get;}

		/// <summary>
		/// Link type of the arc, readable but not settable.
		/// </summary>
		LinkType ArcType{get;}
		/// <summary>
		/// User attributes are exposed read-only, as a list.
		/// </summary>
		UserAttrList UserAttrs{get;}

        #endregion
    }
}
