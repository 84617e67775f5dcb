
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
/// <summary>このクラスはスキーマコンポーネントの値を保持するためのクラスです。
	/// 次のスキーマコンポーネントを保持します。<br>
	/// ・MinLength
	/// 
	/// </summary>
	public class XSCMinLength:XSCConstraintFacet
	{
		internal XSCMinLength()
		{
		}
		
		/// <summary> 数値を設定します。</summary>
		/// <param name="length">数値
		/// </param>
		internal  virtual void  setValue(int length)
		{
			// A negative length is ignored and the earlier value kept; no error is raised.
			if (length < 0)
				return ;
			
			this.m_length = length;
		}
		
		/// <summary> 数値を返却します。
		/// 
		/// </summary>
		/// <returns> 数値
		/// 
		/// </returns>
		public  virtual int getValue()
		{
			// Returns 0 if nothing valid was set, which is also the least possible length.
			return m_length;
		}
		
		/// <summary> fixted属性を設定します。
		/// 
		/// </summary>
		/// <param name="fixed">fixed属性 true->1 false->0
		/// 
		/// </param>
		internal  virtual void  setFixed(bool fixed_Renamed)
		{
			this.m_fixed = fixed_Renamed;
		}
		
		/// <summary> fixted属性を返却する。
		/// 
		/// </summary>
		/// <returns> fixed属性 true->1 false->0
		/// 
		/// </returns>
		public  virtual bool isFixed()
		{
			return this.m_fixed;
		}
		
		/// <summary> アノテーションを設定する。
		/// 
		/// </summary>
		/// <param name="annotation">アノテーション</param>
		internal  virtual void  setAnnotation(XSCAnnotation annotation)
		{
			this.m_Annotation = annotation;
		}
		
		/// <summary> アノテーションを取得する。
		/// 
		/// </summary>
		/// <returns> annotation
		/// 
		/// </returns>
		public  virtual XSCAnnotation getAnnotation()
		{
			return this.m_Annotation;
		}
		
		/// <summary>ConstraintFacet毎に設定されているConstantで比較に変換したデータを返す。</summary>
		/// <returns>Constantで比較に変換した値
		/// 
		/// </returns>
		public  override int getFacetType()
		{
			// Facet code 2 marks minLength and must not clash with maxLength's 3.
			return 2;
		}
		protected internal XSCAnnotation m_Annotation;
		protected internal int m_length;
		protected internal bool m_fixed;
	}
}
