using System;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// number(object?): the argument, or the context location, as a number.
	/// </summary>
	internal class FuncNumber : ExprFunctionCall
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
		internal FuncNumber(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1;
			if(arg==null)
			{
				ec1=new ExpressionContext(ec);
				ec1.Result_double=ExpressionResult.stringToNumber(stringArgument(null, ec));
				return ec1;
			}
			ec1=arg.evaluate(ec);
			ec1.Result_double=ec1.ResultAsNumber;
			return ec1;
		}

		/// <summary>
		/// The string-value of the location as a number; NaN when it is not one.
		/// </summary>
		internal static double parseLocationToNumber(Location l)
		{
			return ExpressionResult.stringToNumber(l.StringValue);
		}
	}
}
