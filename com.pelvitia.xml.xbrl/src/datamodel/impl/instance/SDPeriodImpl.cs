using System;

using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// Implementation class for periods (Duration only).
	/// </summary>
	[Serializable]
	public sealed class SDPeriodImpl : PeriodImpl, SDPeriod
	{
		/// <summary>The start date of the period.
		/// </summary>
		/// <exception cref="XBRLDataException">値がGregorianDateまたはisoDateの型定義に従っていない場合</exception>
		public String StartDate
		{
			get { return sDate;}
			set
			{
				int type=100;
				// The value is checked before it is stored, so a rejected start date leaves the
				// previous one in place.
				XMLSchemaValidator.validateTypeDefinition(type,value);
				sDate=value;
			}
		}
		private String sDate;
		
		/// <summary>The duration of the period.
		/// </summary>
		/// <exception cref="XBRLDataException">値がdurationItemTypeの型定義に従っていない場合</exception>
		public String Duration
		{
			get { return duration;}
			set
			{
				int type=31;
				// Duration is checked against a different type code from the start date, with the
				// same check-then-store order.
				XMLSchemaValidator.validateTypeDefinition(type,value);
				duration=value;
			}
		}
		private String duration;

		/// <summary>
		/// このインスタンスの期間型の値を返します。
		/// </summary>
		public override XBRLPeriodType PeriodType { get { return XBRLPeriodType.PERIOD_TYPE_START_DURATION;} }

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public SDPeriodImpl() : base()
		{
			sDate=null;
			duration=null;
		}
	}
}
