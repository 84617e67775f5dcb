using System;
namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>
	/// XBRL処理中のエラーを処理するためのインタフェース
	/// </summary>
	[System.Runtime.InteropServices.Guid("C8FF113C-FEE7-34C8-B313-0C52B2CF6FEF")]
	public interface XBRLErrorHandler
	{
		/// <summary>
		/// error elementが検出された場合のメソッド
		/// 
		/// </summary>
		/// <param name="exception">XBRL処理中に発生した エラーを表現しているExceptionオブジェクト</param>
		/// <param name="throwFlag">エラー発生時の処理を継続するかどうかを設定するためのフラグ
		/// 
		/// </param>
		void  error(IXBRLProcessorException exception, ref bool throwFlag);
		
		/// <summary>
		/// fatalErrorが検出された場合のメソッド
		/// 
		/// </summary>
		/// <param name="exception">XBRL処理中に発生した エラーを表現しているExceptionオブジェクト</param>
		/// <param name="throwFlag">エラー発生時の処理を継続するかどうかを設定するためのフラグ
		/// 
		/// </param>
		void  fatalError(IXBRLProcessorException exception, ref bool throwFlag);
		
		/// <summary>
		/// warningが検出された場合のメソッド
		/// 
		/// </summary>
		/// <param name="exception">XBRL処理中に発生した エラーを表現しているExceptionオブジェクト</param>
		/// <param name="throwFlag">エラー発生時の処理を継続するかどうかを設定するためのフラグ
		/// 
		/// </param>
		void  warning(IXBRLProcessorException exception, ref bool throwFlag);
		
		/// <summary>
		/// メッセージを検出した場合のメソッド
		/// 
		/// </summary>
		/// <param name="exception">XBRL処理中に発生した エラーを表現しているExceptionオブジェクト</param>
		/// <param name="throwFlag">エラー発生時の処理を継続するかどうかを設定するためのフラグ
		/// 
		/// </param>
		void  message(IXBRLProcessorException exception, ref bool throwFlag);
	}
}
