/*
 * Adds up the numeric value of each location in arg's result, as given by
 * FuncNumber.parseLocationToNumber, and stores the total on that result context; an empty set
 * gives 0.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class FuncSum:ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_NUMBER;}
		}

		//Constructors
		//############
		public FuncSum()
		{
			arg=null;
		}
		internal FuncSum(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			double d=0.0;
			for(int i=0, j=ec1.ContextSize;i<j;i++)
			{
				Location.Location l=ec1.getResultLocation(i);
				d+=FuncNumber.parseLocationToNumber(l);
			}
			ec1.Result_double=d;
			return ec1;
		}
	}
}
