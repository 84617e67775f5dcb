/*
 * Gives range(): each location of the argument's set is replaced, in order, by the range that
 * covers it, on the context the argument returned.
 */
using System;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// range(location-set): the covering range of each location.
	/// </summary>
	internal class FuncRange : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_NODE_SET;}
		}

		//Constructors
		//############
		internal FuncRange(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			LocationSet result=new LocationSetImpl();
			for(int i=0, n=ec1.ContextSize;i<n;i++)
				result.addLocation(ec1.getResultLocation(i).CoverRange);
			// Result_LocationSet copies the new set and resets the position to 1.
			ec1.Result_LocationSet=result;
			return ec1;
		}
	}
}
