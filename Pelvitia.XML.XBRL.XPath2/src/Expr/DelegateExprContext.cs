namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This is an expression context delegate that delegates all method
	/// implementations to the original expression context. This class is
	/// intended to be extended by subclasses that only override a couple of
	/// methods.
	/// 
	/// </summary>
	/// <seealso cref="AbstractExprContext">
	/// </seealso>
	/// <seealso cref="MediumExprContext">
	/// </seealso>
	internal class DelegateExprContext : AbstractExprContext
	{
		/// <summary> Gets a reference to the enclosing expression context.</summary>
		protected internal ExprContext origContext;

		/// <summary> Returns the position.</summary>
		public override int Position
		{
			get
			{
				return origContext.Position;
			}
			
		}

		/// <summary> Returns the last position.</summary>
		public override int LastPosition
		{
			get
			{
				return origContext.LastPosition;
			}
			
		}

		/// <summary> Returns the current date-time.</summary>
		public override AtomicDateTimeValue CurrentDateTime
		{
			get
			{
				return origContext.CurrentDateTime;
			}
			
		}

		/// <summary>Gets the fallback time zone. </summary>
		public override int FallbackTimeZone
		{
			get
			{
				return origContext.FallbackTimeZone;
			}
			
		}

		/// <summary> Returns an error handler.</summary>
		public override ExprErrorHandler ErrorHandler
		{
			get
			{
				return origContext.ErrorHandler;
			}
			
		}

		/// <summary> Returns the trace sink utility.</summary>
		public override TraceSink TraceSink
		{
			get
			{
				return origContext.TraceSink;
			}
			
		}

		/// <summary> Returns the URI.</summary>
		public override System.Uri URI
		{
			get
			{
				return origContext.URI;
			}
			
		}

		/// <summary>Returns the node resolver. </summary>
		public override NodeResolver NodeResolver
		{
			get
			{
				return origContext.NodeResolver;
			}
			
		}

		/// <param name="context">the expression context
		/// </param>
		/// <summary> Creates a new delegate expression context.</summary>
		internal DelegateExprContext(ExprContext context)
		{
			// The context is kept as given. Because each read goes through it, later changes to
			// the wrapped context are visible through this delegate.
			this.origContext = context;
		}

		public override Variant getVariableValue(Name name, Item item)
		{
			return origContext.getVariableValue(name, item);
		}

		/// <summary> Returns the extension function implementation whose namespace is <c>namespace</c>.</summary>
		public override ExtensionContext getExtensionContext(string namespace_Renamed)
		{
			return origContext.getExtensionContext(namespace_Renamed);
		}
	}
}
