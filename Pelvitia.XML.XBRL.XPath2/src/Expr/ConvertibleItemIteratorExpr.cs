/*
 * Base for expressions that produce item sequences. It adapts them to number, string, boolean and
 * variant uses by wrapping the sequence-producing expression and converting its result on each
 * evaluation. It also carries optimisation hints: subclasses report bit flags through
 * OptimizeFlags, and compose uses those flags to choose how this expression is chained with the
 * next step.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public abstract class ConvertibleItemIteratorExpr:ConvertibleExpr, ItemIteratorExpr
	{
		
		public abstract ItemIterator eval(Item item, ExprContext context);
		/// <summary>
		/// These are bit flags combined in OptimizeFlags and tested with a bitwise and, so one
		/// expression may carry both.
		/// </summary>
		internal const int STAYS_IN_SUBTREE = 1;
		internal const int SINGLE_LEVEL = 2;
		
		public override NumberExpr makeNumberExpr()
		{
			return new ConvertibleNumberExprImpl(this);
		}
		
		private class ConvertibleNumberExprImpl:NumberExpr
		{
			public virtual AtomicNumericValue eval(Item theItem, ExprContext context)
			{
				ItemIterator iter = Enclosing_Instance.eval(theItem, context);
				// Reducing the whole sequence to one number is left to
				// XPathDataModelHelper.numericValueOf.
				return XPathDataModelHelper.numericValueOf(iter, context);
			}
			private void  InitBlock(ConvertibleItemIteratorExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleItemIteratorExpr enclosingInstance;
			public ConvertibleItemIteratorExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ConvertibleNumberExprImpl(ConvertibleItemIteratorExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleStringExpr makeStringExpr()
		{
			return new ConvertibleStringExprImpl(this);
		}
		
		private class ConvertibleStringExprImpl:ConvertibleStringExpr
		{
			public override AtomicStringValue eval(Item theItem, ExprContext context)
			{
				ItemIterator iter = Enclosing_Instance.eval(theItem, context);
				return XPathDataModelHelper.stringValueOf(iter, context);
			}
			private void  InitBlock(ConvertibleItemIteratorExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleItemIteratorExpr enclosingInstance;
			public ConvertibleItemIteratorExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ConvertibleStringExprImpl(ConvertibleItemIteratorExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleBooleanExpr makeBooleanExpr()
		{
			return new ConvertibleBooleanExprImpl(this);
		}
		
		private class ConvertibleBooleanExprImpl:ConvertibleBooleanExpr
		{
			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				// Only the first item of the effective-boolean-value sequence is read, and it is
				// cast to AtomicBooleanValue; an empty sequence and a false value both give FALSE.
				ItemIterator iter = XPathDataModelHelper.effectiveBooleanValueOf(Enclosing_Instance.eval(item, context), context);
				AtomicBooleanValue result;
				if ((result = (AtomicBooleanValue) iter.next()) != null && result.booleanValue())
					return result;
				else
					return AtomicBooleanValue.FALSE;
			}
			private void  InitBlock(ConvertibleItemIteratorExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleItemIteratorExpr enclosingInstance;
			public ConvertibleItemIteratorExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ConvertibleBooleanExprImpl(ConvertibleItemIteratorExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		public override ConvertibleItemIteratorExpr makeItemIteratorExpr()
		{
			return this;
		}
		
		public override ConvertibleVariantExpr makeVariantExpr()
		{
			return new ConvertibleVariantExprImpl(this);
		}
		
		private class ConvertibleVariantExprImpl:ConvertibleVariantExpr
		{
			public override Variant eval(Item item, ExprContext context)
			{
				// The sequence is wrapped in an ItemIteratorVariant without being read here.
				return new ItemIteratorVariant(Enclosing_Instance.eval(item, context));
			}
			private void  InitBlock(ConvertibleItemIteratorExpr enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private ConvertibleItemIteratorExpr enclosingInstance;
			public ConvertibleItemIteratorExpr Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public ConvertibleVariantExprImpl(ConvertibleItemIteratorExpr enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
		}
		
		/// <summary>
		/// The base value is 0, which sets no flag, so compose picks ComposeExpr unless a subclass
		/// reports flags.
		/// </summary>
		internal virtual int OptimizeFlags
		{
			get
			{
				return 0;
			}
			
		}
		
		/// <summary>
		/// The argument is first viewed as an item-sequence expression. For example, if this
		/// reports 2 (SINGLE_LEVEL) or 3, and e reports 1 (STAYS_IN_SUBTREE) or 3, then
		/// SequenceComposeExpr is chosen. If either bit is missing, as with the default 0,
		/// ComposeExpr is used.
		/// </summary>
		internal virtual ConvertibleItemIteratorExpr compose(ConvertibleExpr expr)
		{
			ConvertibleItemIteratorExpr e = expr.makeItemIteratorExpr();
			int uf1 = this.OptimizeFlags;
			int uf2 = e.OptimizeFlags;
			if ((uf1 & SINGLE_LEVEL) != 0 && (uf2 & STAYS_IN_SUBTREE) != 0)
				return new SequenceComposeExpr(this, e);
			else
				return new ComposeExpr(this, e);
		}
		
		/// <summary>
		/// The base returns null, so a caller gets a pattern only from a subclass that overrides
		/// this.
		/// </summary>
		internal virtual Pattern getChildrenNodePattern()
		{
			return null;
		}
	}
}
