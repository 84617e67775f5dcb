using System;

using com.pelvitia.xml.xbrl.math;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// Implementation class for Numeric values.
	/// </summary>
	[Serializable]
	public sealed class NumericValueImpl : ValueImpl, NumericValue
	{
		/// <summary>ファクトが指定している数値。
		/// Returns the number specified in the fact.
		/// </summary>
		/// <exception cref="XBRLDataException">設定値がitem要素の型情報の仕様に従っていない場合</exception>
		public override String Specified
		{
			get { return base.Specified; }
			set
			{
				int dataType=3;
				// Validation runs before the assignment, so a value the validator rejects never
				// reaches base.Specified and the previous value stays.
				XMLSchemaValidator.validateTypeDefinition(dataType,value);
				base.Specified=value;
			}
		}
		

		/// <summary>
		/// Gets and sets the calculated value.
		/// </summary>
		public BigDecimal Calculated { get { return calculated;} set { calculated=value;}}
		private BigDecimal calculated;

		/// <summary>
		/// Returns the type of this value.
		/// 
		/// </summary>
		public override XBRLValueType ValueType { get { return XBRLValueType.VALUE_TYPE_NUMERIC;} }

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public NumericValueImpl() : base()
		{
			// Calculated stays null until it is assigned; nothing in this class derives it from
			// Specified.
			calculated=null;
		}
	}
}
