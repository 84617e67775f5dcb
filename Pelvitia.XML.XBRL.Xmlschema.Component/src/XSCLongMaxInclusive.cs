
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>このクラスはスキーマコンポーネントの値を保持するためのクラスです。
	/// 次のスキーマコンポーネントを保持します。<br>
	/// ・LongMaxInclusive
	/// 
	/// </summary>
	public class XSCLongMaxInclusive:XSCMaxInclusive
	{
		internal XSCLongMaxInclusive()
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
			// The value is stored as given with no range check; until this is called getValue
			// returns 0.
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
			// Type code 6 matches the other long range facets; the inclusive or exclusive sense
			// comes from the base class, not from this code.
			return 6;
		}
		/// <summary>スキーマ文書に記述されている値をlong型で返します。 </summary>
        /// <returns>スキーマ文書に記述されている値</returns>
        public override long getLongValue()
		{
			// Forwards to getValue so the base class reads the same bound that was set.
			return getValue();
		}
		
		protected internal long m_value;
	}
}
