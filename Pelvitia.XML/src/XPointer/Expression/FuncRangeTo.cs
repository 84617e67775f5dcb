using System;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// range-to(location-set): the range from the start point of the context location to the end point of each location the argument gives from it.
	/// </summary>
	internal class FuncRangeTo : LocationStep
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
		internal FuncRangeTo(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			LocationSet result=new LocationSetImpl();
			if(ec.ContextSize>0)
			{
				Point start=ec.ContextLocation.StartingPoint;
				ExpressionContext ec1=arg.evaluate(ec);
				for(int j=0, m=ec1.ContextSize;j<m;j++)
					result.addLocation(new RangeImpl(start, ec1.getResultLocation(j).EndingPoint));
			}
			ExpressionContext ec2=new ExpressionContext(ec);
			ec2.Result_LocationSet=result;
			return applyPredicates(ec2);
		}
	}
}
