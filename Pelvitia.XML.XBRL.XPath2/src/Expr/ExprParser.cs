/*
 * Parses XPath 2.0 expression text into an expression tree by recursive descent over the tokens of
 * the inherited tokenizer. The static entry points build a fresh parser for each call. parseXPath
 * reads the first token, then descends through one method per precedence level, from comma lists
 * down to primary expressions, and requires the input to end there. Each level returns a
 * ConvertibleExpr, which the enclosing node turns into item-iterator or boolean form as it needs.
 * Names in type tests, casts and schema tests are looked up in the corpus's first schema. When a
 * qnameSink is given, it is told about variable declarations, variable references and function
 * names.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public class ExprParser : ExprTokenizer
	{
		/// <summary>
		/// Turns prefixed names into Names. When it is null, every expand helper returns null and
		/// expandPrefix returns null instead of resolving anything.
		/// </summary>
		private readonly ExprNamespacePrefixMap prefixMap;
		/// <summary>
		/// All schema lookups go through corpus.getSchema(0), then a namespace index, then a type,
		/// element or attribute index, where -1 means not found. parseConvertibleExpr fills in a
		/// default corpus, but parseSequenceType stores whatever it is given.
		/// </summary>
		private readonly SchemaCorpus corpus;
		/// <summary>
		/// Optional listener for declared and referenced variable names and function names, each
		/// reported with its token start index. Null turns off every notification.
		/// </summary>
		private readonly ExprQNameSink qnameSink;
		/// <summary>
		/// Names of the for, some and every range variables currently in scope. It is only used to
		/// tell the sink whether a variable reference is local or global. Each push is paired with
		/// a pop in a finally block, so nesting stays balanced even when parsing throws.
		/// </summary>
		private readonly System.Collections.Stack variables = new System.Collections.Stack();

		/// <summary>
		/// Maps the axis name carried by a T_AXIS token to a shared AxisExpr. The static
		/// constructor fills it. A name that is not present gives null, which parseStep reports as
		/// UNKNOWN_AXIS.
		/// </summary>
		private static readonly System.Collections.Hashtable axisTable = new System.Collections.Hashtable();
		/// <summary>
		/// These five axes are also used directly by abbreviated syntax: child for bare name steps,
		/// parent for "..", self for a lone "/", attribute for "@", and descendant-or-self for
		/// "//".
		/// </summary>
		private static readonly AxisExpr childAxis = new ChildAxisExpr();
		private static readonly AxisExpr parentAxis = new ParentAxisExpr();
		private static readonly AxisExpr selfAxis = new SelfAxisExpr();
		private static readonly AxisExpr attributeAxis = new AttributeAxisExpr();
		private static readonly AxisExpr descendantOrSelfAxis = new DescendantOrSelfAxisExpr();
		private static readonly ContextItemExpr contextItemExpr = ContextItemExpr.Instance;
		/// <summary>
		/// The plain equals and not-equals relations back the eq and ne value comparisons. The
		/// variants ending in 2 back the general = and != comparisons. The four ordering relations
		/// are shared by both comparison forms: the constructor argument is true for less-than and
		/// false for greater-than.
		/// </summary>
		private static readonly ValueRelation valueEqualsRelation = new ValueRelationEquals();
		private static readonly ValueRelation valueEqualsRelation2 = new ValueRelationEquals2();
		private static readonly ValueRelation valueNotEqualsRelation = new ValueRelationNotEquals();
		private static readonly ValueRelation valueNotEqualsRelation2 = new ValueRelationNotEquals2();
		private static readonly ValueRelation valueGreaterThanRelation = new ValueRelationCompareExclusive(false);
		private static readonly ValueRelation valueGreaterThanEqualsRelation = new ValueRelationCompareInclusive(false);
		private static readonly ValueRelation valueLessThanRelation = new ValueRelationCompareExclusive(true);
		private static readonly ValueRelation valueLessThanEqualsRelation = new ValueRelationCompareInclusive(true);
		/// <summary>
		/// Relations for the node comparisons is, &lt;&lt; and &gt;&gt;.
		/// </summary>
		private static readonly NodeRelation nodeIdentityRelation = new NodeRelationIdentity();
		private static readonly NodeRelation nodeLessThanRelation = new NodeRelationLessThan();
		private static readonly NodeRelation nodeGreaterThanRelation = new NodeRelationGreaterThan();
		/// <summary>
		/// One operator instance per arithmetic form, reused by every ArithmeticExpr the parser
		/// builds.
		/// </summary>
		private static readonly ArithmeticOperator moduloOperator = new ModuloOperator();
		private static readonly ArithmeticOperator multiplyOperator = new MultiplyOperator();
		private static readonly ArithmeticOperator addOperator = new AddOperator();
		private static readonly ArithmeticOperator subtractOperator = new SubtractOperator();
		private static readonly ArithmeticOperator idivOperator = new IDivOperator();
		private static readonly ArithmeticOperator divOperator = new DivOperator();
		private static readonly ArithmeticOperator unaryPlusOperator = new UnaryPlusOperator();
		private static readonly ArithmeticOperator unaryMinusOperator = new UnaryMinusOperator();

		/// <summary>
		/// The axes held in fields are registered under their names as the same instances, so
		/// "child::a" and "a" use one object. The other seven axes exist only in the table.
		/// </summary>
		static ExprParser()
		{
			axisTable["child"] = childAxis;
			axisTable["parent"] = parentAxis;
			axisTable["self"] = selfAxis;
			axisTable["attribute"] = attributeAxis;
			axisTable["descendant-or-self"] = descendantOrSelfAxis;
			axisTable["descendant"] = new DescendantAxisExpr();
			axisTable["ancestor-or-self"] = new AncestorOrSelfAxisExpr();
			axisTable["ancestor"] = new AncestorAxisExpr();
			axisTable["following-sibling"] = new FollowingSiblingAxisExpr();
			axisTable["preceding-sibling"] = new PrecedingSiblingAxisExpr();
			axisTable["following"] = new FollowingAxisExpr();
			axisTable["preceding"] = new PrecedingAxisExpr();
		}

		/// <summary>
		/// Parses with no corpus, so parseConvertibleExpr substitutes the default corpus.
		/// </summary>
		public static ItemIteratorExpr parseExpr(string expr, ExprNamespacePrefixMap nspm)
		{
			return parseExpr(expr, nspm, null);
		}

		public static ItemIteratorExpr parseExpr(string expr, ExprNamespacePrefixMap nspm,
												 SchemaCorpus corpus)
		{
			return parseExpr(expr, nspm, corpus, null);
		}

		/// <summary>
		/// Returns the item-iterator form of the parsed tree. qnameSink may be null.
		/// </summary>
		public static ItemIteratorExpr parseExpr(string expr, ExprNamespacePrefixMap nspm,
												 SchemaCorpus corpus, ExprQNameSink qnameSink)
		{
			return parseConvertibleExpr(expr, nspm, corpus, qnameSink).makeItemIteratorExpr();
		}

		/// <summary>
		/// A null corpus becomes VanillaSchema.SchemaCorpus. A new parser is created each time, so
		/// tokenizer position and the variable stack are never shared between calls.
		/// </summary>
		private static ConvertibleExpr parseConvertibleExpr(string expr, ExprNamespacePrefixMap nspm,
															SchemaCorpus corpus, ExprQNameSink qnameSink)
		{
			if (corpus == null)
				corpus = VanillaSchema.SchemaCorpus;
			return new ExprParser(expr, nspm, corpus, qnameSink).parseXPath();
		}

		/// <summary>
		/// Parses a standalone sequence type with isCallSpec set, which lets the bare names numeric
		/// and quantity be accepted. The corpus is passed as given and is not defaulted.
		/// </summary>
		internal static SequenceType parseSequenceType(string sequenceType, ExprNamespacePrefixMap nspm,
													   SchemaCorpus corpus)
		{
			return new ExprParser(sequenceType, nspm, corpus, null).parseSequenceType();
		}

		/// <summary>
		/// The base constructor only takes the text. No token is current until the first call to
		/// next().
		/// </summary>
		private ExprParser(string expr, ExprNamespacePrefixMap nspm, SchemaCorpus corpus, ExprQNameSink qnameSink)
			: base(expr)
		{
			prefixMap = nspm;
			this.corpus = corpus;
			this.qnameSink = qnameSink;
		}

		/// <summary>
		/// After the top-level Expr, any token other than end of input is an error located at that
		/// token. For example, "1 2" parses 1 and then stops at the integer token 2.
		/// </summary>
		private ConvertibleExpr parseXPath()
		{
			next();
			ConvertibleExpr e = parseExpr();
			if (currentToken != T_EOF)
				throw new XPathParseException(XPathException.UNEXPECTED_REMAINING, new string[0], currentTokenStartIndex);
			return e;
		}

		/// <summary>
		/// Comma lists nest to the left: "a, b, c" becomes ExprListExpr(ExprListExpr(a, b), c),
		/// with both sides converted to item iterators.
		/// </summary>
		private ConvertibleExpr parseExpr()
		{
			ConvertibleExpr lhs = parseSingle();
			while (currentToken == T_COMMA)
			{
				next();
				ConvertibleExpr rhs = parseSingle();
				lhs = new ExprListExpr(lhs.makeItemIteratorExpr(), rhs.makeItemIteratorExpr());
			}
			return lhs;
		}

		/// <summary>
		/// Dispatches on the first token of an ExprSingle. some and every share one method, with
		/// the keyword passed in as a flag; everything else goes to the operator precedence chain.
		/// </summary>
		private ConvertibleExpr parseSingle()
		{
			switch (currentToken)
			{
				case T_FOR:
					return parseForExpr();
				case T_SOME:
				case T_EVERY:
					return parseQuantifiedExpr(currentToken == T_SOME);
				case T_IF:
					return parseIfExpr();
				default:
					return parseOrExpr();
			}
		}

		/// <summary>
		/// Expects the shape "( Expr ) then ExprSingle else ExprSingle". Any missing piece raises
		/// NOT_IFEXPR with the offending token. The condition may be a comma list and is converted
		/// to boolean form; both branches are item iterators.
		/// </summary>
		private ConvertibleExpr parseIfExpr()
		{
			next();
			if (currentToken != T_LPAR)
				throw new XPathParseException(XPathException.NOT_IFEXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
			ConvertibleExpr conditionExpr = parseExpr();
			if (currentToken != T_RPAR)
				throw new XPathParseException(XPathException.NOT_IFEXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
			if (currentToken != T_THEN)
				throw new XPathParseException(XPathException.NOT_IFEXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
			ItemIteratorExpr thenExpr = parseSingle().makeItemIteratorExpr();
			if (currentToken != T_ELSE)
				throw new XPathParseException(XPathException.NOT_IFEXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
			ItemIteratorExpr elseExpr = parseSingle().makeItemIteratorExpr();
			return new IfExpr(conditionExpr.makeBooleanExpr(), thenExpr, elseExpr);
		}

		/// <summary>
		/// "some $x in A, $y in B satisfies C" is handled by recursion: after a comma, the rest is
		/// parsed as another quantified clause with the same isSome. This gives QuantifiedExpr($x,
		/// A, QuantifiedExpr($y, B, C)).
		/// </summary>
		private ConvertibleBooleanExpr parseQuantifiedExpr(bool isSome)
		{
			next();
			if (currentToken != T_VAR)
				throw new XPathParseException(XPathException.NOT_QUANTIFIEDEXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);

			Name varName = expandVariableQName();
			// The declaration is reported at the variable token's position, before the name is
			// pushed.
			if (qnameSink != null)
				qnameSink.qname(ExprQNameSink_Fields.ROLE_LOCAL_VARIABLE_DECL, varName, currentTokenStartIndex);
			try
			{
				// The variable is pushed before its own binding sequence is parsed, so a $x inside
				// A is also reported to the sink as a local reference.
				variables.Push(varName);
				next();
				if (currentToken != T_IN)
					throw new XPathParseException(XPathException.NOT_QUANTIFIEDEXPR, new string[] { currentTokenValue },
												  currentTokenStartIndex);
				next();
				ItemIteratorExpr seqExpr = parseSingle().makeItemIteratorExpr();
				bool comma;
				switch (currentToken)
				{
					// The comma is not consumed here, because the recursive call starts with
					// next(), which skips it in place of the some or every keyword.
					case T_COMMA:
						comma = true;
						break;
					case T_SATISFIES:
						next();
						comma = false;
						break;
					default:
						throw new XPathParseException(XPathException.NOT_QUANTIFIEDEXPR,
													  new string[] { currentTokenValue }, currentTokenStartIndex);
				}
				ConvertibleExpr expr = comma ? parseQuantifiedExpr(isSome) : parseSingle();
				return new QuantifiedExpr(isSome, varName, seqExpr, expr.makeBooleanExpr());
			}
			finally
			{
				variables.Pop();
			}
		}

		/// <summary>
		/// Works like the quantified form, but ends with return. "for $a in A, $b in B return R"
		/// becomes ForExpr($a, A, ForExpr($b, B, R)), and the body stays an item iterator instead
		/// of becoming boolean.
		/// </summary>
		private ConvertibleExpr parseForExpr()
		{
			next();
			if (currentToken != T_VAR)
				throw new XPathParseException(XPathException.NOT_FOREXPR, new string[] { currentTokenValue },
											  currentTokenStartIndex);

			Name varName = expandVariableQName();
			if (qnameSink != null)
				qnameSink.qname(ExprQNameSink_Fields.ROLE_LOCAL_VARIABLE_DECL, varName, currentTokenStartIndex);
			try
			{
				variables.Push(varName);
				next();
				if (currentToken != T_IN)
					throw new XPathParseException(XPathException.NOT_FOREXPR, new string[] { currentTokenValue },
												  currentTokenStartIndex);
				next();
				ItemIteratorExpr seqExpr = parseSingle().makeItemIteratorExpr();
				bool comma;
				switch (currentToken)
				{
					// The comma is left current on purpose, because the recursive parseForExpr
					// begins by calling next().
					case T_COMMA:
						comma = true;
						break;
					case T_RETURN:
						next();
						comma = false;
						break;
					default:
						throw new XPathParseException(XPathException.NOT_FOREXPR,
													  new string[] { currentTokenValue }, currentTokenStartIndex);
				}
				ConvertibleExpr expr = comma ? parseForExpr() : parseSingle();
				return new ForExpr(varName, seqExpr, expr.makeItemIteratorExpr());
			}
			finally
			{
				variables.Pop();
			}
		}

		/// <summary>
		/// or nests to the left, and both operands become boolean: "a or b or c" becomes Or(Or(a,
		/// b), c). When no or follows, the operand is returned unconverted.
		/// </summary>
		private ConvertibleExpr parseOrExpr()
		{
			ConvertibleExpr e = parseAndExpr();
			while (currentToken == T_OR)
			{
				next();
				e = new OrExpr(e.makeBooleanExpr(), parseAndExpr().makeBooleanExpr());
			}
			return e;
		}

		/// <summary>
		/// Same left-nesting loop as or, one level tighter.
		/// </summary>
		private ConvertibleExpr parseAndExpr()
		{
			ConvertibleExpr e = parseComparisonExpr();
			while (currentToken == T_AND)
			{
				next();
				e = new AndExpr(e.makeBooleanExpr(), parseComparisonExpr().makeBooleanExpr());
			}
			return e;
		}

		/// <summary>
		/// At most one comparison operator is consumed. In "a = b = c", the second = stays current
		/// and unconsumed, so the enclosing parse then fails on it, for example with
		/// UNEXPECTED_REMAINING at top level.
		/// </summary>
		private ConvertibleExpr parseComparisonExpr()
		{
			ConvertibleExpr lhs = parseRangeExpr();
			switch (currentToken)
			{
				// The symbol forms =, !=, <, <=, > and >= build general comparisons over whole
				// sequences.
				case T_EQ:
					next();
					lhs = new GeneralRelationalExpr(valueEqualsRelation2,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_NE:
					next();
					lhs = new GeneralRelationalExpr(valueNotEqualsRelation2,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_LT:
					next();
					lhs = new GeneralRelationalExpr(valueLessThanRelation,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_LE:
					next();
					lhs = new GeneralRelationalExpr(valueLessThanEqualsRelation,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_GT:
					next();
					lhs = new GeneralRelationalExpr(valueGreaterThanRelation,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_GE:
					next();
					lhs = new GeneralRelationalExpr(valueGreaterThanEqualsRelation,
													lhs.makeItemIteratorExpr(),
													parseRangeExpr().makeItemIteratorExpr());
					break;
				// The T_mion tokens build value comparisons. They reuse the same ordering
				// relations as the general forms but use the non-2 equality relations.
				case T_mionEQ:
					next();
					lhs = new ValueRelationalExpr(valueEqualsRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_mionNE:
					next();
					lhs = new ValueRelationalExpr(valueNotEqualsRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_mionLT:
					next();
					lhs = new ValueRelationalExpr(valueLessThanRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_mionLE:
					next();
					lhs = new ValueRelationalExpr(valueLessThanEqualsRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_mionGT:
					next();
					lhs = new ValueRelationalExpr(valueGreaterThanRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_mionGE:
					next();
					lhs = new ValueRelationalExpr(valueGreaterThanEqualsRelation,
												  lhs.makeItemIteratorExpr(),
												  parseRangeExpr().makeItemIteratorExpr());
					break;
				// is, << and >> compare node identity and document order.
				case T_IS:
					next();
					lhs = new NodeRelationalExpr(nodeIdentityRelation,
												 lhs.makeItemIteratorExpr(),
												 parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_LTLT:
					next();
					lhs = new NodeRelationalExpr(nodeLessThanRelation,
												 lhs.makeItemIteratorExpr(),
												 parseRangeExpr().makeItemIteratorExpr());
					break;
				case T_GTGT:
					next();
					lhs = new NodeRelationalExpr(nodeGreaterThanRelation,
												 lhs.makeItemIteratorExpr(),
												 parseRangeExpr().makeItemIteratorExpr());
					break;
			}
			return lhs;
		}

		/// <summary>
		/// Only one to is allowed. Both bounds are passed to RangeExpr unconverted, for example "1
		/// to 5".
		/// </summary>
		private ConvertibleExpr parseRangeExpr()
		{
			ConvertibleExpr lhs = parseAdditiveExpr();
			if (currentToken == T_TO)
			{
				next();
				lhs = new RangeExpr(lhs, parseAdditiveExpr());
			}
			return lhs;
		}

		/// <summary>
		/// Nests to the left, so "10 - 3 - 2" becomes Sub(Sub(10, 3), 2), which evaluates to 5
		/// rather than 9.
		/// </summary>
		private ConvertibleExpr parseAdditiveExpr()
		{
			ConvertibleExpr lhs = parseMultiplicativeExpr();
			for (;;)
			{
				switch (currentToken)
				{
					case T_ADD:
						next();
						lhs = new ArithmeticExpr(addOperator,
												 lhs.makeItemIteratorExpr(),
												 parseMultiplicativeExpr().makeItemIteratorExpr());
						break;
					case T_MINUS:
						next();
						lhs = new ArithmeticExpr(subtractOperator,
												 lhs.makeItemIteratorExpr(),
												 parseMultiplicativeExpr().makeItemIteratorExpr());
						break;
					default:
						return lhs;
				}
			}
		}

		/// <summary>
		/// Multiplication arrives here as T_STAR, while name tests and occurrence indicators look
		/// for T_MULT. div, idiv and mod nest to the left at the same level as *.
		/// </summary>
		private ConvertibleExpr parseMultiplicativeExpr()
		{
			ConvertibleExpr lhs = parseUnionExpr();
			for (;;)
			{
				switch (currentToken)
				{
					case T_DIV:
						next();
						lhs = new ArithmeticExpr(divOperator,
												 lhs.makeItemIteratorExpr(),
												 parseUnionExpr().makeItemIteratorExpr());
						break;
					case T_IDIV:
						next();
						lhs = new ArithmeticExpr(idivOperator,
												 lhs.makeItemIteratorExpr(),
												 parseUnionExpr().makeItemIteratorExpr());
						break;
					case T_MOD:
						next();
						lhs = new ArithmeticExpr(moduloOperator,
												 lhs.makeItemIteratorExpr(),
												 parseUnionExpr().makeItemIteratorExpr());
						break;
					case T_STAR:
						next();
						lhs = new ArithmeticExpr(multiplyOperator,
												 lhs.makeItemIteratorExpr(),
												 parseUnionExpr().makeItemIteratorExpr());
						break;
					default:
						return lhs;
				}
			}
		}

		/// <summary>
		/// The | token and the union keyword build the same node and nest to the left.
		/// </summary>
		private ConvertibleExpr parseUnionExpr()
		{
			ConvertibleExpr lhs = parseIntersectExceptExpr();
			while (currentToken == T_VBAR || currentToken == T_UNION)
			{
				next();
				lhs = new UnionExpr(lhs.makeItemIteratorExpr(),
									parseIntersectExceptExpr().makeItemIteratorExpr());
			}
			return lhs;
		}

		/// <summary>
		/// Intersect and except associate left, so "a intersect b except c" is parsed as
		/// (a intersect b) except c.
		/// </summary>
		private ConvertibleExpr parseIntersectExceptExpr()
		{
			ConvertibleExpr lhs = parseInstanceofExpr();
			// The switch is the whole body of the while. The loop condition guarantees that one of
			// its two cases matches, so every pass consumes an operator.
			while (currentToken == T_INTERSECT || currentToken == T_EXCEPT)
			switch (currentToken)
			{
				case T_INTERSECT:
					next();
					lhs = new IntersectExpr(lhs.makeItemIteratorExpr(),
											parseInstanceofExpr().makeItemIteratorExpr());
					break;
				case T_EXCEPT:
					next();
					lhs = new ExceptExpr(lhs.makeItemIteratorExpr(),
										 parseInstanceofExpr().makeItemIteratorExpr());
					break;
			}
			return lhs;
		}

		/// <summary>
		/// instance must be followed by of. The type is parsed with isCallSpec false, so numeric
		/// and quantity are not treated as keywords here and must resolve as schema type names.
		/// </summary>
		private ConvertibleExpr parseInstanceofExpr()
		{
			ConvertibleExpr e = parseTreatExpr();
			if (currentToken == T_INSTANCE)
			{
				next();
				if (currentToken != T_OF)
					throw new XPathParseException(XPathException.OF_REQUIRED_AFTER_INSTANCE,
												  new string[] { currentTokenValue }, currentTokenStartIndex);
				next();
				SequenceType sequenceType = _parseSequenceType(false);
				return new InstanceOfExpr(e.makeItemIteratorExpr(), sequenceType);
			}
			return e;
		}

		/// <summary>
		/// Expects a name and a ")". The name's text and start index are saved before the tokens
		/// move on, so a lookup failure points at the name rather than at the ")". The namespace
		/// must be in schema 0 and the element in that namespace; -1 at either step gives
		/// ELEMENT_NAME_NOT_FOUND.
		/// </summary>
		private SequenceType parseSchemaElementTest()
		{
			Name elem;
			next();
			if (currentToken != T_NAME)
				throw new XPathParseException(XPathException.NAME_REQUIRED, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			string tokenValue = currentTokenValue;
			int tokenStartIndex = currentTokenStartIndex;
			elem = expandElemQName();
			next();
			expectRpar(false);
			int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), elem.Namespace);
			if (nsIdx != -1)
			{
				int eIdx = corpus.getElemOfNamespace(nsIdx, elem.LocalPart);
				if (eIdx != -1)
					return new SchemaElementSequenceType(corpus, eIdx);
			}
			throw new XPathParseException(XPathException.ELEMENT_NAME_NOT_FOUND, new string[] { tokenValue },
										  tokenStartIndex);
		}

		/// <summary>
		/// Accepts element(), element(N) or element(*) (wildcard gives a null name), and element(N,
		/// T) or element(N, T?), where ? sets nillable. An unknown type gives TYPE_NAME_NOT_FOUND.
		/// Every other shape ends in NOT_ELEMENTTEST at the current token.
		/// </summary>
		private SequenceType parseElementTest()
		{
			SequenceType sequenceType = null;
			Name elem = null;
			bool testFailed = false;

			next();
			switch (currentToken)
			{
				case T_NAME:
					elem = expandElemQName();
					next();
					break;
				case T_MULT:
					elem = null;
					next();
					break;
				case T_RPAR:
					sequenceType = new ElementSequenceType();
					// Reads the token after ")" with false. The caller's occurrence switch then
					// checks that token for T_MULT, T_PLUS or T_QUEST.
					next(false);
					return sequenceType;
				default:
					testFailed = true;
					break;
			}
			if (!testFailed)
			{
				switch (currentToken)
				{
					case T_RPAR:
						sequenceType = new ElementSequenceType(elem);
						next(false);
						return sequenceType;
					case T_COMMA:
						next();
						if (currentToken == T_NAME)
						{
							Name type = expandTypeQName();
							int typeIdx = -1;
							int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
							if (nsIdx != -1)
								typeIdx = corpus.getTypeOfNamespace(nsIdx, type.LocalPart);
							if (typeIdx == -1)
								throw new XPathParseException(XPathException.TYPE_NAME_NOT_FOUND,
															  new string[] { currentTokenValue },
															  currentTokenStartIndex);
							next();
							bool nillable = false;
							if (currentToken == T_QUEST)
							{
								next();
								nillable = true;
							}
							sequenceType = new ElementSequenceType(elem, corpus, typeIdx, nillable);
							if (currentToken == T_RPAR)
							{
								next(false);
								return sequenceType;
							}
						}
						break;
				}
			}
			throw new XPathParseException(XPathException.NOT_ELEMENTTEST, new string[] { currentTokenValue },
										  currentTokenStartIndex);
		}

		/// <summary>
		/// Unlike parseXPath, nothing checks that input ends after the type.
		/// </summary>
		private SequenceType parseSequenceType()
		{
			next();
			return _parseSequenceType(true);
		}

		/// <summary>
		/// Reads one item or kind test, or an atomic type name, then an optional occurrence
		/// indicator. For example, a name resolving to an atomic type followed by "+" gives
		/// AtomicTypeSequenceType with CARDINALITY_ONE_OR_MORE.
		/// </summary>
		private SequenceType _parseSequenceType(bool isCallSpec)
		{
			SequenceType sequenceType = null;
			// empty-sequence() returns at once and skips the occurrence switch, so it never gets a
			// cardinality set here.
			if (currentToken == T_EMPTY_SEQUENCE)
			{
				next();
				expectRpar();
				return new VoidSequenceType();
			}
			Name type = null;
			bool testFailed = false;

			switch (currentToken)
			{
				case T_ITEM:
					next();
					expectRpar(false);
					// The cardinality given here is overwritten by the occurrence switch below.
					sequenceType = new ItemSequenceType(SequenceType.CARDINALITY_ONE);
					break;
				case T_NODE:
					next();
					expectRpar(false);
					sequenceType = new NodeSequenceType();
					break;
				case T_TEXT:
					next();
					expectRpar(false);
					sequenceType = new TextSequenceType();
					break;
				case T_COMMENT:
					next();
					expectRpar(false);
					sequenceType = new CommentSequenceType();
					break;
				case T_PI:
					next();
					// The optional target is kept as raw token text; it is not expanded through
					// the prefix map.
					string target = null;
					if (currentToken == T_NAME)
					{
						target = currentTokenValue;
						next();
					}
					expectRpar(false);
					sequenceType = new ProcessingInstructionSequenceType(target);
					break;
				case T_SCHEMA_ELEMENT:
					sequenceType = parseSchemaElementTest();
					break;
				// Same lookup as schema-element, but for attribute declarations. A name that is
				// not found gives ATTR_NAME_NOT_FOUND at the saved name position; a missing name
				// gives NOT_NAME_TOKEN. The break inside the if leaves the outer switch.
				case T_SCHEMA_ATTRIBUTE:
					next();
					if (currentToken == T_NAME)
					{
						string tokenValue = currentTokenValue;
						int tokenStartIndex = currentTokenStartIndex;
						type = expandAttrQName();
						next();
						expectRpar(false);
						int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
						if (nsIdx != -1)
						{
							int attrIdx = corpus.getAttrOfNamespace(nsIdx, type.LocalPart);
							if (attrIdx != -1)
							{
								sequenceType = new SchemaAttributeSequenceType(corpus, attrIdx);
								break;
							}
						}
						throw new XPathParseException(XPathException.ATTR_NAME_NOT_FOUND, new string[] { tokenValue },
													  tokenStartIndex);
					}
					throw new XPathParseException(XPathException.NOT_NAME_TOKEN, new string[] { currentTokenValue },
												  currentTokenStartIndex);
				case T_ELEMENT:
					sequenceType = parseElementTest();
					break;
				// Accepts attribute(), attribute(N), attribute(*) and attribute(N, T). There is no
				// ? form, unlike element. attribute() sets sequenceType early, which skips the
				// second switch.
				case T_ATTRIBUTE:
					next();
					switch (currentToken)
					{
						case T_NAME:
							type = expandAttrQName();
							next();
							break;
						case T_MULT:
							type = null;
							next();
							break;
						case T_RPAR:
							sequenceType = new AttributeSequenceType();
							next(false);
							break;
						default:
							testFailed = true;
							break;
					}
					if (!testFailed && sequenceType == null)
					{
						switch (currentToken)
						{
							case T_RPAR:
								sequenceType = new AttributeSequenceType(type);
								next(false);
								break;
							case T_COMMA:
								next();
								// The flag is set to failed before the type is read and cleared
								// only when ")" follows the type, so "attribute(a, T x" still
								// throws.
								testFailed = true;
								if (currentToken == T_NAME)
								{
									Name name = expandTypeQName();
									int typeIdx = -1;
									int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), name.Namespace);
									if (nsIdx != -1)
										typeIdx = corpus.getTypeOfNamespace(nsIdx, name.LocalPart);
									if (typeIdx == -1)
										throw new XPathParseException(XPathException.TYPE_NAME_NOT_FOUND,
																	  new string[] { currentTokenValue },
																	  currentTokenStartIndex);
									next();
									sequenceType = new AttributeSequenceType(type, corpus, typeIdx);
									if (currentToken == T_RPAR)
									{
										next(false);
										testFailed = false;
									}
								}
								break;
							default:
								testFailed = true;
								break;
						}
					}
					if (testFailed)
						throw new XPathParseException(XPathException.NOT_ATTRIBUTETEST, new string[] { currentTokenValue },
													  currentTokenStartIndex);
					break;
				// An optional element(...) or schema-element(...) test may appear inside. Those
				// parsers consume their own ")", so the current token here must be the outer ")".
				case T_DOCUMENT_NODE:
					next();
					SequenceType elementTest = null;
					switch (currentToken)
					{
						case T_ELEMENT:
							elementTest = parseElementTest();
							break;
						case T_SCHEMA_ELEMENT:
							elementTest = parseSchemaElementTest();
							break;
					}
					if (currentToken == T_RPAR)
					{
						sequenceType = new DocumentNodeSequenceType(elementTest);
						next(false);
					}
					else
						throw new XPathParseException(XPathException.NOT_DOCUMENTTEST, new string[] { currentTokenValue },
													  currentTokenStartIndex);
					break;
				case T_NAME:
					// With isCallSpec, the bare names numeric and quantity are matched by their
					// text, before any prefix expansion.
					if (isCallSpec && "numeric".Equals(currentTokenValue))
					{
						sequenceType = new NumericSequenceType();
					}
					else if (isCallSpec && "quantity".Equals(currentTokenValue))
					{
						sequenceType = new QuantitySequenceType();
					}
					else
					{
						// Any other name must resolve to a type in schema 0. Not found gives
						// TYPE_NAME_NOT_FOUND. A type that is found but is complex, or is a list
						// or union simple type, gives NOT_ATOMICTYPE.
						type = expandTypeQName();
						int typeIdx = -1;
						int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
						if (nsIdx != -1)
							typeIdx = corpus.getTypeOfNamespace(nsIdx, type.LocalPart);
						if (typeIdx == -1)
							throw new XPathParseException(XPathException.TYPE_NAME_NOT_FOUND, new string[] { currentTokenValue }, currentTokenStartIndex);
						if (corpus.getNodeType(typeIdx) != SchemaCorpus.SIMPLE_TYPE_NODE || corpus.getVarietyOfSimpleType(typeIdx) != SchemaCorpus.ATOMIC_SIMPLE_TYPE)
							throw new XPathParseException(XPathException.NOT_ATOMICTYPE, new string[] { currentTokenValue }, currentTokenStartIndex);
						sequenceType = new AtomicTypeSequenceType(corpus, typeIdx, isCallSpec);
					}
					next(false);
					break;
				default:
					throw new XPathParseException(XPathException.NOT_ATOMICTYPE, new string[] { currentTokenValue },
												  currentTokenStartIndex);
			}

			// Every case above either assigns sequenceType or throws, so it is non-null here. No
			// indicator means exactly one, which replaces whatever the constructor set.
			switch (currentToken)
			{
				case T_MULT:
					next();
					sequenceType.Cardinality = SequenceType.CARDINALITY_ZERO_OR_MORE;
					break;
				case T_PLUS:
					next();
					sequenceType.Cardinality = SequenceType.CARDINALITY_ONE_OR_MORE;
					break;
				case T_QUEST:
					next();
					sequenceType.Cardinality = SequenceType.CARDINALITY_ZERO_OR_ONE;
					break;
				default:
					sequenceType.Cardinality = SequenceType.CARDINALITY_ONE;
					break;
			}
			
			return sequenceType;
		}

		/// <summary>
		/// The operand is a castable-level expression. The type is parsed with isCallSpec false.
		/// </summary>
		private ConvertibleExpr parseTreatExpr()
		{
			ConvertibleExpr expr = parseCastableExpr();
			if (currentToken == T_TREAT)
			{
				next();
				if (currentToken != T_AS)
					throw new XPathParseException(XPathException.AS_REQUIRED_AFTER_TREAT,
												  new string[] { currentTokenValue }, currentTokenStartIndex);
				next();
				SequenceType sequenceType = _parseSequenceType(false);
				return new TreatAsExpr(expr.makeItemIteratorExpr(), sequenceType);
			}
			return expr;
		}

		/// <summary>
		/// Expects "castable as" followed by a type name and an optional ?. The result wraps a
		/// CastExpr built with its last flag true, unlike the plain cast, which passes false. A
		/// non-name, or a namespace not found in schema 0, gives NOT_SINGLE_TYPE.
		/// </summary>
		private ConvertibleExpr parseCastableExpr()
		{
			ConvertibleExpr expr = parseCastExpr();
			if (currentToken == T_CASTABLE)
			{
				next();
				if (currentToken != T_AS)
					throw new XPathParseException(XPathException.NOT_SINGLE_TYPE,
												  new string[] { currentTokenValue }, currentTokenStartIndex);
				next();
				if (currentToken == T_NAME)
				{
					Name type = expandTypeQName();
					int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
					if (nsIdx != -1)
					{
						int typeIdx = corpus.getTypeOfNamespace(nsIdx, type.LocalPart);
						if (typeIdx != -1)
							next();
						bool nillable = false;
						if (currentToken == T_QUEST)
						{
							next();
							nillable = true;
						}
						return new CastableExpr(
							new CastExpr(expr.makeItemIteratorExpr(), corpus, nsIdx, typeIdx, nillable, true));
					}
				}
				throw new XPathParseException(XPathException.NOT_SINGLE_TYPE,
											  new string[] { currentTokenValue }, currentTokenStartIndex);
			}
			return expr;
		}

		private ConvertibleExpr parseCastExpr()
		{
			// Saved before the operand is parsed, so a failing literal QName is reported at the
			// operand's position instead of at the type name.
			int tokenStartIndex = currentTokenStartIndex;
			ConvertibleExpr expr = parseUnaryExpr();
			if (currentToken == T_CAST)
			{
				next();
				if (currentToken != T_AS)
					throw new XPathParseException(XPathException.NOT_ATOMICTYPE,
												  new string[] { currentTokenValue }, currentTokenStartIndex);
				next();
				if (currentToken == T_NAME)
				{
					Name type = expandElemQName();
					int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
					if (nsIdx != -1)
					{
						int typeIdx = corpus.getTypeOfNamespace(nsIdx, type.LocalPart);
						// The cast target must be an atomic simple type. Anything else falls
						// through to NOT_ATOMICTYPE at the current token.
						if (typeIdx != -1 && corpus.getNodeType(typeIdx) == SchemaCorpus.SIMPLE_TYPE_NODE
							&& corpus.getVarietyOfSimpleType(typeIdx) == SchemaCorpus.ATOMIC_SIMPLE_TYPE)
						{
							next();
							bool nillable = false;
							if (currentToken == T_QUEST)
							{
								next();
								nillable = true;
							}
							int primTypeIdx = corpus.getPrimitiveTypeOfAtomicSimpleType(typeIdx);
							// A string literal cast to a QName-based type is resolved at parse
							// time through the prefix map and becomes a constant LiteralQNameExpr.
							// Other operands are cast at evaluation time.
							if (primTypeIdx != -1 && corpus.getSerialOfType(primTypeIdx) == XPathPrimitiveType.QNAME && expr is LiteralExpr)
							{
								LiteralExpr lexpr = (LiteralExpr)expr;
								Name name = expandLiteralQName(lexpr.constantValue().StringValue, tokenStartIndex);
								AtomicQNameValue qname;
								try
								{
									qname = new AtomicQNameValue(corpus, typeIdx, name);
								}
								catch (XPathException e)
								{
									// Rewraps the failure as UNACCEPTABLE_QNAME, keeping the cause
									// and its QName value for the caller.
									XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_QNAME, new String[] { e.Message }, currentTokenStartIndex);
									xpe.setException(e);
									xpe.setQNameValue(e.QNameValue);
									throw xpe;
								}
								return new LiteralQNameExpr(qname);
							}
							return new CastExpr(expr.makeItemIteratorExpr(), corpus, nsIdx, typeIdx,
												nillable, false);
						}
					}
				}
				throw new XPathParseException(XPathException.NOT_ATOMICTYPE, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			}
			return expr;
		}

		/// <summary>
		/// Recurses, so signs stack: "--3" becomes Minus(Minus(3)). The operand is a path
		/// expression, so a sign binds tighter than cast.
		/// </summary>
		private ConvertibleExpr parseUnaryExpr()
		{
			switch (currentToken)
			{
				case T_PLUS:
				{
					next();
					ConvertibleExpr operand = parseUnaryExpr();
					return new ArithmeticExpr(unaryPlusOperator, operand.makeItemIteratorExpr());
				}
				case T_MINUS:
				{
					next();
					ConvertibleExpr operand = parseUnaryExpr();
					return new ArithmeticExpr(unaryMinusOperator, operand.makeItemIteratorExpr());
				}
				default:
					return parsePathExpr();
			}
		}

		/// <summary>
		/// A "/" with no following step is RootExpr over the self axis, meaning the root itself.
		/// "/" followed by a step applies the relative path from the root. "//x" becomes root, then
		/// descendant-or-self, then x.
		/// </summary>
		private ConvertibleExpr parsePathExpr()
		{
			if (currentToken == T_SLASH)
			{
				next();
				if (tokenStartsStep())
					return new RootExpr(parseRelativeLocationPath());
				return new RootExpr(selfAxis);
			}
			if (currentToken == T_SLASHSLASH)
			{
				next();
				return new RootExpr(descendantOrSelfAxis.compose(parseRelativeLocationPath()));
			}
			return parseRelativeLocationPath();
		}

		/// <summary>
		/// Each bracket wraps the previous result, so "$s[1][2]" filters the output of "$s[1]".
		/// Predicates here are turned into boolean form, unlike step predicates.
		/// </summary>
		private ConvertibleExpr parseFilterExpr()
		{
			ConvertibleExpr primaryExpr = parsePrimaryExpr();
			while (currentToken == T_LSQB)
			{
				next();
				ConvertibleExpr predExpr = parseExpr();
				expectRsqb();
				ConvertibleItemIteratorExpr lhsExpr = primaryExpr.makeItemIteratorExpr();
				ItemIteratorExpr rhsExpr = predExpr.makeItemIteratorExpr();
				primaryExpr = new FilterExpr(lhsExpr, new PredicateExpr(rhsExpr).makeBooleanExpr());
			}
			return primaryExpr;
		}

		/// <summary>
		/// Paths nest to the right: "a/b/c" becomes a.compose(b.compose(c)). "a//b" inserts
		/// descendantOrSelfAxis before the rest.
		/// </summary>
		private ConvertibleExpr parseRelativeLocationPath()
		{
			ConvertibleExpr pathExpr = parseStep();
			if (currentToken == T_SLASH)
			{
				next();
				pathExpr = pathExpr.makeItemIteratorExpr().compose(parseRelativeLocationPath());
			}
			else if (currentToken == T_SLASHSLASH)
			{
				next();
				pathExpr = pathExpr.makeItemIteratorExpr()
					.compose(descendantOrSelfAxis.compose(parseRelativeLocationPath()));
			}
			return pathExpr;
		}

		private ConvertibleExpr parseStep()
		{
			switch (currentToken)
			{
				case T_AXIS:
					// The axis name is checked before next(), because next() replaces
					// currentTokenValue.
					AxisExpr axis = (AxisExpr) axisTable[currentTokenValue];
					if (axis == null)
						throw new XPathParseException(XPathException.UNKNOWN_AXIS, new string[] { currentTokenValue },
													  currentTokenStartIndex);
					bool isAttributeAxis = currentTokenValue.Equals("attribute");
					next();
					return parsePredicates(axis, parseNodeTest(isAttributeAxis));
				// ".." returns the bare parent axis without reading a node test, so no predicates
				// are consumed after it here.
				case T_DOTDOT:
					next();
					return parentAxis;
				case T_AT:
					next();
					return parsePredicates(attributeAxis, parseNodeTest(true));
				case T_DOT:
					break;
				default:
					// A token that can begin a name or kind test is an abbreviated child step.
					// Anything else is parsed as a primary expression with its predicates.
					if (tokenStartsNodeTest())
						return parsePredicates(childAxis, parseNodeTest(false));
					else
						return parseFilterExpr();
			}
			next();
			return contextItemExpr;
		}

		/// <summary>
		/// A null node test, which only comes from "@*" or "attribute::*", leaves the bare axis
		/// unfiltered. The final expression goes through axis.makeDocumentOrderExpr.
		/// </summary>
		private ConvertibleItemIteratorExpr parsePredicates(AxisExpr axis, Pattern nodeTest)
		{
			ConvertibleItemIteratorExpr e = axis;
			if (nodeTest != null)
				e = new NodeTestExpr(axis, nodeTest);
			while (currentToken == T_LSQB) 
			{
				next();
				ConvertibleExpr predExpr = parseExpr();
				expectRsqb();
				e = new FilterExpr(e, new PredicateExpr(predExpr.makeItemIteratorExpr()));
			}
			return axis.makeDocumentOrderExpr(e);
		}

		/// <summary>
		/// The PI, comment, text, node and schema tests consume their own ")" and return directly.
		/// The other cases fall through to the final next(), which consumes the name, "*",
		/// namespace token, or the ")" of element(...).
		/// </summary>
		private PathPatternBase parseNodeTest(bool isAttributeAxis)
		{
			PathPatternBase pattern = null;

			switch (currentToken)
			{
				case T_NAME:
					if (isAttributeAxis)
						pattern = new AttributeTest(expandAttrQName());
					else
						pattern = new ElementTest(expandElemQName());
					break;
				case T_MULT:
					if (isAttributeAxis)
						pattern = null;
					else
						pattern = new NodeTypeTest(Pattern.ELEMENT);
					break;
				case T_NAMESPACE:
					if (isAttributeAxis)
						pattern = new NamespaceAttributeTest(expandPrefix());
					else
						pattern = new NamespaceElementTest(expandPrefix());
					break;
				case T_PI:
					next();
					if (currentToken == T_LITERAL)
					{
						pattern = new ProcessingInstructionTest(expandAttrQName());
						next();
					}
					else
						pattern = new NodeTypeTest(Pattern.PROCESSING_INSTRUCTION);
					expectRpar();
					return pattern;
				case T_COMMENT:
					next();
					expectRpar();
					return new NodeTypeTest(Pattern.COMMENT);
				case T_TEXT:
					next();
					expectRpar();
					return new NodeTypeTest(Pattern.TEXT);
				case T_NODE:
					next();
					expectRpar();
					// node() on the attribute axis becomes an attribute-type test instead of a
					// general node test.
					if (isAttributeAxis)
						return new NodeTypeTest(Pattern.ATTRIBUTE);
					else
						return new NodeTypeTest(Pattern.NODE);
				case T_SCHEMA_ELEMENT:
					next();
					if (currentToken == T_NAME)
					{
						string tokenValue = currentTokenValue;
						int tokenStartIndex = currentTokenStartIndex;
						Name elem = expandElemQName();
						next();
						expectRpar();
						int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), elem.Namespace);
						if (nsIdx != -1)
						{
							int eIdx = corpus.getElemOfNamespace(nsIdx, elem.LocalPart);
							if (eIdx != -1)
								return new SchemaElementTest(corpus, nsIdx, eIdx);
						}
						throw new XPathParseException(XPathException.ELEMENT_NAME_NOT_FOUND, new string[] { tokenValue },
													  tokenStartIndex);
					}
					throw new XPathParseException(XPathException.NAME_REQUIRED, new string[] { currentTokenValue },
												  currentTokenStartIndex);
				case T_SCHEMA_ATTRIBUTE:
					next();
					if (currentToken == T_NAME)
					{
						string tokenValue = currentTokenValue;
						int tokenStartIndex = currentTokenStartIndex;
						Name attr = expandAttrQName();
						next();
						expectRpar();
						int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), attr.Namespace);
						if (nsIdx != -1)
						{
							int aIdx = corpus.getAttrOfNamespace(nsIdx, attr.LocalPart);
							if (aIdx != -1)
								return new SchemaAttributeTest(corpus, nsIdx, aIdx);
						}
						throw new XPathParseException(XPathException.ATTR_NAME_NOT_FOUND, new string[] { tokenValue },
													  tokenStartIndex);
					}
					throw new XPathParseException(XPathException.NOT_NAME_TOKEN, new string[] { currentTokenValue },
												  currentTokenStartIndex);
				// The step form of element(...). The ")" is left current for the final next(). A
				// type in an unknown namespace leaves pattern null, giving NOT_ELEMENTTEST, while
				// an unknown type in a known namespace gives TYPE_NAME_NOT_FOUND.
				case T_ELEMENT:
					next();
					if (currentToken == T_RPAR)
						pattern = new ElementTest();
					else if (currentToken == T_NAME || currentToken == T_MULT)
					{
						Name name = null;
						if (currentToken == T_NAME)
							name = expandElemQName();
						next();
						if (currentToken == T_RPAR)
						{
							pattern = new ElementTest(name);
						}
						else if (currentToken == T_COMMA)
						{
							next();
							if (currentToken == T_NAME)
							{
								Name type = expandElemQName();
								int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), type.Namespace);
								if (nsIdx != -1)
								{
									int typeIdx = corpus.getTypeOfNamespace(nsIdx, type.LocalPart);
									if (typeIdx != -1)
									{
										bool nillable = false;
										next();
										if (currentToken == T_QUEST)
										{
											nillable = true;
											next();
										}
										if (currentToken == T_RPAR)
											pattern = new ElementTest(name, corpus, typeIdx, nillable);
									}
									else
										throw new XPathParseException(XPathException.TYPE_NAME_NOT_FOUND,
																	  new string[] { currentTokenValue },
																	  currentTokenStartIndex);
								}
							}
						}
					}
					if (pattern == null)
						throw new XPathParseException(XPathException.NOT_ELEMENTTEST, new string[] { currentTokenValue },
													  currentTokenStartIndex);
					break;
				default:
					throw new XPathParseException(XPathException.NOT_SYMBOL, new string[] { currentTokenValue },
												  currentTokenStartIndex);
			}
			next();
			return pattern;
		}

		/// <summary>
		/// Passes recognizeOperator to next() for the token after ")". The error carries no
		/// arguments, unlike the overload below.
		/// </summary>
		private void expectRpar(bool recognizeOperator)
		{
			if (currentToken != T_RPAR)
				throw new XPathParseException(XPathException.RPAR_REQUIRED, new string[0], currentTokenStartIndex);
			next(recognizeOperator);
		}

		private void expectRpar()
		{
			if (currentToken != T_RPAR)
				throw new XPathParseException(XPathException.RPAR_REQUIRED, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
		}

		private void expectRsqb()
		{
			if (currentToken != T_RSQB)
				throw new XPathParseException(XPathException.RSQB_REQUIRED, new string[] { currentTokenValue },
											  currentTokenStartIndex);
			next();
		}

		/// <summary>
		/// Cases that break have a single-token primary, which the final next() consumes. Cases
		/// that return have already advanced past everything they read.
		/// </summary>
		private ConvertibleExpr parsePrimaryExpr()
		{
			ConvertibleExpr expr;
			switch (currentToken)
			{
				case T_VAR:
					Name varName = expandVariableQName();
					// The reference node is built either way. Whether the name is on the variable
					// stack only affects which role the sink receives.
					expr = new LocalVariableRefExpr(varName);
					if (qnameSink != null)
					{
						if (variables.Contains(varName))
							qnameSink.qname(ExprQNameSink_Fields.ROLE_LOCAL_VARIABLE_REF, varName, currentTokenStartIndex);
						else
							qnameSink.qname(ExprQNameSink_Fields.ROLE_GLOBAL_VARIABLE_REF, varName, currentTokenStartIndex);
					}
					break;
				case T_LPAR:
					next();
					// "()" is the empty sequence, NullItemSequenceExpr.Instance. Otherwise the
					// contents form a full Expr, so commas are allowed inside.
					if (currentToken == T_RPAR)
					{
						next();
						expr = NullItemSequenceExpr.Instance;
					}
					else
					{
						expr = parseExpr();
						expectRpar();
					}
					return expr;
				case T_LITERAL:
					expr = new LiteralExpr(currentTokenValue);
					break;
				// A number that valueOf rejects is reported as an overflow or underflow error for
				// that literal type, with the literal text.
				case T_DOUBLE:
					try
					{
						expr = new NumberConstantExpr(AtomicDoubleValue.valueOf(currentTokenValue));
					}
					catch (XPathException)
					{
						throw new XPathParseException(XPathException.DOUBLE_OVERFLOW_UNDERFLOW,
													  new string[] { currentTokenValue }, currentTokenStartIndex);
					}
					break;
				case T_INTEGER:
					try
					{
						expr = new NumberConstantExpr(AtomicIntegerValue.valueOf(currentTokenValue));
					}
					catch (XPathException)
					{
						throw new XPathParseException(XPathException.INTEGER_OVERFLOW_UNDERFLOW,
													  new string[] { currentTokenValue }, currentTokenStartIndex);
					}
					break;
				case T_DECIMAL:
					try
					{
						expr = new NumberConstantExpr(AtomicDecimalValue.valueOf(currentTokenValue));
					}
					catch (XPathException)
					{
						throw new XPathParseException(XPathException.DECIMAL_OVERFLOW_UNDERFLOW,
													  new string[] { currentTokenValue }, currentTokenStartIndex);
					}
					break;
				case T_DOT:
					next();
					return contextItemExpr;
				case T_FUNCTION_NAME:
				case T_EXTENSION_FUNCTION_NAME:
					Name fname = expandFunctionName();
					// Reported before next(), so the sink gets the function name's own start
					// index.
					if (qnameSink != null)
						qnameSink.qname(ExprQNameSink_Fields.ROLE_FUNCTION, fname, currentTokenStartIndex);
					next();
					// If the function name resolves in schema 0 to a type whose primitive is
					// QName, its argument must be a string literal, expanded now into a
					// LiteralQNameExpr. The only other accepted argument is another such
					// QName-typed constructor name.
					int nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), fname.Namespace);
					if (nsIdx != -1)
					{
						int typeIdx = corpus.getTypeOfNamespace(nsIdx, fname.LocalPart);
						if (typeIdx != -1)
						{
							int primTypeIdx = corpus.getPrimitiveTypeOfAtomicSimpleType(typeIdx);
							if (primTypeIdx != -1 && corpus.getSerialOfType(primTypeIdx) == XPathPrimitiveType.QNAME)
							{
								if (currentToken == T_LITERAL)
								{
									Name name = expandLiteralQName();
									AtomicQNameValue qname;
									try
									{
										qname = new AtomicQNameValue(corpus, typeIdx, name);
									}
									catch (XPathException e)
									{
										XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_QNAME, new String[] { e.Message }, currentTokenStartIndex);
										xpe.setException(e);
										xpe.setQNameValue(e.QNameValue);
										throw xpe;
									}
									next();
									expectRpar();
									return new LiteralQNameExpr(qname);
								}
								if (currentToken == T_EXTENSION_FUNCTION_NAME)
								{
									fname = expandFunctionName();
									nsIdx = corpus.getNamespaceOfSchema(corpus.getSchema(0), fname.Namespace);
									if (nsIdx != -1)
									{
										typeIdx = corpus.getTypeOfNamespace(nsIdx, fname.LocalPart);
										if (typeIdx != -1)
										{
											primTypeIdx = corpus.getPrimitiveTypeOfAtomicSimpleType(typeIdx);
											if (primTypeIdx != -1 && corpus.getSerialOfType(primTypeIdx) == XPathPrimitiveType.QNAME)
												return new ExtensionFunctionCallExpr(fname, parseArgs());
										}
									}
								}
								// Anything else as the argument of a QName-typed constructor gives
								// NOT_LITERAL.
								throw new XPathParseException(XPathException.NOT_LITERAL, null,
															  currentTokenStartIndex);
							}
						}
					}
					// Every other name, from either token kind, becomes an
					// ExtensionFunctionCallExpr over the parsed arguments.
					return new ExtensionFunctionCallExpr(fname, parseArgs());
				default:
					throw new XPathParseException(XPathException.NOT_PRIMARYEXPR, new string[] { currentTokenValue },
												  currentTokenStartIndex);
			}
			next();
			return expr;
		}

		/// <summary>
		/// Parses from the first argument token up to and including ")". Each argument is an
		/// ExprSingle, so "f(a, b)" gives [a, b] and "f()" gives an empty array. The array grows by
		/// one copy per comma.
		/// </summary>
		private ConvertibleExpr[] parseArgs()
		{
			if (currentToken == T_RPAR)
			{
				next();
				return new ConvertibleExpr[0];
			}

			ConvertibleExpr[] convertibleExprs = new ConvertibleExpr[1];
			for (;;)
			{
				convertibleExprs[convertibleExprs.Length-1] = parseSingle();
				if (currentToken != T_COMMA)
					break;
				next();
				// append a new element
				ConvertibleExpr[] tmp = convertibleExprs;
				convertibleExprs = new ConvertibleExpr[tmp.Length+1];
				Array.Copy(tmp, 0, convertibleExprs, 0, tmp.Length);
			}
			expectRpar();
			return convertibleExprs;
		}

		/// <summary>
		/// Decides in parseStep whether a token begins an abbreviated child step or a filter
		/// expression.
		/// </summary>
		private bool tokenStartsNodeTest()
		{
			switch (currentToken)
			{
				case T_NAME:
				case T_MULT:
				case T_NAMESPACE:
				case T_PI:
				case T_COMMENT:
				case T_TEXT:
				case T_NODE:
				case T_SCHEMA_ELEMENT:
				case T_SCHEMA_ATTRIBUTE:
				case T_ELEMENT:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Used after a leading "/": with end of input or an operator next, there is no relative
		/// path and the root alone is returned.
		/// </summary>
		private bool tokenStartsStep()
		{
			switch (currentToken)
			{
				case T_DOT:
				case T_DOTDOT:
				case T_AT:
				case T_AXIS:
					return true;
				default:
					return tokenStartsNodeTest();
			}
		}

		private Name expandElemQName()
		{
			return expandElemQName(currentTokenValue);
		}

		/// <summary>
		/// Rewraps prefix-map failures as UNACCEPTABLE_ELEMENTNAME with the token text and start
		/// index, keeping the original as the cause. The other expand helpers follow the same
		/// pattern with their own error codes.
		/// </summary>
		private Name expandElemQName(string tokenValue)
		{
			try
			{
				return prefixMap != null ? prefixMap.expandElementTypeName(tokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_ELEMENTNAME, new string[] { tokenValue },
																  currentTokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		private Name expandAttrQName()
		{
			try
			{
				return prefixMap != null ? prefixMap.expandAttributeName(currentTokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_ATTRIBUTENAME, new string[] { currentTokenValue },
																  currentTokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		private Name expandFunctionName()
		{
			try
			{
				return prefixMap != null ? prefixMap.expandFunctionName(currentTokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_FUNCTIONNAME, new string[] { currentTokenValue }, currentTokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		private Name expandLiteralQName()
		{
			return expandLiteralQName(currentTokenValue, currentTokenStartIndex);
		}

		/// <summary>
		/// Takes an explicit index, so the cast path can report the position of the operand saved
		/// earlier instead of the current token.
		/// </summary>
		private Name expandLiteralQName(string tokenValue, int tokenStartIndex)
		{
			try
			{
				return prefixMap != null ? prefixMap.expandElementTypeName(tokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_LITERAL, new string[] { tokenValue }, tokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		/// <summary>
		/// Type names are expanded with the same element/type rule as element names.
		/// </summary>
		private Name expandTypeQName()
		{
			try
			{
				return prefixMap != null ? prefixMap.expandElementTypeName(currentTokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_TYPENAME, new string[] { currentTokenValue }, currentTokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		/// <summary>
		/// Variable names are also expanded with the element/type rule. Failures are reported as
		/// UNACCEPTABLE_VARIABLENAME.
		/// </summary>
		private Name expandVariableQName()
		{
			try
			{
				return prefixMap != null ? prefixMap.expandElementTypeName(currentTokenValue) : null;
			}
			catch (XPathException e)
			{
				XPathParseException xpe = new XPathParseException(XPathException.UNACCEPTABLE_VARIABLENAME, new string[] { currentTokenValue }, currentTokenStartIndex);
				xpe.setException(e);
				throw xpe;
			}
		}

		/// <summary>
		/// Returns the namespace URI bound to the prefix in the current token. A prefix with no
		/// binding throws UNDECLARED_PREFIX rather than returning null.
		/// </summary>
		private string expandPrefix()
		{
			if (prefixMap == null)
				return null;
			string nsuri = prefixMap.getNamespace(currentTokenValue);
			if (nsuri == null)
				throw new XPathParseException(XPathException.UNDECLARED_PREFIX, new string[] { currentTokenValue }, currentTokenStartIndex);
			return nsuri;
		}
	}
}
