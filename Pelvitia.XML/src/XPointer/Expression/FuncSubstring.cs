/*
 * Returns the part of arg1's string that starts at the rounded position arg2 and has rounded
 * length arg3, counting from 1. NaN values, a start of positive infinity or a length of negative
 * infinity give an empty string. A missing length runs to the end; e.g. "12345" with start 2 and
 * length 3 gives "234".
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class FuncSubstring : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg1n;
		private Expression arg2n;
		private Expression arg3n;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		public FuncSubstring()
		{
			arg1n=null;
			arg2n=null;
			arg3n=null;
		}
		internal FuncSubstring(Expression arg1n, Expression arg2n, Expression arg3n)
		{
			this.arg1n=arg1n;
			this.arg2n=arg2n;
			this.arg3n=arg3n;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg1n.evaluate(ec);
			string str=ec1.ResultAsString;
			int length=str.Length;
			// An empty source returns at once, without evaluating the other arguments.
			if(0==length)
			{
				ec1.Result_String="";
				return ec1;
			}
			ec1=arg2n.evaluate(ec);
			double d1=ec1.ResultAsNumber;
			if(Double.IsNaN(d1))
			{
				ec1.Result_String="";
				return ec1;
			}
			if(Double.PositiveInfinity==d1)
			{
				ec1.Result_String="";
				return ec1;
			}
			// Negative infinity is left unrounded so that d below can become NaN.
			if(Double.NegativeInfinity!=d1)
				d1=FuncRound.round(d1);
			double d2=(arg3n==null)? Double.PositiveInfinity: arg3n.evaluate(ec).ResultAsNumber;
			if(Double.IsNaN(d2))
			{
				ec1.Result_String="";
				return ec1;
			}
			if(Double.NegativeInfinity==d2)
			{
				ec1.Result_String="";
				return ec1;
			}
			if(Double.PositiveInfinity!=d2)
				d2=FuncRound.round(d2);
			// Starts before 1 are clamped to the first character.
			int i1=(d1<1.0)? 1: (int)d1;
			// d is the last 1-based position kept; a start of negative infinity and a length of
			// positive infinity give NaN, j stays 0 and the result is empty.
			double d=d1+d2-1.0;
			int j=0;
			if(!Double.IsNaN(d))
				j=(d<1.0)? 1: (d>=length)? length: (int)d;

			str=(j<i1)? "": str.Substring(i1-1, j-(i1-1));
			ec1.Result_String=str;
			return ec1;
		}
	}
}
