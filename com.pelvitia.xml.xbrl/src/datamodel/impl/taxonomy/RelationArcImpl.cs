/*
 * Limits the arcrole of relation arcs, and so of subclasses such as CalculationArcImpl, to a fixed
 * set. The ArcRole setter checks each non-null value against a static table that the static
 * constructor fills once, before the class is first used.
 */
using System;
using System.Collections;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.common;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// リレーションアークインターフェースの実装クラスです。
	/// エレメント間の関係を保持します。
	/// 
	/// Implementation class for the RelationArc interface.
	/// The Relationship between elements is represented here.
	/// </summary>
	[Serializable]
	public abstract class RelationArcImpl : XBRLArcImpl, RelationArc
	{
		public override String ArcRole
		{
			get { return base.ArcRole; }
			set
			{
				// Null is stored without a check; any other value must equal one of the six keys
				// exactly, including case, or an XBRLDataException is thrown and the base value is
				// left unchanged.
				if (value!=null && !arcroleSet.ContainsKey(value)) throw new XBRLDataException(XBRLDataException.IN_ARG_IS_INVALID_VALUE,new string[] {value},new object[]{this,value});
				base.ArcRole=value;
			}
		}
	
		/// <summary>
		/// arcroleの集合。
		/// </summary>
		private static Hashtable arcroleSet;

		static RelationArcImpl()
		{
			arcroleSet=new Hashtable();
			// Each entry maps a URI to itself; the setter uses only the keys.
			arcroleSet["http://www.xbrl.org/linkprops/arc/parent-child"]="http://www.xbrl.org/linkprops/arc/parent-child";
			arcroleSet["http://www.xbrl.org/linkprops/arc/child-parent"]="http://www.xbrl.org/linkprops/arc/child-parent";
			arcroleSet["http://www.xbrl.org/linkprops/arc/element-dimension"]="http://www.xbrl.org/linkprops/arc/element-dimension";
			arcroleSet["http://www.xbrl.org/linkprops/arc/dimension-element"]="http://www.xbrl.org/linkprops/arc/dimension-element";
			arcroleSet["http://www.xbrl.org/linkprops/arc/flow-stock"]="http://www.xbrl.org/linkprops/arc/flow-stock";
			arcroleSet["http://www.xbrl.org/linkprops/arc/stock-flow"]="http://www.xbrl.org/linkprops/arc/stock-flow";
		}

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public RelationArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo)
		{
		}
	}
}
