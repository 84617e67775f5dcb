using System;

using XBRLDocument = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>
	/// XBRL Linkbase,Instanceが持つ各ロールのLinkを処理するモジュールのためのインタフェースを定義します。
	/// </summary>
	[System.Runtime.InteropServices.Guid("03315425-FC9D-34CA-8CD7-D54097BC019B")]
	public interface LinkbaseProcessor
	{
		/// <summary>
		/// The built-in role names are the constants in LinkbaseProcessor_Fields.
		/// </summary>
		System.String Name
		{
			get;
			
		}
		/// <summary>
		/// このプロセッサに登録されているLinkbaseをロールに応じて処理し、
		/// XBRLDocumentインスタンスにXBRLの各データを作成します。<br>
		/// 単に{@link #addLinkbase DOMResource[] addLinkbase}を複数回 call した後でこのメソッドを呼ぶのと同じです。
		/// 
		/// </summary>
		/// <param name="xbrlDoc">XBRLの各データを作成するXBRLDocumentインスタンス</param>
		/// <param name="taxDomRess">処理対象のDOMResourceが入れられた配列
		/// 
		/// </param>
		/// <throws>  IXBRLProcessorException Link以外の情報として未知の(自由な)要素が存在する場合はこの例外が生成されます。 </throws>
		void  process(XBRLDocument xbrlDoc, DOMResource[] taxDomRess);
		
		/// <summary>
		/// Linkbaseを{@link #process process}メソッドで処理する前に、XBRLDocumentに各ロールの情報と共に追加します。
		/// <br>
		/// 追加された情報は、{@link #clear clear}が呼ばれた時にクリアされます。
		/// 
		/// </summary>
		/// <param name="lbDomRes">各ロールに対するLinkbaseProcessorが処理可能なDOMResourceインスタンス
		/// 
		/// </param>
		/// <throws>  IXBRLProcessorException Link以外の情報として未知の(自由な)要素が存在する場合はこの例外が生成されます。 </throws>
		void  addLinkbase(DOMResource lbDomRes);
		
		/// <summary>
		/// 解析用の情報が入れられているクラスのオブジェクトを初期化する
		/// 
		/// </summary>
		void  clear();
		
		/// <summary>
		/// This lets a caller pick a processor for each linkbase from its role, href and mode
		/// before handing it to addLinkbase.
		/// </summary>
		System.Boolean canProcess(System.String role, System.String href, System.String mode);
	}
	/// <summary>
	/// Interfaces in this language version cannot hold constants, so the processor names live in
	/// this companion struct. It has its own Guid for COM.
	/// </summary>
	[System.Runtime.InteropServices.Guid("48DE931B-947E-3942-95DC-1788522F336F")]
	public struct LinkbaseProcessor_Fields
	{
		/// <summary>
		/// Linkprocessorのプロセッサ名を表します。presentationLinkbaseを処理するLinkprocessorのプロセッサ名は&quot;presentation&quot;です。
		/// 
		/// </summary>
		public const System.String NAME_PRESENTATION = "presentation";
		
		/// <summary>
		/// Linkprocessorのプロセッサ名を表します。calculationLinkbaseを処理するLinkprocessorのプロセッサ名は&quot;calculation&quot;です。
		/// 
		/// </summary>
		public const System.String NAME_CALCULATION = "calculation";
		
		/// <summary>
		/// Linkprocessorのプロセッサ名を表します。definitionLinkbaseを処理するLinkprocessorのプロセッサ名は&quot;definition&quot;です。
		/// 
		/// </summary>
		public const System.String NAME_DEFINITION = "definition";
		
		/// <summary>
		/// Linkprocessorのプロセッサ名を表します。labelLinkbaseを処理するLinkprocessorのプロセッサ名は&quot;label&quot;です。
		/// 
		/// </summary>
		public const System.String NAME_LABEL = "label";
		
		/// <summary>
		/// Linkprocessorのプロセッサ名を表します。referenceLinkbaseを処理するLinkprocessorのプロセッサ名は&quot;reference&quot;です。
		/// 
		/// </summary>
		public const System.String NAME_REFERENCE = "reference";
	}
}
