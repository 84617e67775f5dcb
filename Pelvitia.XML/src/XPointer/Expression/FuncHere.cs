using System;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// here(): the element holding the pointer; empty when there is none.
	/// </summary>
	internal class FuncHere : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_NODE_SET;}
		}

		//Constructors
		//############
		internal FuncHere()
		{
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			LocationSet result=new LocationSetImpl();
			if(ec.HereNode!=null)
				result.addLocation(new XPNodeImpl(ec.HereNode));
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_LocationSet=result;
			return ec1;
		}
	}
}
