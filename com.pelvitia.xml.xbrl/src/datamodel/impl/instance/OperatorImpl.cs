using System;
using System.Collections;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// The Implementation class for the Operator.
	/// </summary>
	[Serializable]
	public sealed class OperatorImpl : UnitImpl, Operator
	{
		/// <summary>
		/// Only the keys matter here: the Name setter checks membership and never reads the stored
		/// values.
		/// </summary>
		private static Hashtable nameSet;

		static OperatorImpl()
		{
			nameSet = new Hashtable();
			nameSet["divide"]="divide";
			nameSet["multiply"]="multiply";
		}
	
		/// <summary>
		/// Gets and sets the instance Name.
		/// </summary>
		/// <exception cref="XBRLDataException">値が"divide"か"multiply"以外の場合</exception>
		public String Name
		{
			get { return name;}
			// Null is allowed and clears the name. Any other string must match a key exactly, and
			// Hashtable compares strings case-sensitively by default, so "Divide" is rejected.
			set { if (value!=null && !nameSet.ContainsKey(value)) throw new XBRLDataException(4108,new string[] {value},new object[]{this,value});
			      name=value;
			    }
		}
	

		/// <summary>
		/// The operating object (1st)
		/// 
		/// </summary>
		public Unit First { get { return first;} set { first=value;}}
	

		/// <summary>
		/// The operating object (second)
		/// 
		/// </summary>
		public Unit Second { get { return second;} set { second=value;}}
	

		/// <summary>
		/// このインスタンスのタイプです。
		/// XBRLUnitType.UNIT_TYPE_OPERATOR を返します。
		/// 
		/// Returns the type of this instance.
		/// Returns XBRLUnitType.UNIT_TYPE_OPERATOR.
		/// </summary>
		public override XBRLUnitType UnitType { get { return XBRLUnitType.UNIT_TYPE_OPERATOR;} }


		/// <summary>
		/// The operator name.
		/// </summary>
		private String name;
		private Unit first;
		private Unit second;

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public OperatorImpl()
		{
			name=null;
			first=null;
			second=null;
		}
	}
}
