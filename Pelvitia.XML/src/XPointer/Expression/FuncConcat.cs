/*
 * Gives concat() by evaluating each argument against the same context and joining their string
 * values in order.
 */
using System;
using System.Collections;
using System.Text;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// concat(string, string, string*).
	/// </summary>
	internal class FuncConcat : ExprFunctionCall
	{
		//Attributes
		//##########
		private ArrayList args;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		internal FuncConcat(ArrayList args)
		{
			this.args=args;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			StringBuilder buf=new StringBuilder();
			// Each argument sees ec itself, not the previous argument's result; a location-set
			// adds only its first location's string-value.
			for(int i=0;i<args.Count;i++)
				buf.Append(((Expression)args[i]).evaluate(ec).ResultAsString);
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_String=buf.ToString();
			return ec1;
		}
	}
}
