using System.Collections;
using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// Context要素は直接数値項目または非数値項目の前に置かれ、項目のコンテキスト情報を提供します。
	/// </summary>
	[Guid("01933A44-E559-"+"4efe-991D-"+"C7F21EC017C7")]
	public interface Context {
		/// <summary>
		/// Context のId属性を取得または設定します。
		/// </summary>
		string Id{get; set;}

		/// <summary>
		/// Context のEntity要素を取得または設定します。
		/// </summary>
		ContextEntity Entity{get; set;}
        /// <summary>
        /// Context のPeriod要素を取得または設定します。
        /// </summary>
        Period Period{get; set;}
        /// <summary>
		/// Context のScenario要素を取得または設定します。
		/// </summary>
		Scenario Scenario{get; set;}

		/// <summary>
		/// The instance document this context belongs to.
		/// </summary>
		Instance OwnerInstance{get;}
		
		#region IsEqual オペレータ
		/// <summary>
		/// 要素同士が等しいことを比較します。
		/// </summary>
		/// <param name="context">比較対象のContext。</param>
		/// <returns>
		/// IsEqual 判定が成功した場合はtrue。<br/>
		/// IsEqual 判定が失敗した場合はfalse。
		/// </returns>
		bool s_equals(Context context);
		/// <summary>
		/// compCache keeps the results of comparisons already made, so repeated sub-comparisons are
		/// not redone.
		/// </summary>
		bool s_equals(Context context,IDictionary compCache);
		#endregion
    }
}
