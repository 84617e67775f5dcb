/*
 * COM-visible Period for a forever period, declaring no dates. It only redeclares PeriodType and
 * s_equals from Period with new.
 */
using System;
using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// Foreverは、永続的な意味を表します。<br/>
	/// 唯一のインスタンス／インスタンスプロパティを有します。
	/// </summary>
	//############################################
	//Forever
	[Guid("42611914-C9D4-"+"4353-83C2-"+"9F81759CFF7E")]
	public interface Forever : Period {
		new PeriodType PeriodType{get;}

		#region IsEqual オペレータ
		/// <summary>
		/// The parameter is any Period, so this can compare against other period kinds, not only
		/// Forever.
		/// </summary>
		new bool s_equals(Period period);
		#endregion
	}
}
