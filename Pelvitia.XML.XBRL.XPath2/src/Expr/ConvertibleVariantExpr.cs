/*
 * Base for expressions whose result is a Variant. Every make* method except makeVariantExpr wraps
 * the expression in a private adapter. The adapter evaluates the expression on every call and
 * leaves the conversion to the Variant itself, through convertToBoolean, convertToNumber,
 * convertToString or convertToItemIterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public abstract class ConvertibleVariantExpr:ConvertibleExpr, VariantExpr
	{
		
		public abstract Variant eval(Item item, ExprContext context);
		
		/// <summary>
		/// The expression is already a variant expression, so it is returned as is.
		/// </summary>
		public override ConvertibleVariantExpr makeVariantExpr()
		{
			return this;
		}
		
		public override ConvertibleBooleanExpr makeBooleanExpr()
		{
			return new BooleanExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that converts the variant's value to a boolean.
		/// </summary>
		private class BooleanExprImpl:ConvertibleBooleanExpr
		{
			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				// Only the boolean conversion receives the context; the other three adapters call
				// their conversions without it.
				return Enclosing_Instance.eval(item, context).convertToBoolean(context);
			}
			/// <summary>
			/// Called only from the constructor, so the wrapped variant expression cannot change
			/// afterwards.
			/// </summary>
			private void  InitBlock(ConvertibleVariantExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleVariantExpr enclosingInstance;
			public ConvertibleVariantExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public BooleanExprImpl(ConvertibleVariantExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override NumberExpr makeNumberExpr()
		{
			return new NumberExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that converts the variant's value to a number.
		/// </summary>
		private class NumberExprImpl:NumberExpr
		{
			public virtual AtomicNumericValue eval(Item item, ExprContext context)
			{
				return Enclosing_Instance.eval(item, context).convertToNumber();
			}
			private void  InitBlock(ConvertibleVariantExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleVariantExpr enclosingInstance;
			public ConvertibleVariantExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public NumberExprImpl(ConvertibleVariantExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleStringExpr makeStringExpr()
		{
			return new StringExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that converts the variant's value to a string.
		/// </summary>
		private class StringExprImpl:ConvertibleStringExpr
		{
			public override AtomicStringValue eval(Item item, ExprContext context)
			{
				return Enclosing_Instance.eval(item, context).convertToString();
			}
			private void  InitBlock(ConvertibleVariantExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleVariantExpr enclosingInstance;
			public ConvertibleVariantExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public StringExprImpl(ConvertibleVariantExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleItemIteratorExpr makeItemIteratorExpr()
		{
			// item-sequence:variant-to-item-sequence
			return new ItemSequenceExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that exposes the variant's value as an item sequence.
		/// </summary>
		private class ItemSequenceExprImpl:ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item item, ExprContext context)
			{
				return Enclosing_Instance.eval(item, context).convertToItemIterator();
			}
			private void  InitBlock(ConvertibleVariantExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleVariantExpr enclosingInstance;
			public ConvertibleVariantExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ItemSequenceExprImpl(ConvertibleVariantExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
	}
}
