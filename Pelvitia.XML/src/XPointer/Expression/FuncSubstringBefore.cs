/*
 * Returns the part of arg1's string before the first occurrence of arg2's string, or an empty
 * string when it is absent. An empty search string is found at index 0, so the result is empty.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class FuncSubstringBefore : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg1;
		private Expression arg2;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}
		//Constructors
		//############
		public FuncSubstringBefore()
		{
			arg1=null;
			arg2=null;
		}
		internal FuncSubstringBefore(Expression arg1, Expression arg2)
		{
			this.arg1=arg1;
			this.arg2=arg2;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg1.evaluate(ec);
			string str=ec1.ResultAsString;
			ec1=arg2.evaluate(ec);
			string before=ec1.ResultAsString;
			int index=str.IndexOf(before);
			string result= (-1==index)? "": str.Substring(0, index);
			ec1.Result_String=result;
			return ec1;
		}
	}
}
