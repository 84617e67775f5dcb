using System;

using com.pelvitia.xml.xbrl.math;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// 計算関係を表すアークインターフェースの実装クラスです。
	/// 
	/// Implementation class for the arc interface that represents the calculation relationship.
	/// </summary>
	[Serializable]
	public sealed class CalculationArcImpl : RelationArcImpl, CalculationArc
	{
		/// <summary>
		/// Default weight used when none is given. With weight 1 a value is carried over unchanged,
		/// e.g. 250 × 1 = 250.
		/// </summary>
		private static readonly BigDecimal WEIGHT_DEFAULT=(BigDecimal)1.0m;

		/// <summary>
		/// Null maps to the default weight, so Weight never returns null.
		/// </summary>
		public BigDecimal Weight { get { return weight;} set{ weight=(value==(BigDecimal)null) ? WEIGHT_DEFAULT:value;} }
		private BigDecimal weight;

		/// <summary>
		/// このアークインターフェースのインスタンスのタイプを返します。
		/// 
		/// Returns the type of the arc interface instance.
		/// </summary>
		public override XBRLArcType ArcType { get { return XBRLArcType.ARC_TYPE_CALCULATION;} }

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public CalculationArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo)
		{
			weight=WEIGHT_DEFAULT;
		}
	}
}
