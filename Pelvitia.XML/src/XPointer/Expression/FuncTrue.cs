/*
 * Returns a new context built from the given one whose boolean result is true; it takes no
 * arguments.
 */
namespace Pelvitia.XML.XPointer.Expression
{
	internal class FuncTrue : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_BOOLEAN;}
		}
		//Constructors
		//############
		internal FuncTrue()
		{
		}

		//Methods
		//#######
		/**
		 * @see Expression#evaluate(ExpressionContext)
		 */
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_bool=true;
			return ec1;
		}
	}
}
