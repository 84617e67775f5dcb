
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>このクラスはスキーマコンポーネントの値を保持するためのクラスです。
	/// 次のスキーマコンポーネントを保持します。<br>
	/// ・LongMaxExclusive
	/// 
	/// </summary>
	public class XSCLongMaxExclusive:XSCMaxExclusive
	{
		internal XSCLongMaxExclusive()
		{
		}
		
		/// <summary> メンバ変数に値を設定します。
		/// 
		/// スキーマコンポーネントのresolveメソッドから呼ばれます。
		/// </summary>
		/// <param name="value">保持値
		/// 
		/// </param>
		internal  virtual void  setValue(long value_Renamed)
		{
			// The value is stored as given with no range check; any 64-bit value is accepted, and
			// until this is called the value stays 0.
			m_value = value_Renamed;
		}
		
		/// <summary> メンバ変数を取得します。
		/// 
		/// </summary>
		/// <returns> 保持値
		/// </returns>
		public  virtual long  getValue()
		{
			return m_value;
		}
		
		/// <summary> 保持しているデータのタイプを返却する。
		/// 
		/// </summary>
		/// <returns> データタイプ
		/// 
		/// </returns>
		public override int getValueType()
		{
			// Type code 6 is shared by all four long range facets, so callers read the bound
			// through getLongValue rather than by class.
			return 6;
		}
		/// <summary>スキーマ文書に記述されている値をlong型で返します。 </summary>
        /// <returns>スキーマ文書に記述されている値</returns>
        public override long getLongValue()
		{
			// The base class asks for the bound as long; this forwards to getValue so both give
			// the same number.
			return getValue();
		}
		
		protected internal long m_value;
	}
}
