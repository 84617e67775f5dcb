namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	/// <summary> シンプルタイプのCardinalityを表現します。<br>
	/// 
	/// <p>型がもつことができる値の数を表すファセットであるCardinalityを作成する。<br>
	/// しかし、現状の実装では、XML Schemaの組込みシンプルタイプx:dateTimeの<br>
	/// 値域の制限に利用する程度のみの使用となっている。<br>
	/// つまり、ファセットCardinalityにはこの個数が「finite」か「countably infinite」かを<br>
	/// 表す情報のみが格納されている状態である。なお、XML Schemaの各組込みシンプルタイプへのCardinalityの<br>
	/// 適用状況は、以下のようになっている。<br>
	/// 「countably infinite」 : x:dateTime、x:time、x:date、x:gYearMonth、x:gYear、x:gMonthDay、
	/// x:gDay、x:gMonth、x:anyURI、x:QName、x:NOTATION
	/// 「finite」 : 上記以外</p>
	/// 
	/// </summary>
	public class XSCCardinality:XSCFundamentalFacet
	{
		
		/// <summary> 「countablyInfinite」を表す定数</summary>
		public const int COUNTABLY_INFINITE = 1;
		
		/// <summary> 「finite」を表す定数</summary>
		public const int FINITE = 2; // デフォルトはこっち
		
		/// <summary> Cardinalityの値を表します。</summary>
		protected internal int m_Value;
		
		/// <summary> コンストラクタ<br>
		/// 
		/// <p>デフォルトのcardinalityは「finite」である。</p>
		/// 
		/// </summary>
		public XSCCardinality()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			// A new facet is finite until setValue changes it.
			m_Value = FINITE;
		}
		
		/// <summary> Cardinalityの値を返す</summary>
		public virtual int getValue()
		{
			return m_Value;
		}
		
		/// <summary> Cardinalityの値を設定する</summary>
		internal virtual void  setValue(int cardinality)
		{
			// The value is stored unchecked, so callers must pass COUNTABLY_INFINITE or FINITE.
			m_Value = cardinality;
		}
		
		/// <summary> ファセットの種類を返す</summary>
		public override int getFacetType()
		{
			return 3;
		}
	}
}
