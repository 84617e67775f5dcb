/*
 * Base for expressions that produce a string, adapting them to boolean, variant, number and
 * item-sequence uses. Each adapter is private, evaluates the string expression again on every call
 * and converts the result. makeStringExpr returns the expression itself.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public abstract class ConvertibleStringExpr:ConvertibleExpr, StringExpr
	{
		public abstract AtomicStringValue eval(Item theItem, ExprContext context);
		/// <summary>
		/// A string expression is returned unchanged, with no adapter layer.
		/// </summary>
		public override ConvertibleStringExpr makeStringExpr()
		{
			return this;
		}
		
		public override ConvertibleBooleanExpr makeBooleanExpr()
		{
			return new BooleanExprImpl(this);
		}
		
		private class BooleanExprImpl:ConvertibleBooleanExpr
		{
			public override AtomicBooleanValue eval(Item node, ExprContext context)
			{
				AtomicStringValue s = Enclosing_Instance.eval(node, context);
				// A string is true only when it is non-empty: "" gives false, while "0" or "false"
				// give true, since only Length is checked.
				return AtomicBooleanValue.valueOf(s.StringValue.Length > 0);
			}
			/// <summary>
			/// Called only from the constructor, so each adapter stays bound to the string
			/// expression that created it.
			/// </summary>
			private void  InitBlock(ConvertibleStringExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleStringExpr enclosingInstance;
			public ConvertibleStringExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public BooleanExprImpl(ConvertibleStringExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleVariantExpr makeVariantExpr()
		{
			return new VariantExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that wraps the string as an atomic value in an AtomicValueVariant.
		/// </summary>
		private class VariantExprImpl:ConvertibleVariantExpr
		{
			public override Variant eval(Item node, ExprContext context)
			{
				return new AtomicValueVariant(Enclosing_Instance.eval(node, context));
			}
			private void  InitBlock(ConvertibleStringExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleStringExpr enclosingInstance;
			public ConvertibleStringExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public VariantExprImpl(ConvertibleStringExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override NumberExpr makeNumberExpr()
		{
			return new NumberExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that converts the string to a numeric value through toNumeric.
		/// </summary>
		private class NumberExprImpl:NumberExpr
		{
			public virtual AtomicNumericValue eval(Item node, ExprContext context)
			{
				return Enclosing_Instance.eval(node, context).toNumeric();
			}
			private void  InitBlock(ConvertibleStringExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleStringExpr enclosingInstance;
			public ConvertibleStringExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public NumberExprImpl(ConvertibleStringExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleItemIteratorExpr makeItemIteratorExpr()
		{
			// item-sequence:string-to-item-sequence
			return new ItemSequenceExprImpl(this);
		}
		
		/// <summary>
		/// Adapter that exposes the string value as an item sequence through toItemIterator.
		/// </summary>
		private class ItemSequenceExprImpl:ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item node, ExprContext context)
			{
				return Enclosing_Instance.eval(node, context).toItemIterator();
			}
			private void  InitBlock(ConvertibleStringExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleStringExpr enclosingInstance;
			public ConvertibleStringExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ItemSequenceExprImpl(ConvertibleStringExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		/// <summary>
		/// Returns null in this base class; only a subclass that overrides it reports a constant
		/// value.
		/// </summary>
		public virtual AtomicStringValue constantValue()
		{
			return null;
		}
	}
}
