/*
 * Evaluates string-length() by turning the argument into a string through stringArgument and
 * returning that string's length as a number in a new context copied from the given one.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// string-length(string?).
	/// </summary>
	internal class FuncStringLength : ExprFunctionCall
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
		internal FuncStringLength(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=new ExpressionContext(ec);
			// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
			// adds 2.
			ec1.Result_double=stringArgument(arg, ec).Length;
			return ec1;
		}
	}
}
