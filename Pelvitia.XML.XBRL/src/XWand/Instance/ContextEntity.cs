using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// Entityは必須要素で、Context要素の子要素です。<br/>
	/// エンティティを、このコンテキスト情報を使用して参照されるファクトを報告する企業にユニークとして識別する際に使用されます。
	/// </summary>
	[Guid("DD7DC0BA-E456-"+"4ca3-B6D4-"+"A6ECAD2D8BB2")]
	public interface ContextEntity {
		/// <summary>
		/// Identifier is required; it names the reporting entity together with Segment.
		/// </summary>
		Identifier Identifier{get; set;}
		/// <summary>
		/// ContextEntity の Segment 要素を取得または設定します。
		/// </summary>
		Segment Segment{get; set;}
		#region IsEqual オペレータ
		/// <summary>
		/// 要素同士が等しいことを IsEqual オペレータを用いて比較します。
		/// </summary>
		/// <param name="entity">比較対象のContextEntity。</param>
		/// <returns>
		/// IsEqual 判定が成功した場合はtrue。<br/>
		/// IsEqual 判定が失敗した場合はfalse。
		/// </returns>
		bool s_equals(ContextEntity entity);
		#endregion
	}
}
