using System;
using System.Runtime.InteropServices;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// Durationは、Durationに関する情報を保持します。<br/>
	/// 開始日と終了日はXMLによる日付を指定する必要があります。
	/// </summary>
	[Guid("31320C14-2C3E-"+"4b2d-8CE8-"+"468EEA955EC2")]
	public interface Duration : Period {
		/// <summary>
		/// PeriodType is fixed for a duration, so it has no setter.
		/// </summary>
		new PeriodType PeriodType{get;}

		#region IsEqual オペレータ
		new bool s_equals(Period period);
		#endregion

		/// <summary>
		/// Duration のStartDate を String 型で取得または設定します。
		/// </summary>
		string StartDate{get; set;}

		/// <summary>
		/// Duration のStartDate を DateTime 指定で取得または設定します。
		/// </summary>
		System.DateTime StartDateAsDateObject{get; set;}

		/// <summary>
		/// Duration のEndDate を String 型で取得または設定します。
		/// </summary>
		string EndDate{get; set;}

		/// <summary>
		/// Duration のEndDate を DateTime 指定で取得または設定します。
		/// </summary>
		System.DateTime EndDateAsDateObject{get; set;}
	}
}
