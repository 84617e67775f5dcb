using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// CalculationFilter インターフェイスは、NumericItem に対する CalculationLinkbase でのフィルタを定義します。
	/// </summary>
	[Guid("13FE566E-D34C-"+"430d-BF0A-"+"D5D8011F0DE1")]
	public interface CalculationFilter {
		/// <summary>
		/// CAの値が正しいかを検査します。<br/>
		/// フィルタが実装された場合、CAの値に対する妥当性をフィルタ処理にゆだねます。
		/// </summary>
		/// <param name="nItem">数値項目。</param>
		/// <param name="role">CalculationLinkbaseのロール。</param>
		/// <param name="option">CAの処理オプション。</param>
		/// <returns>
		/// CAの値が正しい場合はtrue。<br/>
		/// CAの値が誤っている場合はfalse。
		/// </returns>
		bool accept(NumericItem nItem,string role,CalculationOption option);
	}
}
