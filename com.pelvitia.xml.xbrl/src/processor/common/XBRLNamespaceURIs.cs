using System;
namespace com.pelvitia.xml.xbrl.processor.common
{
	
	/// <summary>
	/// XBRLにおけるXLinkのNamespace URIを定義します
	/// </summary>
	
	public struct XBRLNamespaceURIs
	{
		/// <summary>
		/// XML Names and Namespace URIを定義する URI
		/// </summary>
		public const System.String XML_NS_URI = "http://www.w3.org/XML/1998/namespace";
		
		/// <summary>
		/// Namespace URIを定義するためのURI
		/// </summary>
		public const System.String XMLNS_NS_URI = "http://www.w3.org/2000/xmlns/";
		
		/// <summary>
		/// XLinkの要素・属性のネームスペースを定義するURI
		/// </summary>
		public const System.String XLINK_NS_URI = "http://www.w3.org/1999/xlink";
		
		/// <summary>
		/// XLinkのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String LINKBASE_ARCROLE_URI = "http://www.w3.org/1999/xlink/properties/linkbase";
		
		/// <summary>
		/// XMLSchemaにおける要素を定義するためのネームスペースを定義するURI
		/// </summary>
		public const System.String XML_SCHEMA_NS_URI = "http://www.w3.org/2001/XMLSchema";
		
		/// <summary>
		/// XMLSchemaにおけるスキーマ・インスタンス文書内で使用される属性群のネームスペースを定義するURI
		/// xsi:から始まる属性はこのネームスペースに属する属性を示します。
		/// </summary>
		public const System.String XML_SCHEMA_INSTANCE_NS_URI = "http://www.w3.org/2001/XMLSchema-instance";
		
		/// <summary>
		/// XBRLの適用ドキュメント要素のネームスペースを定義するURI
		/// </summary>
		public const System.String XBRL_INSTANCE_NS_URI = "http://www.xbrl.org/2001/instance";
		
		/// <summary>
		/// XBRLのLinkbase要素のネームスペースを定義するURI
		/// </summary>
		public const System.String XBRL_LINK_NS_URI = "http://www.xbrl.org/2001/XLink/xbrllinkbase";
		
		/// <summary>
		/// XBRLのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_LABEL_NS_URI = "http://www.xbrl.org/linkprops/linkRef/label";
		
		/// <summary>
		/// XBRLのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_REFERENCE_NS_URI = "http://www.xbrl.org/linkprops/linkRef/reference";
		
		/// <summary>
		/// XBRLのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_CALCULATION_NS_URI = "http://www.xbrl.org/linkprops/linkRef/calculation";
		
		/// <summary>
		/// XBRLのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_PRESENTATION_NS_URI = "http://www.xbrl.org/linkprops/linkRef/presentation";
		
		/// <summary>
		/// XBRLのLinkbaseを示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_DEFINITION_NS_URI = "http://www.xbrl.org/linkprops/linkRef/definition";
		
		/// <summary>
		/// XBRLのロケーター・ルート要素を示すリンクのarcrole属性に指定する値
		/// </summary>
		public const System.String XBRL_LINKBASE_LOCATOR_ROOT_NS_URI = "http://www.xbrl.org/linkprops/locator/root";
		
		/// <summary>
		/// 複合ドキュメントのネームスペースのURI
		/// </summary>
		public const System.String COMPOSITE_DOCUMENT_NS_URI = "http://www.xbrl.org/2002/composite";
	}
}
