/*
 * Base for expressions whose result is a boolean, so they can be used wherever a string, number,
 * variant or item sequence is wanted. Each make* method returns a private adapter that holds the
 * original expression, evaluates it on every call and converts the boolean it gets back. No result
 * is cached, so each adapter call runs the boolean expression again. makeBooleanExpr needs no
 * adapter and returns the expression itself.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public abstract class ConvertibleBooleanExpr:ConvertibleExpr, BooleanExpr
	{
		public abstract AtomicBooleanValue eval(Item item, ExprContext context);
		
		public override ConvertibleStringExpr makeStringExpr()
		{
			return new StringExprImpl(this);
		}
		
		/// <summary>
		/// Adapter whose result is the string form of the boolean, built by
		/// AtomicStringValue.valueOf.
		/// </summary>
		private class StringExprImpl:ConvertibleStringExpr
		{
			public override AtomicStringValue eval(Item node, ExprContext context)
			{
				return AtomicStringValue.valueOf(Enclosing_Instance.eval(node, context));
			}
			/// <summary>
			/// Called only from the constructor, so the wrapped expression is fixed for the
			/// adapter's lifetime.
			/// </summary>
			private void  InitBlock(ConvertibleBooleanExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleBooleanExpr enclosingInstance;
			public ConvertibleBooleanExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public StringExprImpl(ConvertibleBooleanExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override NumberExpr makeNumberExpr()
		{
			return new NumberExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that turns the boolean into an integer value through AtomicIntegerValue.valueOf.
		/// </summary>
		private class NumberExprImpl:NumberExpr
		{
			public virtual AtomicNumericValue eval(Item node, ExprContext context)
			{
				return AtomicIntegerValue.valueOf(Enclosing_Instance.eval(node, context).booleanValue());
			}
			private void  InitBlock(ConvertibleBooleanExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleBooleanExpr enclosingInstance;
			public ConvertibleBooleanExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public NumberExprImpl(ConvertibleBooleanExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleBooleanExpr makeBooleanExpr()
		{
			// The expression is already boolean, so no conversion layer is added.
			return this;
		}
		
		public override ConvertibleVariantExpr makeVariantExpr()
		{
			return new VariantExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that wraps the boolean as an atomic value in an AtomicValueVariant.
		/// </summary>
		private class VariantExprImpl:ConvertibleVariantExpr
		{
			public override Variant eval(Item node, ExprContext context)
			{
				return new AtomicValueVariant(Enclosing_Instance.eval(node, context));
			}
			private void  InitBlock(ConvertibleBooleanExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleBooleanExpr enclosingInstance;
			public ConvertibleBooleanExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public VariantExprImpl(ConvertibleBooleanExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleItemIteratorExpr makeItemIteratorExpr()
		{
			// item-sequence:boolean-to-item-sequence
			return new ItemSequenceExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that returns the boolean as an item sequence through toItemIterator.
		/// </summary>
		private class ItemSequenceExprImpl:ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item node, ExprContext context)
			{
				return Enclosing_Instance.eval(node, context).toItemIterator();
			}
			private void  InitBlock(ConvertibleBooleanExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleBooleanExpr enclosingInstance;
			public ConvertibleBooleanExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ItemSequenceExprImpl(ConvertibleBooleanExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
	}
}
