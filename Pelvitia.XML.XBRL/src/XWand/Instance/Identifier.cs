using System;
using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// identifierはContextEntity要素の必須属性です。<br/>
	/// identifierは、ユニークなreporting entityの識別に用いられます。
	/// </summary>
	[Guid("5DC52DBA-9EF3-"+"45b3-BDFB-"+"3B1AC43D9065")]
	public interface Identifier {
		/// <summary>
		/// Identifier の Value を取得または設定します。
		/// </summary>
		string Value{get; set;}

		/// <summary>
		/// Identifier の Scheme を取得または設定します。
		/// </summary>
		string Scheme{get; set;}
		#region IsEqual オペレータ
		/// <summary>
		/// すべてのプロパティと他のidentifierのすべてのプロパティが等しいか判定します。
		/// </summary>
		/// <param name="identifier">比較対象のidentifier。</param>
		/// <returns>
		/// IsEqual オペレータでの比較が成功した場合はtrue。<br/>
		/// IsEqual オペレータでの比較が失敗した場合はfalse。
		/// </returns>
		bool s_equals(Identifier identifier);
		#endregion
	}
}
