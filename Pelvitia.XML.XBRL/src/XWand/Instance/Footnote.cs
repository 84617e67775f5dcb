/*
 * COM-visible Resource that holds a footnote's xml:lang value and its body. The body is exposed
 * three ways: as an XmlDocumentFragment, as a string and as XML text. ResourceType is redeclared
 * from Resource with new.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// Footnote クラスは、リテラルとXMLマークアップが混合する要素を保持するストレージクラスです。
	/// </summary>
	//############################################
	//Footnote
	[Guid("D8DCDEDC-0624-"+"490d-84F1-"+"670278AB3837")]
	public interface Footnote : Resource {

		new ResourceEnumType ResourceType{get;}
		
		/// <summary>
		/// Footnote のxml:lang 属性を参照または設定を設定します。
		/// </summary>
		string Language{get; set;}

		/// <summary>
		/// 脚注の本体となるXmlDocumentFragmentを取得または設定します。
		/// </summary>
		XmlDocumentFragment FootnoteElements{get; set;}
		
		/// <summary>
		/// Footnoteの要素をXml文字列で取得または設定します。
		/// </summary>
		string FootnoteElementsAsString{get;set;}

		/// <summary>
		/// This is a third settable view of the footnote body, next to FootnoteElements and
		/// FootnoteElementsAsString.
		/// </summary>
		string FootnoteElementsAsXmlText{get; set;}
	}
}
