using System;

using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	///  Implementation class for start and end Instant. 
	/// </summary>
	[Serializable]
	public sealed class SEPeriodImpl : PeriodImpl, SEPeriod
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
				// Start and end dates pass the same type check, and each is stored only after it
				// passes.
				XMLSchemaValidator.validateTypeDefinition(type,value);
				sDate=value;
			}
		}
		private String sDate;
		
		/// <summary>The end date of the period.
		/// </summary>
		/// <exception cref="XBRLDataException">値がGregorianDateまたはisoDateの型定義に従っていない場合</exception>
		public String EndDate
		{
			get { return eDate;}
			set
			{
				int type=100;
				// Each date is validated on its own; these setters do not compare EndDate with
				// StartDate.
				XMLSchemaValidator.validateTypeDefinition(type,value);
				eDate=value;
			}
		}
		private String eDate;

		/// <summary>
		/// Returns the period type value.
		/// </summary>
		public override XBRLPeriodType PeriodType { get { return XBRLPeriodType.PERIOD_TYPE_START_END;} }

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public SEPeriodImpl() : base()
		{
			// Both dates start null and are only validated when assigned.
			sDate=null;
			eDate=null;
		}
	}
}
