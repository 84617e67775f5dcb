using System;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// origin(): the element the traversal started from; empty when there is none.
	/// </summary>
	internal class FuncOrigin : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_NODE_SET;}
		}

		//Constructors
		//############
		internal FuncOrigin()
		{
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			LocationSet result=new LocationSetImpl();
			if(ec.OriginNode!=null)
				result.addLocation(new XPNodeImpl(ec.OriginNode));
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_LocationSet=result;
			return ec1;
		}
	}
}
