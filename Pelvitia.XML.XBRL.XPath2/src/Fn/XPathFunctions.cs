/*
 * Builds the table of built-in XPath functions and defines several of them. The XPathFunctions
 * constructor creates one object per function and adds each through addFunction, following the
 * section order of the specification. Every object gets the same empty expression prefix map and
 * the schema corpus passed in. Each function class hands its name and a signature array to the
 * XPathFunction base. When a call is compiled, makeCallExpr turns the first argument into an
 * item-iterator expression and wraps it in a nested expression class, whose eval runs that
 * argument for the current item and context and returns either a one-item result or an empty
 * iterator.
 */
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.DM;
using Name = Pelvitia.XML.XBRL.XPath2.DM.Name;
using QNameValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Holds only the function objects that its constructor registers and declares no fields of its
	/// own.
	/// </summary>
	public class XPathFunctions : ExtensionContextBase
	{
		/// <summary>
		/// The caller's corpus is handed to every function object, so all registered functions
		/// share one corpus.
		/// </summary>
		public XPathFunctions(SchemaCorpus corpus) : base()
		{
			// One prefix map is read once from m_nameTable and shared by every registration below,
			// rather than one map per function.
			ExprNamespacePrefixMap nsPrefixMap = m_nameTable.EmptyExprNamespacePrefixMap;
			//
			// The functions are registered by the following order along the specification.
			//
			// Accessor
			this.addFunction(new NodeNameFunction(nsPrefixMap, corpus));
			this.addFunction(new NilledFunction(nsPrefixMap, corpus));
			this.addFunction(new StringFunction(nsPrefixMap, corpus));
			this.addFunction(new DataFunction(nsPrefixMap, corpus));
			this.addFunction(new BaseUriFunction(nsPrefixMap, corpus));
			this.addFunction(new DocumentUriFunction(nsPrefixMap, corpus));
			this.addFunction(new ErrorFunction(nsPrefixMap, corpus));
			this.addFunction(new TraceFunction(nsPrefixMap, corpus));
			// Constructor
			this.addFunction(new DateTimeFunction(nsPrefixMap, corpus));
			// Functions on numeric values
			this.addFunction(new AbsFunction(nsPrefixMap, corpus));
			this.addFunction(new CeilingFunction(nsPrefixMap, corpus));
			this.addFunction(new FloorFunction(nsPrefixMap, corpus));
			this.addFunction(new RoundFunction(nsPrefixMap, corpus));
			this.addFunction(new RoundHalfToEvenFunction(nsPrefixMap, corpus));
			// Functions on string values
			this.addFunction(new CodepointsToStringFunction(nsPrefixMap, corpus));
			this.addFunction(new StringToCodepointsFunction(nsPrefixMap, corpus));
			this.addFunction(new CompareFunction(nsPrefixMap, corpus));
			this.addFunction(new CodepointEqualFunction(nsPrefixMap, corpus));
			this.addFunction(new ConcatFunction(nsPrefixMap, corpus));
			this.addFunction(new StringJoinFunction(nsPrefixMap, corpus));
			this.addFunction(new SubstringFunction(nsPrefixMap, corpus));
			this.addFunction(new StringLengthFunction(nsPrefixMap, corpus));
			this.addFunction(new NormalizeSpaceFunction(nsPrefixMap, corpus));
			this.addFunction(new NormalizeUnicodeFunction(nsPrefixMap, corpus));
			this.addFunction(new UpperCaseFunction(nsPrefixMap, corpus));
			this.addFunction(new LowerCaseFunction(nsPrefixMap, corpus));
			this.addFunction(new TranslateFunction(nsPrefixMap, corpus));
			this.addFunction(new EncodeForUriFunction(nsPrefixMap, corpus));
			this.addFunction(new IriToUriFunction(nsPrefixMap, corpus));
			this.addFunction(new EscapeHtmlUriFunction(nsPrefixMap, corpus));
			this.addFunction(new ContainsFunction(nsPrefixMap, corpus));
			this.addFunction(new StartsWithFunction(nsPrefixMap, corpus));
			this.addFunction(new EndsWithFunction(nsPrefixMap, corpus));
			this.addFunction(new SubstringBeforeFunction(nsPrefixMap, corpus));
			this.addFunction(new SubstringAfterFunction(nsPrefixMap, corpus));
			this.addFunction(new MatchesFunction(nsPrefixMap, corpus));
			this.addFunction(new ReplaceFunction(nsPrefixMap, corpus));
			this.addFunction(new TokenizeFunction(nsPrefixMap, corpus));
			this.addFunction(new ResolveUriFunction(nsPrefixMap, corpus));
			// Functions on boolean values
			this.addFunction(new TrueFunction(nsPrefixMap, corpus));
			this.addFunction(new FalseFunction(nsPrefixMap, corpus));
			this.addFunction(new NotFunction(nsPrefixMap, corpus));
			// Functions on Durations, Dates and Times
			this.addFunction(new YearsFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new MonthsFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new DaysFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new HoursFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new MinutesFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new SecondsFromDurationFunction(nsPrefixMap, corpus));
			this.addFunction(new YearFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new MonthFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new DayFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new HoursFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new MinutesFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new SecondsFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new TimezoneFromDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new YearFromDateFunction(nsPrefixMap, corpus));
			this.addFunction(new MonthFromDateFunction(nsPrefixMap, corpus));
			this.addFunction(new DayFromDateFunction(nsPrefixMap, corpus));
			this.addFunction(new TimezoneFromDateFunction(nsPrefixMap, corpus));
			this.addFunction(new HoursFromTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new MinutesFromTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new SecondsFromTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new TimezoneFromTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new AdjustDateTimeToTimezoneFunction(nsPrefixMap, corpus));
			this.addFunction(new AdjustDateToTimezoneFunction(nsPrefixMap, corpus));
			this.addFunction(new AdjustTimeToTimezoneFunction(nsPrefixMap, corpus));
			// Functions to manipulate qnames
			this.addFunction(new ResolveQNameFunction(nsPrefixMap, corpus));
			this.addFunction(new QNameFunction(nsPrefixMap, corpus));
			this.addFunction(new PrefixFromQNameFunction(nsPrefixMap, corpus));
			this.addFunction(new LocalNameFromQNameFunction(nsPrefixMap, corpus));
			this.addFunction(new NamespaceUriFromQNameFunction(nsPrefixMap, corpus));
			this.addFunction(new NamespaceUriForPrefixFunction(nsPrefixMap, corpus));
			this.addFunction(new InScopePrefixesFunction(nsPrefixMap, corpus));
			// Functions on nodes
			this.addFunction(new NameFunction(nsPrefixMap, corpus));
			this.addFunction(new LocalNameFunction(nsPrefixMap, corpus));
			this.addFunction(new NamespaceUriFunction(nsPrefixMap, corpus));
			this.addFunction(new NumberFunction(nsPrefixMap, corpus));
			this.addFunction(new LangFunction(nsPrefixMap, corpus));
			this.addFunction(new RootFunction(nsPrefixMap, corpus));
			// Functions from functions and operators on sequences
			this.addFunction(new BooleanFunction(nsPrefixMap, corpus));
			this.addFunction(new IndexOfFunction(nsPrefixMap, corpus));
			this.addFunction(new EmptyFunction(nsPrefixMap, corpus));
			this.addFunction(new ExistsFunction(nsPrefixMap, corpus));
			this.addFunction(new DistinctValuesFunction(nsPrefixMap, corpus));
			this.addFunction(new InsertBeforeFunction(nsPrefixMap, corpus));
			this.addFunction(new RemoveFunction(nsPrefixMap, corpus));
			this.addFunction(new ReverseFunction(nsPrefixMap, corpus));
			this.addFunction(new SubsequenceFunction(nsPrefixMap, corpus));
			this.addFunction(new UnorderedFunction(nsPrefixMap, corpus));
			this.addFunction(new ZeroOrOneFunction(nsPrefixMap, corpus));
			this.addFunction(new OneOrMoreFunction(nsPrefixMap, corpus));
			this.addFunction(new ExactlyOneFunction(nsPrefixMap, corpus));
			this.addFunction(new DeepEqualFunction(nsPrefixMap, corpus));
			this.addFunction(new CountFunction(nsPrefixMap, corpus));
			this.addFunction(new AvgFunction(nsPrefixMap, corpus));
			this.addFunction(new MaxFunction(nsPrefixMap, corpus));
			this.addFunction(new MinFunction(nsPrefixMap, corpus));
			this.addFunction(new SumFunction(nsPrefixMap, corpus));
			this.addFunction(new IdFunction(nsPrefixMap, corpus));
			this.addFunction(new IdRefFunction(nsPrefixMap, corpus));
			this.addFunction(new DocFunction(nsPrefixMap, corpus));
			this.addFunction(new DocAvailableFunction(nsPrefixMap, corpus));
			this.addFunction(new CollectionFunction(nsPrefixMap, corpus));
			// Functions on contexts
			this.addFunction(new PositionFunction(nsPrefixMap, corpus));
			this.addFunction(new LastFunction(nsPrefixMap, corpus));
			this.addFunction(new CurrentDateTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new CurrentDateFunction(nsPrefixMap, corpus));
			this.addFunction(new CurrentTimeFunction(nsPrefixMap, corpus));
			this.addFunction(new ImplicitTimezoneFunction(nsPrefixMap, corpus));

			this.addFunction(new DefaultCollationFunction(nsPrefixMap, corpus));
			this.addFunction(new StaticBaseUriFunction(nsPrefixMap, corpus));
		}
	}

	// ********************************************************************

	internal class YearFromDateFunction : XPathFunction
	{
		/// <summary>
		/// Declares a single optional xs:date parameter. When the argument sequence is empty, eval
		/// gives an empty result rather than an error.
		/// </summary>
		private static string[] m_callSpec = new string[] { "xs:date?" };

		internal YearFromDateFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus
		) : base("year-from-date", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		/// <summary>
		/// Only args[0] is used, which matches the one-entry signature. It is converted once, when
		/// the call is compiled, into an expression that yields its items lazily during evaluation.
		/// </summary>
		override protected internal ConvertibleExpr makeCallExpr(
			ConvertibleExpr[] args,
			Item exprItem
		)
		{
			return new YearFromDateFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class YearFromDateFunctionExpr : ConvertibleItemIteratorExpr
		{
			/// <summary>
			/// This is the compiled argument expression, and eval runs it again on every call.
			/// </summary>
			private readonly ItemIteratorExpr ise;

			internal YearFromDateFunctionExpr(ItemIteratorExpr ise) : base()
			{
				this.ise = ise;
			}

			override public ItemIterator eval(Item theItem, ExprContext context)
			{
				// The argument is evaluated with the caller's item and context, so it can refer to
				// the context item.
				ItemIterator ii = ise.eval(theItem, context);
				Item it;
				if (null != (it = ii.next()))
				{
					// The cast assumes the item is an AtomicDateTimeValue, the same class that
					// year-from-dateTime reads. An item of any other class throws
					// InvalidCastException here.
					AtomicDateTimeValue dd = (AtomicDateTimeValue)it;
					ii.next();
					// Year is copied into a new integer value, which is returned as an item
					// iterator.
					return AtomicIntegerValue.valueOf(dd.Year).toItemIterator();
				}
				else
					return NullItemIterator.Instance;
			}
		}
	}

	// ********************************************************************

	internal class YearFromDateTimeFunction : XPathFunction
	{
		/// <summary>
		/// Accepts zero or one xs:dateTime. Apart from its name and signature, it reads Year from
		/// the same value class as year-from-date.
		/// </summary>
		private static string[] m_callSpec = new string[] { "xs:dateTime?" };

		internal YearFromDateTimeFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus
		) : base("year-from-dateTime", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		override protected internal ConvertibleExpr makeCallExpr(
			ConvertibleExpr[] args,
			Item exprItem
		)
		{
			return new YearFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class YearFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal YearFromDateTimeFunctionExpr(ItemIteratorExpr ise) : base()
			{
				this.ise = ise;
			}

			override public ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ii = ise.eval(theItem, context);
				Item it;
				// Only the first item of the argument is read; the iterator is not advanced past
				// it.
				if (null != (it = ii.next()))
				{
					AtomicDateTimeValue dd = (AtomicDateTimeValue)it;
					return AtomicIntegerValue.valueOf(dd.Year).toItemIterator();
				}
				else
					return NullItemIterator.Instance;
			}
		}
	}

	// ********************************************************************

	internal class YearsFromDurationFunction : XPathFunction
	{
		/// <summary>
		/// Only xs:yearMonthDuration is declared, so the years component comes from the Years
		/// property of that value class.
		/// </summary>
		private static string[] m_callSpec = new string[] { "xs:yearMonthDuration?" };

		internal YearsFromDurationFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus
		) : base("years-from-duration", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		override protected internal ConvertibleExpr makeCallExpr(
			ConvertibleExpr[] args,
			Item exprItem
		)
		{
			return new YearsFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class YearsFromDurationFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal YearsFromDurationFunctionExpr(ItemIteratorExpr ise) : base()
			{
				this.ise = ise;
			}

			override public ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ii = ise.eval(theItem, context);
				Item it;
				if (null != (it = ii.next()))
				{
					// An item of any class other than AtomicYearMonthDurationValue throws
					// InvalidCastException at this cast.
					AtomicYearMonthDurationValue dur
						= (AtomicYearMonthDurationValue)it;
					// Years becomes the integer value that is returned.
					return AtomicIntegerValue.valueOf(dur.Years).toItemIterator();
				}
				else
					return NullItemIterator.Instance;
			}
		}
	}

	// ********************************************************************

	internal class ZeroOrOneFunction : XPathFunction
	{
		/// <summary>
		/// The item()* signature puts no limit on how many items the argument may hold, so the
		/// zero-or-one check is made in eval instead.
		/// </summary>
		internal ZeroOrOneFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus
		) : base("zero-or-one", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		override protected internal ConvertibleExpr makeCallExpr(
			ConvertibleExpr[] args,
			Item exprItem
		)
		{
			return new ZeroOrOneFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class ZeroOrOneFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal ZeroOrOneFunctionExpr(ItemIteratorExpr ise) : base()
			{
				this.ise = ise;
			}

			override public ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator ii = ise.eval(item, context);
				// Wrapping the argument iterator in a CheckedItemIterator for ZERO_OR_ONE attaches
				// the cardinality check to the items as they are read.
				ii = new CheckedItemIterator(
					ii, ItemSequenceType.ZERO_OR_ONE, context, true);
				try
				{
					// Taking the subsequence that starts at position 1 with length 1 pulls items
					// through the checked iterator inside this try. Any XPathExprException raised
					// while reading is therefore caught below.
					return SubsequenceFunction.subsequence(ii, 1, 1);
				}
				catch (XPathExprException xe)
				{
					// Only an exception whose Code is 7 is handled here. It is wrapped as
					// ZERO_OR_ONE_ERROR around the original, reported through the context, and
					// replaced by an empty result so that evaluation goes on. Every other code is
					// rethrown.
					if (7 == xe.Code)
					{
						XPathFuncException wEx = new XPathFuncException(
							XPathExprException.ZERO_OR_ONE_ERROR, null, xe, xe);
						wEx.report(context);
						return NullItemIterator.Instance;
					}
					else
						throw xe;
				}
			}
		}

		/// <summary>
		/// Because the field is static, it is initialized before the constructor above passes it to
		/// the base, even though it is declared at the end of the class.
		/// </summary>
		private static string[] m_callSpec = new string[] { "item()*" };
	}
}
