using System;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.instance;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// 数値コンテキストの実装クラス。
	/// 
	/// Implementation class for Numeric contexts.
	/// </summary>
	[Serializable]
	public sealed class NumericContextImpl : ContextImpl,NumericContext
	{
		/// <summary>
		/// 精度
		/// </summary>
		/// <exception cref="XBRLDataException">値が小数点以降の桁数(1～28)外の場合</exception>
		public int Precision 
		{ 
			get
			{
				return precision;
			}
			set
			{
				// Precision accepts 1 through 28 only. Values below 1 and above 28 throw with
				// different error codes, and the field keeps its old value when either check
				// throws.
				if (value<1) throw new XBRLDataException(4099,null,new object[]{this,value});
				if (value>28) throw new XBRLDataException(65585,null,new object[]{this,value});
				precision=value;
			}
		}
		private int precision;

		/// <summary>
		/// 見做し完全性の有無
		/// </summary>
		public bool CWA { get { return cwa;} set { cwa=value;}}
		private bool cwa;

		/// <summary>
		/// このインタフェースを実装しているコンテキストのタイプを返します。
		/// 
		/// Returns the type of the context that implements this interface.
		/// 
		/// </summary>
		public override XBRLContextType ContextType { get { return XBRLContextType.CONTEXT_TYPE_NUMERIC;} }

		/// <summary>
		/// コンストラクタ。
		/// 
		/// Constructor.
		/// </summary>
		public NumericContextImpl(InstanceInformation insInfo) : base(insInfo)
		{
			// Starts at 1, the lowest value the Precision setter accepts, so a new context never
			// holds an out-of-range precision.
			precision=1;
			cwa=false;
		}
	}
}
