using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// normalize-space(string?): leading and trailing white space removed, inner runs made one space.
	/// </summary>
	internal class FuncNormalizeSpace : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		internal FuncNormalizeSpace(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			string[] words=stringArgument(arg, ec).Split(new char[]{' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_String=String.Join(" ", words);
			return ec1;
		}
	}
}
