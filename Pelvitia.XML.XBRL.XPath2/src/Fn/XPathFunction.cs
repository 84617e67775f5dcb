/*
 * The base class adds the fn and xs prefix bindings to the caller's namespace map and registers
 * every function under the built-in function namespace URI, with a call spec and an arity range.
 * Each function subclass keeps a static call spec and overrides makeCallExpr, which wraps the
 * compiled argument expressions in a nested expression object. That object's eval runs the
 * arguments against the current item and context. An empty or unusable argument generally yields
 * NullItemIterator.Instance. The three timezone functions share one pattern: a fallback timezone
 * taken from the context, FODT0003 turned into a reported INVALID_TIMEZONE_VALUE, and other data
 * model errors rethrown.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Util;
using Pelvitia.XML.XBRL.Xsc;
using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// おもにFO仕様書で定められたXPath組込み関数の抽象基底クラス。各XPath組込み関数は
	/// 本クラスを基底としたクラスで実装される
	/// </summary>
	abstract class XPathFunction: FunctionBase
	{
		/// <summary>
		/// These two prefixes are bound in amendBinding on top of whatever the caller's map already
		/// holds, so the "xs:" names in the call specs below are read against the XML Schema
		/// namespace.
		/// </summary>
		private const String PREFIX_XPATH_BUILTIN_FUNCTIONS = "fn";
		private const String PREFIX_XSD = "xs";

		/// <summary>
		/// minArity and maxArity give the accepted argument counts, for example 1 and 2 for the
		/// adjust functions, whose second argument may be omitted.
		/// </summary>
		protected internal XPathFunction(String name, ExprNamespacePrefixMap namespacePrefixMap, String[] callSpec, int minArity, int maxArity, SchemaCorpus corpus)
			: base(name, NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI, callSpec, amendBinding( namespacePrefixMap ), minArity, maxArity, corpus)
		{
		}
		
		/// <summary>
		/// Runs inside the base constructor call, so it must be static. Each step keeps the map
		/// that bind returns and passes it to the next call, rather than relying on the original
		/// map being changed.
		/// </summary>
		private static ExprNamespacePrefixMap amendBinding( ExprNamespacePrefixMap namespacePrefixMap )
		{
			ExprNamespacePrefixMap bound = namespacePrefixMap ;
			bound = bound.bind( PREFIX_XPATH_BUILTIN_FUNCTIONS, NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI );
			bound = bound.bind( PREFIX_XSD, "http://www.w3.org/2001/XMLSchema" );
			return bound;
		}
		
		protected static bool isHighSurrogate(char c)
		{
			// The mask keeps the top six bits, and every high surrogate U+D800–U+DBFF shares them:
			// 0xDBFF & 0xFC00 = 0xD800 gives true, while the low surrogate 0xDC00 & 0xFC00 =
			// 0xDC00 gives false.
			return (c & 0xFC00) == 0xD800 ;
		}

	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn::abs(AtomicNumericValue) 実装クラス。</summary>
	class AbsFunction : XPathFunction
	{
		private static String[] m_callSpec = 
		{
			"numeric?"
		};

		internal AbsFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("abs", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			// The argument is wrapped as an item iterator; eval reads only its first item.
			return new AbsFunctionExpr(args[0].makeItemIteratorExpr());
		}
		
		private class AbsFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal AbsFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}
			
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator i = ise.eval(theItem, context);
				Item item = i.next();
				// An empty sequence or a node gives the empty sequence. Any other item is cast to
				// AtomicNumericValue, so a non-numeric atomic value fails that cast.
				if (item != null && !item.IsNode())
				{
					AtomicNumericValue v = (AtomicNumericValue) item;
					return v.abs().toItemIterator();
				}
				else
				{
					return NullItemIterator.Instance;
				}
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn:adjust-dateTime-to-timezone(AtomicDateTimeValue,AtomicDayTimeDurationValue?) 実装クラス。</summary>
	class AdjustDateTimeToTimezoneFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"xs:dateTime?", "xs:dayTimeDuration?"
		};

		internal AdjustDateTimeToTimezoneFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("adjust-dateTime-to-timezone", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// When the second argument is omitted, ise2 is null, and eval then uses the context's
			// fallback timezone.
			return new AdjustDateTimeToTimezoneFunctionExpr(args[0].makeItemIteratorExpr(), args.Length>1? args[1].makeItemIteratorExpr(): null);
		}
		
		private class AdjustDateTimeToTimezoneFunctionExpr : ConvertibleItemIteratorExpr
		{
			private ItemIteratorExpr ise1, ise2;
			
			internal AdjustDateTimeToTimezoneFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i = ise1.eval(item, context);
				AtomicDateTimeValue adt = (AtomicDateTimeValue) i.next();
				if (adt == null)
				{
					return NullItemIterator.Instance;
				}
				
				AtomicDayTimeDurationValue timezone;
				if (ise2 == null)
				{
					// The fallback value is multiplied by 60 * 1000 before valueOf, so 540 becomes
					// 32,400,000.
					timezone = AtomicDayTimeDurationValue.valueOf(context.FallbackTimeZone * 60 * 1000);
				}
				else
				{
					i = ise2.eval(item, context);
					// An empty second argument leaves timezone null, and that null is handed to
					// adjustTimeZone unchanged.
					timezone = (AtomicDayTimeDurationValue) i.next();
				}
				try
				{
					return adt.adjustTimeZone(timezone).toItemIterator();
				}
				catch (XPathDataModelException e)
				{
					// Only FODT0003 is converted: the offending duration from the exception's
					// iterator supplies the message text, and the error is reported through the
					// context instead of being thrown. Any other data model error propagates.
					if (e.QNameValue.Equals(XPathErrors.QNAME_FODT0003))
					{
						AtomicDayTimeDurationValue v = (AtomicDayTimeDurationValue) e.ItemIterator.next();
						XPathFuncException e2 = new XPathFuncException(XPathExprException.INVALID_TIMEZONE_VALUE, new String[]{v.StringValue}, e.ItemIterator, e);
						e2.report(context);
					}
					else
					{
						throw e;
					}
				}
				
				// Reached only if report returns after an FODT0003, and then the call yields the
				// empty sequence.
				return NullItemIterator.Instance;
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn:adjust-date-to-timezone(AtomicDateTimeValue,AtomicDayTimeDurationValue?) 実装クラス。</summary>
	class AdjustDateToTimezoneFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"xs:date?", "xs:dayTimeDuration?"
		};

		internal AdjustDateToTimezoneFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("adjust-date-to-timezone", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new AdjustDateToTimezoneFunctionExpr(args[0].makeItemIteratorExpr(), args.Length>1? args[1].makeItemIteratorExpr(): null);
		}
		
		private class AdjustDateToTimezoneFunctionExpr : ConvertibleItemIteratorExpr
		{
			private ItemIteratorExpr ise1, ise2;
			
			internal AdjustDateToTimezoneFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i = ise1.eval(item, context);
				AtomicDateTimeValue vsd = (AtomicDateTimeValue) i.next();
				if (vsd == null)
				{
					return NullItemIterator.Instance;
				}
				
				AtomicDayTimeDurationValue timezone;
				if (ise2 == null)
				{
					timezone = AtomicDayTimeDurationValue.valueOf(context.FallbackTimeZone * 60 * 1000);
				}
				else
				{
					i = ise2.eval(item, context);
					timezone = (AtomicDayTimeDurationValue) i.next();
				}
				
				SchemaCorpus corpus = VanillaSchema.SchemaCorpus;
				// The date is widened to xs:dateTime so the adjustment works on a full timestamp.
				// It is narrowed back to xs:date at the end, which drops the shifted time part.
				AtomicDateTimeValue adt = (AtomicDateTimeValue) vsd.cast( VanillaSchema.DATETIME_TYPE, corpus );
				// Set FODT0003 exception, when the value of $timezone is not multipile of 30 minutes.
				try
				{
					adt = adt.adjustTimeZone(timezone);
				}
				catch (XPathDataModelException e)
				{
					if (e.QNameValue.Equals(XPathErrors.QNAME_FODT0003))
					{
						AtomicDayTimeDurationValue v = (AtomicDayTimeDurationValue) e.ItemIterator.next();
						XPathFuncException e2 = new XPathFuncException(XPathExprException.INVALID_TIMEZONE_VALUE, new String[]{v.StringValue}, e.ItemIterator, e);
						e2.report(context);
					}
					else
					{
						throw e;
					}
				}
				
				// After a reported FODT0003, adt is still the unadjusted value, so the original
				// date comes back here rather than an empty sequence.
				vsd = (AtomicDateTimeValue)adt.cast( VanillaSchema.DATE_TYPE, corpus );
				return vsd.toItemIterator();
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn:adjust-time-to-timezone(AtomicDateTimeValue,AtomicDayTimeDurationValue?) 実装クラス。</summary>
	class AdjustTimeToTimezoneFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"xs:time?", "xs:dayTimeDuration?"
		};

		internal AdjustTimeToTimezoneFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("adjust-time-to-timezone", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new AdjustTimeToTimezoneFunctionExpr(args[0].makeItemIteratorExpr(), args.Length>1? args[1].makeItemIteratorExpr(): null);
		}
		
		private class AdjustTimeToTimezoneFunctionExpr : ConvertibleItemIteratorExpr
		{
			private ItemIteratorExpr ise1, ise2;
			
			internal AdjustTimeToTimezoneFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i = ise1.eval(item, context);
				AtomicDateTimeValue vst = (AtomicDateTimeValue) i.next();
				if (vst == null)
				{
					return NullItemIterator.Instance;
				}
				
				AtomicDayTimeDurationValue timezone;
				if (ise2 == null)
				{
					timezone = AtomicDayTimeDurationValue.valueOf(context.FallbackTimeZone * 60 * 1000);
				}
				else
				{
					i = ise2.eval(item, context);
					timezone = (AtomicDayTimeDurationValue) i.next();
				}
				
				// Make xs:DateTime value with xs:time;
				AtomicDateTimeValue av = new AtomicDateTimeValue(1, "1969-09-16T"+vst.StringValue);
				// Set FODT0003 exception, when the value of $timezone is not multipile of 30 minutes.
				try
				{
					av = av.adjustTimeZone(timezone);
				}
				catch (XPathDataModelException e)
				{
					if (e.QNameValue.Equals(XPathErrors.QNAME_FODT0003))
					{
						AtomicDayTimeDurationValue v = (AtomicDayTimeDurationValue) e.ItemIterator.next();
						XPathFuncException e2 = new XPathFuncException(XPathExprException.INVALID_TIMEZONE_VALUE, new String[]{v.StringValue}, e.ItemIterator, e);
						e2.report(context);
					}
					else
					{
						throw e;
					}
				}
				
				SchemaCorpus corpus = VanillaSchema.SchemaCorpus;
				vst = (AtomicDateTimeValue) av.cast( VanillaSchema.TIME_TYPE, corpus );
				return vst.toItemIterator();
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>XPath2ソートのノードソートエレメント比較クラス。attribute order by name(実装依存)</summary>
	class AttributeComparator : Comparator
	{
		/// <summary>
		/// A single instance is created by the static constructor and passed to MergeSort by
		/// sortAttributes.
		/// </summary>
		private static AttributeComparator m_theInstance;

		/// <summary>候補アイテムのソートしたイテレータを返す</summary>
		public static SafeItemIterator sortAttributes(SafeItemIterator iter)
		{
			ArrayList l = new ArrayList();
			// The iterator is drained fully first, because the sort needs the whole set of items
			// in an array.
			for (Item item = iter.next(); item != null; item = iter.next())
			{
				l.Add(item);
			}

			Item[] a = new Item[l.Count];
			for (int i = 0; i < a.Length; i++)
			{
				// Each item is cast to Node, so a non-node item in the input fails here.
				Node node = (Node) l[i];
				a[i] = node;
			}
			MergeSort.sort(m_theInstance, a);
			return new ArrayItemIterator(a);
		}

		// implements Comparator
		public virtual int compare(Object obj1, Object obj2)
		{
			Node a = (Node) obj1;
			Node b = (Node) obj2;

			// Nodes are ordered by their names through AtomicQNameValue.compareTo, not by document
			// order.
			AtomicQNameValue r = new AtomicQNameValue(a.Name);
			AtomicQNameValue t = new AtomicQNameValue(b.Name);
			return r.compareTo(t);
		}

		private AttributeComparator()
		{
		}
		
		static AttributeComparator()
		{
			m_theInstance = new AttributeComparator();
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn::avg((AtomicQuantity)*)=>AtomicQuantity 実装クラス。</summary>
	class AvgFunction : XPathFunction
	{
		private static String[] m_callSpec = 
		{
			"quantity*"
		};

		internal AvgFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("avg", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new AvgFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class AvgFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal AvgFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i = ise.eval(item, context);
				AtomicQuantity sum = null, av;
				int count = 0;
				// The first value seeds sum without an add, and every value, the first included,
				// raises count. For 2, 4 and 9, sum is 15 and count is 3, so the result is 15
				// divided by 3, which is 5.
				while ((av = (AtomicQuantity) i.next()) != null)
				{
					count++;
					if (sum == null)
					{
						sum = av;
						continue;
					}
					
					try
					{
						sum = (AtomicQuantity) sum.add(av);
					}
					catch (XPathException)
					{
						// A failed add, as with values whose types cannot be added, is reported
						// with these message arguments. Clearing sum then makes the call return
						// the empty sequence.
						XPathFuncException e = new XPathFuncException(XPathExprException.INVALID_ARGUMENT_TYPE, new String[]{"sum", NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI}, av.toItemIterator(), null);
						e.report(context);
						sum = null;
						break;
					}
				}
				
				// An empty input leaves sum null, so the result is the empty sequence and the
				// division by a count of zero is never reached.
				if (sum == null)
				{
					return NullItemIterator.Instance;
				}
				
				// The count is wrapped as an integer value so that divide works in the quantity's
				// own arithmetic.
				return sum.divide(AtomicIntegerValue.valueOf(count)).toItemIterator();
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn::base-uri((Node?)=> AtomicURIValue 実装クラス。</summary>
	class BaseUriFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"node()?"
		};

		internal BaseUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("base-uri", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// With no argument, ise is null and eval falls back to the context item.
			return new BaseUriFunctionExpr(args.Length==0? null : (ItemIteratorExpr)args[0].makeItemIteratorExpr());
		}
		
		private class BaseUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal BaseUriFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i;
				if (ise != null)
				{
					i = ise.eval(item, context);
				}
				else if (item == null)
				{
					// Called with no argument and no context item: the error is reported, and if
					// reporting returns, the empty iterator makes the call yield the empty
					// sequence.
					XPathFuncException e = new XPathFuncException(XPathExprException.CONTEXT_ITEM_UNDEFINED, null, null, null);
					e.report(context);
					i = NullItemIterator.Instance;
				}
				else
				{
					i = item.toItemIterator();
				}

				
				// Walks from the node up through its ancestors and returns the first non-null URI
				// found. A node chain with no URI gives the empty sequence, and an atomic first
				// item fails the cast to Node.
				for (Node node = (Node) i.next(); node != null; node = node.Parent)
				{
					Uri uri = node.URI;
					if (uri != null)
					{
						return new AtomicAnyURIValue(uri.ToString()).toItemIterator();
					}
				}
				
				return NullItemIterator.Instance;
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn:boolean(AtomicBooleanValue)=>AtomicBooleanValue 実装クラス。</summary>
	sealed class BooleanFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"item()*"
		};

		internal BooleanFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("boolean", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}
		
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new BooleanFunctionExpr(args[0].makeItemIteratorExpr());
		}
		
		private class BooleanFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr m_itemSequenceExpr;
			
			internal BooleanFunctionExpr(ItemIteratorExpr ise)
			{
				m_itemSequenceExpr = ise;
			}
			
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator i = m_itemSequenceExpr.eval(item, context);
				// The whole sequence is passed on, so the helper sees every item when it decides
				// the effective boolean value.
				return XPathDataModelHelper.effectiveBooleanValueOf(i, context);

			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>fn:ceiling(xs:NumericValue)=>xs:NumericValue 実装クラス。</summary>
	class CeilingFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"numeric?"
		};

		internal CeilingFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("ceiling", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
				return new CeilingFunctionExpr(args[0].makeItemIteratorExpr());
		}
		
		private class CeilingFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal CeilingFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}
			
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator i = ise.eval(theItem, context);
				Item item = i.next();
				if (item != null && !item.IsNode())
				{
					AtomicNumericValue numValue = (AtomicNumericValue) item;
					SchemaCorpus corpus = numValue.SchemaCorpus;
					// Result types are looked up in the corpus's first schema, so the value is
					// rebuilt with the primitive type from the XPathPrimitiveType constant used in
					// each case.
					int schema = corpus.getSchema(0);
					// The ceiling is computed in double for float and double, and in decimal for a
					// decimal, so it keeps its digits.
					double result = System.Math.Ceiling( numValue.toDouble() );
					// Case 1 returns the value unchanged. Case 2 uses decimal.Ceiling, so 2.1
					// gives 3 and -2.5 gives -2. Cases 4 and 3 use the double result, narrowed to
					// float for 3. Any other code falls through to the empty sequence.
					switch (numValue.NumericType)
					{
						case 1:
							return numValue.toItemIterator();
						case 2:
							return new AtomicDecimalValue( corpus, corpus.getTypeOfSchema(schema,XPathPrimitiveType.DECIMAL), decimal.Ceiling(numValue.toDecimal()) ).toItemIterator();
						case 4:
							return new AtomicDoubleValue( corpus, corpus.getTypeOfSchema(schema,XPathPrimitiveType.DOUBLE), result ).toItemIterator();
						case 3:
							return new AtomicFloatValue( corpus, corpus.getTypeOfSchema(schema,XPathPrimitiveType.FLOAT), (float)result ).toItemIterator();
					}
				}
				
				return NullItemIterator.Instance;
			}
		}
	}


	//++++++++++++++++++++++++++++++++++++++++++++++++++
	//code-point-equal (xs:string?, xs:string?) as xs:boolean?
	class CodepointEqualFunction : XPathFunction
	{
		private static String[] m_callSpec =
		{
			"xs:string?", "xs:string?"
		};

		internal CodepointEqualFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("codepoint-equal", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// Both arguments are compiled as string expressions; eval evaluates the second one
			// only when the first is not empty.
			return new CodepointEqualFunctionExpr(args[0].makeStringExpr(), args[1].makeStringExpr());
		}

		private class CodepointEqualFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr se1;
			private readonly StringExpr se2;

			internal CodepointEqualFunctionExpr(StringExpr se1, StringExpr se2)
			{
				this.se1 = se1;
				this.se2 = se2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue v1 = se1.eval(item, context);
				if(v1 == null){
					return NullItemIterator.Instance;
				}
				AtomicStringValue v2 = se2.eval(item, context);
				if(v2 == null){
					return NullItemIterator.Instance;
				}
				// String.Equals(string) compares UTF-16 code units ordinally with no collation, so
				// a precomposed "é" and an "e" followed by a combining accent are unequal.
				if (v1.StringValue.Equals(v2.StringValue))
				{
					return AtomicBooleanValue.TRUE.toItemIterator();
				}
				else
				{
					return AtomicBooleanValue.FALSE.toItemIterator();
				}
			}
		}
	}
}
