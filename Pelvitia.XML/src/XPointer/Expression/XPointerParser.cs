/*
 * Builds an Expression tree from an XPointer/XPath expression string by precedence climbing over
 * tokens read from one XPathTokenizer. parse loads the string and calls createExpression, which
 * hands each token to createSeparator, createAxis, createOperator, createFunction or
 * createImmediate. Each of these consumes its construct and leaves the tokenizer on the token
 * after it, and createExpression keeps folding while that token binds tighter than its caller's
 * priority. All methods share the tokenizer position and the one-shot notGetNextID flag: a caller
 * that has already advanced onto the first token of a subexpression sets the flag so the next
 * createExpression call starts on that token instead of skipping it. Prefixes resolve through the
 * variable manager's namespace binding map, and the errors the parser detects are raised as
 * XPointerException carrying a kind constant and a message code.
 */
namespace Pelvitia.XML.XPointer.Expression {

    using System;
    using System.Xml;
    using System.Collections;

    using Pelvitia.XML.XLink.Processor;
    using Pelvitia.XML.XPointer;
    using Pelvitia.XML.XPointer.Processor;
    using Pelvitia.XML.XPointer.XPath;
    using Pelvitia.XML.XPointer.Util;
   
    /// <summary>
    ///    The outer class of the parser.
    /// </summary>
    internal class XPointerParser {

        /* Exception kinds. */
        private const short EXCEPTION_FATAL = 0;
        /// <summary>
        /// Kinds passed as the first XPointerException argument: fatal for token sequences the
        /// tokenizer should not produce and for number parse failures, syntax for malformed input,
        /// semantic for well-formed input of the wrong result type or with an unbound prefix.
        /// </summary>
        private const short EXCEPTION_SYNTAX = 1;
        private const short EXCEPTION_SEMANTIC = 2;

        /* Message codes. */
        private const int INTERNAL_ERROR = 0;
        /// <summary>
        /// Only the code travels in the exception, sometimes with the offending token text or
        /// prefix. Several values coincide with token ids below (4097 is also FUNC_LAST_ID), which
        /// does not matter because codes and token ids are never compared with each other.
        /// </summary>
        private const int ILLEGAL_TOKEN_APPEARS = 4097;
        private const int UNEXPECTED_IMMEDIATE = 4098;
        private const int ILLEGAL_LOCATION_STEP = 4099;
        private const int UNDEFINED_PREFIX = 4110;
        private const int NO_TOKEN_AFTER = 4113;
        private const int NO_OPERATED_WORD = 8193;
        private const int MISSING_OPERATOR = 8194;
        private const int MANY_ARGUMENTS = 8197;
        private const int RIGHT_PAREN_EXPECTED = 8199;
        private const int FEW_ARGUMENTS = 8200;
        private const int NOT_NODE_TEST = 8201;
        private const int NOT_RESULT_SET_TYPE = 8205;
        private const int CLOSING_BRACKET_IS_NOT_MATCH = 8206;
        private const int UNIMPLEMENTED_VARIABLE = 8218;
        private const int ALLOW_TOO_FEW_ARGUMENTS = 8229;

        /* Priorities. */
        private const int END_PRIORITY = 0;
        /// <summary>
        /// Returned by getTokenPriority for every token that is not an operator or closer. It is
        /// above every operator priority, and callers pass at most 9, so such a token never ends a
        /// createExpression loop and is handed to a creator together with the left expression built
        /// so far.
        /// </summary>
        private const int MINIMUM_PRIORITY = 10;

        /* Tokens. */
        private const int END_ID = 0;
        /// <summary>
        /// These ids are compared with the tokenizer's CurrentTokenID, NextTokenID and
        /// PreviousTokenID and classified by the XPathTokenSet predicates, so they must match the
        /// ids the tokenizer emits.
        /// </summary>
        private const int LEFT_PAREN_ID = 257;
        private const int RIGHT_PAREN_ID = 258;
        private const int LEFT_BRACKET_ID = 259;
        private const int RIGHT_BRACKET_ID = 260;
        private const int DOT_ID = 261;
        private const int DOT_DOT_ID = 262;
        private const int AT_ID = 263;
        private const int COMMA_ID = 264;
        private const int COLON_COLON_ID = 265;
        private const int QNAME_ID = 514;
        private const int EXPANDED_NAME_ID = 515;
        private const int ASTERISK_ID = 720;
        private const int NODE_TYPE_COMMENT_OPENPAREN_ID = 1025;
        private const int NODE_TYPE_TEXT_OPENPAREN_ID = 1026;
        private const int NODE_TYPE_PROCESSING_INSTRUCTION_OPENPAREN_ID = 1027;
        private const int NODE_TYPE_NODE_OPENPAREN_ID = 1028;
        private const int NODE_TYPE_POINT_OPENPAREN_ID = 1029;
        private const int NODE_TYPE_RANGE_OPENPAREN_ID = 1234;
        private const int LANGOKET_AND_ID = 2049;
        private const int LANGOKET_OR_ID = 2050;
        private const int LANGOKET_MOD_ID = 2051;
        private const int LANGOKET_DIV_ID = 2052;
        private const int SLASH_ID = 2054;
        private const int SLASH_SLASH_ID = 2055;
        private const int LANGOKET_UNION_ID = 2056;
        private const int LANGOKET_PLUS_ID = 2057;
        private const int LANGOKET_MINUS_ID = 2058;
        private const int LANGOKET_UNARY_MINUS_ID = 2059;
        private const int LANGOKET_EQUAL_ID = 2060;
        private const int LANGOKET_NOT_EQUAL_ID = 2061;
        private const int LANGOKET_LESS_THAN_ID = 2062;
        private const int LANGOKET_LESS_EQUAL_ID = 2063;
        private const int LANGOKET_GREATER_THAN_ID = 2064;
        private const int LANGOKET_GREATER_EQUAL_ID = 2065;
        private const int LANGOKET_MULTIPLY_ID = 2256;
        /// <summary>
        /// Function-name ids: createFunction maps each one to its Func class, and a function id
        /// with no case there becomes an internal error.
        /// </summary>
        private const int FUNC_LAST_ID = 4097;
        private const int FUNC_POSITION_ID = 4098;
        private const int FUNC_COUNT_ID = 4099;
        private const int FUNC_ID_ID = 4100;
        private const int FUNC_LOCAL_NAME_ID = 4101;
        private const int FUNC_NAMESPACE_URI_ID = 4102;
        private const int FUNC_NAME_ID = 4103;
        private const int FUNC_STRING_ID = 4104;
        private const int FUNC_CONCAT_ID = 4105;
        private const int FUNC_STARTS_WITH_ID = 4106;
        private const int FUNC_CONTAINS_ID = 4107;
        private const int FUNC_SUBSTRING_BEFORE_ID = 4108;
        private const int FUNC_SUBSTRING_AFTER_ID = 4109;
        private const int FUNC_SUBSTRING_ID = 4110;
        private const int FUNC_STRING_LENGTH_ID = 4111;
        private const int FUNC_NORMALIZE_SPACE_ID = 4112;
        private const int FUNC_TRANSLATE_ID = 4113;
        private const int FUNC_BOOLEAN_ID = 4114;
        private const int FUNC_NOT_ID = 4115;
        private const int FUNC_TRUE_ID = 4116;
        private const int FUNC_FALSE_ID = 4117;
        private const int FUNC_LANG_ID = 4118;
        private const int FUNC_NUMBER_ID = 4119;
        private const int FUNC_SUM_ID = 4120;
        private const int FUNC_FLOOR_ID = 4121;
        private const int FUNC_CEILING_ID = 4122;
        private const int FUNC_ROUND_ID = 4123;
        private const int FUNC_RANGE_TO_ID = 4145;
        private const int FUNC_STRING_RANGE_ID = 4146;
        private const int FUNC_RANGE_INSIDE_ID = 4147;
        private const int FUNC_START_POINT_ID = 4148;
        private const int FUNC_END_POINT_ID = 4149;
        private const int FUNC_HERE_ID = 4150;
        private const int FUNC_ORIGIN_ID = 4151;
        private const int FUNC_RANGE_ID = 4306;
        /// <summary>
        /// Axis-name ids: createAxis uses the token itself as the axis. A bare name test or
        /// node-type token defaults to CHILD_ID.
        /// </summary>
        private const int ANCESTOR_ID = 8193;
        private const int ANCESTOR_OR_SELF_ID = 8194;
        private const int ATTRIBUTE_ID = 8195;
        private const int CHILD_ID = 8196;
        private const int DESCENDANT_ID = 8197;
        private const int DESCENDANT_OR_SELF_ID = 8198;
        private const int FOLLOWING_ID = 8199;
        private const int FOLLOWING_SIBLING_ID = 8200;
        private const int NAMESPACE_ID = 8201;
        private const int PARENT_ID = 8202;
        private const int PRECEDING_ID = 8203;
        private const int PRECEDING_SIBLING_ID = 8204;
        private const int SELF_ID = 8205;
        /// <summary>
        /// Immediate ids handled by createImmediate. A variable token is recognised but always
        /// rejected.
        /// </summary>
        private const int LITERAL_ID = 16385;
        private const int NUMBER_ID = 16386;
        private const int VARIABLE_ID = 16387;

        /* Node types of node tests. */
        private const short NODE_TYPE_TEXT = 3;
        /// <summary>
        /// Node-type codes handed to LTestNodeType. 3, 7 and 8 equal the System.Xml.XmlNodeType
        /// values Text, ProcessingInstruction and Comment, while 19, -1 and -2 are not members of
        /// that enum and mark node(), point() and range() tests.
        /// </summary>
        private const short NODE_TYPE_PROCESSING_INSTRUCTION = 7;
        private const short NODE_TYPE_COMMENT = 8;
        private const short NODE_TYPE_NODE = 19;
        private const short NODE_TYPE_POINT = -1;
        private const short NODE_TYPE_RANGE = -2;

        /// <summary>
        ///    Lexical analyzer.
        /// </summary>
        protected internal Pelvitia.XML.XPointer.XPath.XPathTokenizer tokenizer;
        
        /// <summary>
        ///    Variable management class.
        /// </summary>
        protected internal VariableManager variableManager;

        /// <summary>
        ///    XLinkProperties that is common to the XLink instance.
        /// </summary>
        protected internal Pelvitia.XML.XLink.Processor.XLinkProperties properties;

        /// <summary>
        /// Passed, together with properties, to each FuncId built by createFuncId. The constructor
        /// stores it without a null check.
        /// </summary>
        private IdIndexHash idMap;

        /// <summary>
        ///    XLinkProperties setting.
        /// </summary>
        internal XLink.Processor.XLinkProperties Properties {
            // Replaces the properties given to the constructor. Only FuncId objects built after
            // the change see the new value, because createFuncId reads the field when it builds
            // each one.
            set { properties = value; }
        }

        /// <summary>
        /// Read and cleared by the next createExpression call. It is set right after a caller has
        /// advanced onto the first token of an argument or right-hand side, and each setter calls
        /// createExpression immediately, so the flag never outlives one call.
        /// </summary>
        private bool notGetNextID = false;
        /// <summary>
        ///    Construction.
        /// </summary>
        internal XPointerParser(VariableManager variableManager, Pelvitia.XML.XLink.Processor.XLinkProperties properties, IdIndexHash idMap) {
            // Each parser owns one tokenizer. parse reloads it with a new pattern, so one instance
            // can parse several strings in turn, but not several at once, since all methods share
            // its position.
            tokenizer = new Pelvitia.XML.XPointer.XPath.XPathTokenizer();
            // Only the variable manager is required, because createLocationTest and
            // createExpandedName resolve prefixes through its NamespaceBindingMap. properties and
            // idMap are stored as given and only passed on to FuncId.
            if (null == variableManager) {
                /* INTERNAL_ERROR */
                throw new XPointerException(EXCEPTION_FATAL, INTERNAL_ERROR);
            }
            this.variableManager = variableManager;
            this.properties = properties;
            this.idMap = idMap;
        }


        /// <summary>
        ///    Parsing XPointer expression.
        /// </summary>
        internal virtual Expression parse( string expressionString) {

            // The flag is clear here, so the first createExpression call advances onto the first
            // token of the new pattern.
            tokenizer.PatternString = expressionString;
            Expression result = createExpression(END_PRIORITY);
            // The top-level call stops at END or at a closer of priority 0. A stray ')', ']' or
            // ',' therefore lands here and is rejected: "a)" parses a, stops on ')' and fails with
            // that token's text.
            int currentTokenID = tokenizer.CurrentTokenID;
            if ( END_ID != currentTokenID) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ILLEGAL_TOKEN_APPEARS,
                                                 tokenizer.CurrentTokenString);
            }
            return result;
        }


        /// <summary>
        ///    Create expression up to the given priority.
        /// </summary>
        protected internal virtual Expression createExpression(int tokenPriority)
            {
            // Unless a caller has already advanced onto the first token, step past the token that
            // introduced this subexpression, such as the operator, '(' or '['. The returned id is
            // not kept because CurrentTokenID is read next.
            int nextTokenID;
            if (notGetNextID)
                notGetNextID = false;
            else
                nextTokenID = tokenizer.NextTokenID;
            int currentTokenID = tokenizer.CurrentTokenID;
            // The left expression built so far. Operators extend it, while steps, function calls,
            // literals and '(' require it to be null, so two operands side by side are an error.
            Expression result = null;

            // After each construct the loop continues only while the current token binds tighter
            // than tokenPriority. For "1 + 2 * 3" at priority 0: 1 is read; '+' (5) > 0, so
            // createOperator parses its right side at 5; there 2 is read and '*' (6) > 5 folds 2 *
            // 3 first, giving 1 + (2 * 3). For "1 - 2 - 3" the inner call at 5 stops on the second
            // '-' because 5 >= 5, giving (1 - 2) - 3.
            while ( (END_ID != currentTokenID) ) {
                if ( XPathTokenSet.isSeparatorID(currentTokenID)) {
                    result = createSeparator(result);
                } else if ( XPathTokenSet.isNameTestID(currentTokenID)) {
                    result = createAxis(result);
                } else if ( XPathTokenSet.isNodeTypeID(currentTokenID)) {
                    result = createAxis(result);
                } else if ( XPathTokenSet.isOperatorID(currentTokenID)) {
                    result = createOperator(result);
                } else if ( XPathTokenSet.isFunctionNameID(currentTokenID)) {
                    result = createFunction(result);
                } else if ( XPathTokenSet.isAxisNameID(currentTokenID)) {
                    result = createAxis(result);
                } else if ( XPathTokenSet.isImmediateID(currentTokenID)) {
                    result = createImmediate(result);
                } else {
                    // A token that fits no class stops the parse, with its own text in the
                    // exception.
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     ILLEGAL_TOKEN_APPEARS,
                                                     tokenizer.CurrentTokenString);
                }
                currentTokenID = tokenizer.CurrentTokenID;
                // The check runs only after a construct is built, so a call that starts on any
                // token other than END consumes at least one construct before it returns. Closers,
                // at priority 0, always stop it; END ends the while condition instead.
                if ( tokenPriority >= getTokenPriority(currentTokenID) ) {
                    break;
                }
            }
            // Null when the call started on END, as in "1 +", which testRightExpression turns into
            // NO_TOKEN_AFTER. It is also null when a closer directly after '/' was accepted as
            // empty.
            return result;
        }



        /// <summary>
        ///    Get priority of the token.
        /// </summary>
        protected internal virtual int getTokenPriority(int tokenID) {
            // Larger numbers bind tighter. Closers share END_PRIORITY, so every nested call stops
            // on them whatever priority it was given, leaving the closer for the construct that
            // opened the group. Because '/' and '//' rank highest, "a | b/c" groups as a | (b/c).
            // Because unary minus ranks above '*', "-2 * 3" groups as (-2) * 3.
            switch (tokenID) {
             case RIGHT_PAREN_ID :
             case RIGHT_BRACKET_ID :
             case COMMA_ID :
                 return END_PRIORITY;
            case LANGOKET_OR_ID :
                return 1;
            case LANGOKET_AND_ID :
                return 2;
            case LANGOKET_EQUAL_ID :
            case LANGOKET_NOT_EQUAL_ID :
                 return 3;
            case LANGOKET_LESS_THAN_ID :
            case LANGOKET_LESS_EQUAL_ID :
            case LANGOKET_GREATER_THAN_ID :
            case LANGOKET_GREATER_EQUAL_ID :
                 return 4;
             case LANGOKET_PLUS_ID :
             case LANGOKET_MINUS_ID :
                 return 5;
            case LANGOKET_MULTIPLY_ID :
            case LANGOKET_DIV_ID :
            case LANGOKET_MOD_ID :
                 return 6;
             case LANGOKET_UNARY_MINUS_ID :
                return 7;
            case LANGOKET_UNION_ID :
                 return 8;
            case SLASH_ID :
            case SLASH_SLASH_ID :
                return 9;
             default:
                 return MINIMUM_PRIORITY;
            }
        }


       /// <summary>
       ///    Create Separator expression.
       /// </summary>
       protected internal virtual Expression createSeparator(Expression expr) {
            int currentTokenID = tokenizer.CurrentTokenID;
            int previousTokenID = tokenizer.PreviousTokenID;
            LocationTest locTest;
            int nextTokenID;

            // Handles '(' and the abbreviated steps '.', '..' and '@', plus closers met where an
            // operand was expected. The opening forms need an empty left side: "a (b)" or "a ."
            // would put two operands side by side and gives MISSING_OPERATOR.
            switch (currentTokenID) {
              case LEFT_PAREN_ID :
                if (null == expr ) {
                    // The nested call steps past '(' and stops on the first closer at priority 0.
                    // Any stop other than ')', such as END in "(1 + 2", gives
                    // RIGHT_PAREN_EXPECTED.
                    expr = createExpression(END_PRIORITY);
                    currentTokenID = tokenizer.CurrentTokenID;
                    if ( RIGHT_PAREN_ID != currentTokenID ) {
                        throw new XPointerException(EXCEPTION_SYNTAX,
                                                         RIGHT_PAREN_EXPECTED);
                    }
                    // Step past ')' so the caller sees the following token. A '[' there filters
                    // the grouped result, which is allowed only for result type 1: "(a | b)[1]"
                    // becomes a FilterExpr holding the union, with predicate 1.
                    nextTokenID = tokenizer.NextTokenID;
                    if ( LEFT_BRACKET_ID == nextTokenID ) {
                        if ( 1 != expr.ResultType ) {
                            throw new XPointerException(EXCEPTION_SEMANTIC,
                                                             NOT_RESULT_SET_TYPE);
                        }
                        expr = new FilterExpr(expr);
                        addPredicates((LocationStep)expr);
                    }
                } else {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     MISSING_OPERATOR);
                }
                break;
              case DOT_ID :
                 if (null == expr ) {
                    // '.' is short for self::node(). The step is built, the tokenizer moves past
                    // the dot, and any predicates that follow are attached.
                    locTest = new LTestNodeType(NODE_TYPE_NODE);
                    expr = new AxisSelf(locTest);
                    nextTokenID = tokenizer.NextTokenID;
                    addPredicates((LocationStep)expr);
                } else {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     MISSING_OPERATOR);
                }
                break;
              case DOT_DOT_ID :
                if (null == expr ) {
                    // '..' is short for parent::node() and is handled like '.'.
                    locTest = new LTestNodeType(NODE_TYPE_NODE);
                    expr = new AxisParent(locTest);
                    nextTokenID = tokenizer.NextTokenID;
                    addPredicates((LocationStep)expr);
                } else {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     MISSING_OPERATOR);
                }
                break;
              case AT_ID :
                 if (null == expr ) {
                    // '@' is short for attribute::. The token after it must be a node test, which
                    // createLocationTest turns into a test with the attribute axis's principal
                    // node type before stepping past it.
                    nextTokenID = tokenizer.NextTokenID;
                    if ( ! XPathTokenSet.isNodeTestID(nextTokenID ) ) {
                        throw new XPointerException(EXCEPTION_SYNTAX,
                                                         NOT_NODE_TEST);
                    }
                    int axisID = ATTRIBUTE_ID;
                    LocationTest loc = createLocationTest(axisID);
                    expr = new AxisAttribute(loc);
                    addPredicates((LocationStep)expr);
                } else {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     MISSING_OPERATOR);
                }
                break;
              case RIGHT_PAREN_ID :
              case LEFT_BRACKET_ID :
              case RIGHT_BRACKET_ID :
              case COMMA_ID :
                // A closer or '[' where an operand was expected is accepted only directly after
                // '/'. It returns null without consuming the token, so a closer then ends
                // createExpression at priority 0. Elsewhere, as in "()", it is an illegal token.
                if (SLASH_ID == previousTokenID) {
                    expr = null;
                    break;
                }
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ILLEGAL_TOKEN_APPEARS,
                                                 tokenizer.CurrentTokenString);
              default :
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ILLEGAL_TOKEN_APPEARS,
                                                 tokenizer.CurrentTokenString);
            }

            return expr;
        }


       /// <summary>
       ///    Create Immediate.
       /// </summary>
       protected internal virtual Expression createImmediate(Expression expr) {
            // A literal, number or variable cannot directly follow another operand: "1 2" fails
            // here with UNEXPECTED_IMMEDIATE.
            if ( null != expr ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 UNEXPECTED_IMMEDIATE);
            }

            int nextTokenID;
            switch ( tokenizer.CurrentTokenID ) {
              case LITERAL_ID :
                string strValue = tokenizer.CurrentLiteralTokenString;
                expr = new ExprLiteral(strValue);
                // Step past the literal. A '[' right after it is rejected because a literal cannot
                // be filtered.
                nextTokenID = tokenizer.NextTokenID;
                if ( LEFT_BRACKET_ID == nextTokenID ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                break;
             case NUMBER_ID :
                try {
                    // Double.Parse uses the invariant culture, and a parse failure is reported as an
                    // internal error.
                    double value = Double.Parse(tokenizer.CurrentTokenString, System.Globalization.CultureInfo.InvariantCulture);
                    expr = new ExprNumber(value);
                }
                catch (System.FormatException) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                // Numbers, like literals, take no predicates: "3[1]" fails here with
                // NOT_RESULT_SET_TYPE.
                nextTokenID = tokenizer.NextTokenID;
                if ( LEFT_BRACKET_ID == nextTokenID ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                break;

             case VARIABLE_ID :
                try {
                    // Every variable reference is rejected with UNIMPLEMENTED_VARIABLE, carrying
                    // the token text after its first character. The catch clauses only turn a
                    // failing Substring on an empty token into an internal error.
                    string variableName = tokenizer.CurrentTokenString.Substring(1);
                    /* Because unimplemented here */
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     UNIMPLEMENTED_VARIABLE,
                                                     variableName);
                }
                catch ( System.ArgumentOutOfRangeException ) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                catch ( System.IndexOutOfRangeException ) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
             default :
                // isImmediateID accepted a token that none of the three cases handles, which is
                // treated as an internal error.
                throw new XPointerException(EXCEPTION_FATAL,
                                                 INTERNAL_ERROR);
            }
            return expr;
        }


       /// <summary>
       ///    Create its function.
       /// </summary>
       protected internal virtual Expression createFunction(Expression expr) {
            // A call must start an operand, so "a count(b)" gives MISSING_OPERATOR.
            if ( null != expr ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 MISSING_OPERATOR);
            }

            int functionNameID = tokenizer.CurrentTokenID;
            // The tokenizer yields the function name and '(' as separate tokens. Anything but '('
            // after a token classified as a function name is an internal error. From here the
            // current token is '(', and each helper below starts from it.
            if ( LEFT_PAREN_ID != tokenizer.NextTokenID ) {
                throw new XPointerException(EXCEPTION_FATAL,
                                                 INTERNAL_ERROR);
            }

            // The helpers leave the tokenizer on the closing ')' rather than past it. The
            // no-argument functions use testEmptyParenthesis(true), which only checks for ')'
            // after the '(' already consumed.
            switch ( functionNameID ) {
                case FUNC_LAST_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncLast();
                    break;
                case FUNC_POSITION_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncPosition();
                    break;
                case FUNC_COUNT_ID :
                    expr = createFuncCount();
                    break;
                case FUNC_ID_ID :
                    expr = createFuncId();
                    break;
                case FUNC_LOCAL_NAME_ID :
                    expr = createFuncLocalName();
                    break;
                case FUNC_NAMESPACE_URI_ID :
                    expr = createFuncNamespaceURI();
                    break;
                case FUNC_NAME_ID :
                    expr = createFuncName();
                    break;
                case FUNC_STRING_ID :
                    expr = createFuncString();
                    break;
                case FUNC_CONCAT_ID :
                    expr = createFuncConcat();
                    break;
                case FUNC_STARTS_WITH_ID :
                    expr = createFuncStartsWith();
                    break;
                case FUNC_CONTAINS_ID :
                    expr = createFuncContains();
                    break;
                case FUNC_SUBSTRING_BEFORE_ID :
                    expr = createFuncSubstringBefore();
                    break;
                case FUNC_SUBSTRING_AFTER_ID :
                    expr = createFuncSubstringAfter();
                    break;
                case FUNC_SUBSTRING_ID :
                    expr = createFuncSubstring();
                    break;
                case FUNC_STRING_LENGTH_ID :
                    expr = createFuncStringLength();
                    break;
                case FUNC_NORMALIZE_SPACE_ID :
                    expr = createFuncNormalizeSpace();
                    break;
                case FUNC_TRANSLATE_ID :
                    expr = createFuncTranslate();
                    break;
                case FUNC_BOOLEAN_ID :
                    expr = createFuncBoolean();
                    break;
                case FUNC_NOT_ID :
                    expr = createFuncNot();
                    break;
                case FUNC_TRUE_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncTrue();
                    break;
                case FUNC_FALSE_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncFalse();
                    break;
                case FUNC_LANG_ID :
                    expr = createFuncLang();
                    break;
                case FUNC_NUMBER_ID :
                    expr = createFuncNumber();
                    break;
                case FUNC_SUM_ID :
                    expr = createFuncSum();
                    break;
                case FUNC_FLOOR_ID :
                    expr = createFuncFloor();
                    break;
                case FUNC_CEILING_ID :
                    expr = createFuncCeiling();
                    break;
                case FUNC_ROUND_ID :
                    expr = createFuncRound();
                    break;
                case FUNC_RANGE_TO_ID :
                    expr = createFuncRangeTo();
                    break;
                case FUNC_STRING_RANGE_ID :
                    expr = createFuncStringRange();
                    break;
                case FUNC_RANGE_ID :
                    expr = createFuncRange();
                    break;
                case FUNC_RANGE_INSIDE_ID :
                    expr = createFuncRangeInside();
                    break;
                case FUNC_START_POINT_ID :
                    expr = createFuncStartPoint();
                    break;
                case FUNC_END_POINT_ID :
                    expr = createFuncEndPoint();
                    break;
                case FUNC_HERE_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncHere();
                    break;
                case FUNC_ORIGIN_ID :
                    testEmptyParenthesis(true);
                    expr = new FuncOrigin();
                    break;
                default :
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
            }
            // Step past ')'. range-to() attaches any predicates to itself as a location step. Any
            // other call may be followed by '[' only when it yields result type 1, and is then
            // wrapped in a FilterExpr that carries the predicates.
            int currentTokenID = tokenizer.NextTokenID;

            if ( FUNC_RANGE_TO_ID == functionNameID ) {
                addPredicates((LocationStep)expr);
            } else {
                if ( LEFT_BRACKET_ID == currentTokenID ) {
                    if ( 1 != expr.ResultType ) {
                        throw new XPointerException(EXCEPTION_SEMANTIC,
                                                         NOT_RESULT_SET_TYPE);
                    }
                    expr = new FilterExpr(expr);
                    addPredicates((LocationStep)expr);
                }
            }
            return expr;
        }


       /// <summary>
       ///    Create count function.
       /// </summary>
        private Expression createFuncCount() {
             // count() takes exactly one argument, and it must be of result type 1.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncCount(expr);
             return expr;
        }



       /// <summary>
       ///    Create id function.
       /// </summary>
        private Expression createFuncId() {
            // The argument's type is not checked here. FuncId receives the current properties and
            // the id index along with it.
            Expression expr = createFunctionsSingleArgument();
            expr = new FuncId(expr, this.properties, this.idMap);
            return expr;
        }



       /// <summary>
       ///    Create local-name function.
       /// </summary>
        private Expression createFuncLocalName() {
             // The argument is optional: an immediate ')' yields FuncLocalName with a null
             // argument. Otherwise notGetNextID makes createExpression start on the token just
             // read. A non-null argument must be of result type 1, and a null one arises only at
             // END, where testRightParenthesis then fails.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
                 if ( null != expr ) {
                    testResultTypeLocationSet(expr);
                 }
             }
             // This only checks that the argument stopped on ')'; createFunction steps past it.
             // "local-name(a, b)" stops on ',' and fails here.
             testRightParenthesis();
             expr = new FuncLocalName(expr);
             return expr;
        }




       /// <summary>
       ///    Create namespace-uri function.
       /// </summary>
        private Expression createFuncNamespaceURI() {
             // Same optional-argument handling and result-type rule as local-name.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
                 if ( null != expr ) {
                    testResultTypeLocationSet(expr);
                 }
             }
             testRightParenthesis();
             expr = new FuncNamespaceURI(expr);
             return expr;
        }



       /// <summary>
       ///    Create name function.
       /// </summary>
        private Expression createFuncName() {
             // Same optional-argument handling and result-type rule as local-name.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
                 if ( null != expr ) {
                    testResultTypeLocationSet(expr);
                 }
             }
             testRightParenthesis();
             expr = new FuncName(expr);
             return expr;
        }




       /// <summary>
       ///    Create string function.
       /// </summary>
        private Expression createFuncString() {
             // Optional argument of any result type. Empty parentheses pass a null argument on to
             // FuncString.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
             }
             testRightParenthesis();
             expr = new FuncString(expr);
             return expr;
        }


       /// <summary>
       ///    Create concat function.
       /// </summary>
        private Expression createFuncConcat() {
             // At least two arguments and no upper bound (-1). createFunctionsArguments enforces
             // the minimum and rejects a trailing comma.
             ArrayList arguments = createFunctionsArguments(2, -1);
             return new FuncConcat(arguments);
        }



       /// <summary>
       ///    Create starts-with function.
       /// </summary>
        private Expression createFuncStartsWith() {
             // createFunctionsArguments checks only the minimum and trailing commas, not the
             // maximum, so an extra argument is caught here: "starts-with(a, b, c)" gets
             // RIGHT_PAREN_EXPECTED.
             ArrayList arguments = createFunctionsArguments(2, 2);
             if (arguments.Count > 2 ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             return new FuncStartsWith((Expression)arguments[0], (Expression)arguments[1]);
        }



       /// <summary>
       ///    Create contains function.
       /// </summary>
        private Expression createFuncContains() {
             // Same exactly-two-arguments check as starts-with.
             ArrayList arguments = createFunctionsArguments(2, 2);
             if (arguments.Count > 2 ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             return new FuncContains((Expression)arguments[0], (Expression)arguments[1]);
        }



       /// <summary>
       ///    Create substring-before function.
       /// </summary>
        private Expression createFuncSubstringBefore() {
             // Same exactly-two-arguments check as starts-with.
             ArrayList arguments = createFunctionsArguments(2, 2);
             if (arguments.Count > 2 ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             return new FuncSubstringBefore((Expression)arguments[0], (Expression)arguments[1]);
        }



       /// <summary>
       ///    Create substring-after function.
       /// </summary>
        private Expression createFuncSubstringAfter() {
             // Same exactly-two-arguments check as starts-with.
             ArrayList arguments = createFunctionsArguments(2, 2);
             if (arguments.Count > 2 ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             return new FuncSubstringAfter((Expression)arguments[0], (Expression)arguments[1]);
        }


       /// <summary>
       ///    Create substring function.
       /// </summary>
        private Expression createFuncSubstring() {
             // Two or three arguments. "substring('abcde', 2)" collects two, so Count is 2, below
             // 3, and the length expression passed on is null.
             ArrayList arguments = createFunctionsArguments(2, 3);
             if (arguments.Count > 3 ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             Expression exprString = (Expression)arguments[0];
             Expression exprStart = (Expression)arguments[1];
             Expression exprLength = ( arguments.Count < 3 ) ? null : (Expression)arguments[2];
             return new FuncSubstring(exprString, exprStart, exprLength);
        }


       /// <summary>
       ///    Create string-length function.
       /// </summary>
        private Expression createFuncStringLength() {
             // Optional argument of any result type, null when the parentheses are empty.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
             }
             testRightParenthesis();
             expr = new FuncStringLength(expr);
             return expr;
        }


       /// <summary>
       ///    Create normalize-space function.
       /// </summary>
        private Expression createFuncNormalizeSpace() {
             // Optional argument of any result type, null when the parentheses are empty.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
             }
             testRightParenthesis();
             expr = new FuncNormalizeSpace(expr);
             return expr;
        }

       /// <summary>
       ///    Create translate function.
       /// </summary>
        private Expression createFuncTranslate() {
             // Exactly three arguments. Fewer gives ALLOW_TOO_FEW_ARGUMENTS and more gives
             // RIGHT_PAREN_EXPECTED.
             ArrayList arguments = createFunctionsArguments(3, 3);
             int argSize = arguments.Count;
             if (argSize < 3) {
                 throw new XPointerException(EXCEPTION_SYNTAX,
                                              ALLOW_TOO_FEW_ARGUMENTS);
             }
             if (argSize > 3) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             Expression expr = new FuncTranslate((Expression)arguments[0],
                                                (Expression)arguments[1], (Expression)arguments[2]);
             return expr;
        }


       /// <summary>
       ///    Create boolean function.
       /// </summary>
        private Expression createFuncBoolean() {
             // One required argument of any result type. An empty call gives
             // ALLOW_TOO_FEW_ARGUMENTS inside createFunctionsSingleArgument.
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncBoolean(expr);
             return expr;
        }



       /// <summary>
       ///    Create not function.
       /// </summary>
        private Expression createFuncNot() {
             // One required argument of any result type, as for boolean().
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncNot(expr);
             return expr;
        }

        /// <summary>
        ///    Create lang function.
        /// </summary>
        private Expression createFuncLang() {
             // One required argument of any result type, as for boolean().
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncLang(expr);
             return expr;
        }



       /// <summary>
       ///    Create number function.
       /// </summary>
        private Expression createFuncNumber() {
             // Optional argument of any result type, null when the parentheses are empty.
             Expression expr = null;
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID != nextTokenID ) {
                notGetNextID = true;
                expr = createExpression(END_PRIORITY);
             }
             testRightParenthesis();
             expr = new FuncNumber(expr);
             return expr;
        }


       /// <summary>
       ///    Create sum function.
       /// </summary>
        private Expression createFuncSum() {
             // One required argument, which must be of result type 1, as for count().
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncSum(expr);
             return expr;
        }


       /// <summary>
       ///    Create floor function.
       /// </summary>
        private Expression createFuncFloor() {
             // One required argument of any result type.
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncFloor(expr);
             return expr;
        }


       /// <summary>
       ///    Create ceiling function.
       /// </summary>
        private Expression createFuncCeiling() {
             // One required argument of any result type.
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncCeiling(expr);
             return expr;
        }


       /// <summary>
       ///    Create round function.
       /// </summary>
        private Expression createFuncRound() {
             // One required argument of any result type.
             Expression expr = createFunctionsSingleArgument();
             expr = new FuncRound(expr);
             return expr;
        }

      /// <summary>
      ///    Create range-to function.
      /// </summary>
       private Expression createFuncRangeTo() {
             // One argument of result type 1. createFunction attaches predicates to the returned
             // object directly as a location step instead of wrapping it in a FilterExpr.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncRangeTo(expr);
             return expr;
      }

        /// <summary>
        ///    Create string-range function.
        /// </summary>
       private Expression createFuncStringRange() {
             // Two to four arguments; the third and fourth are null when omitted. Only the first
             // is type-checked and must be of result type 1. More than four gives
             // RIGHT_PAREN_EXPECTED.
             ArrayList arguments = createFunctionsArguments(2, 4);
             int argSize = arguments.Count;
             Expression expr2;
             Expression expr3 = null;
             Expression expr4 = null;
             switch (argSize) {
               case 0 :
               case 1 :
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ALLOW_TOO_FEW_ARGUMENTS);
               case 2 :
                break;
               case 3 :
                expr3 = (Expression)arguments[2];
                break;
               case 4 :
                expr4 = (Expression)arguments[3];
                expr3 = (Expression)arguments[2];
                break;
              default :
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
             }
             Expression expr1 = (Expression)arguments[0];
             expr2 =  (Expression)arguments[1];
             testResultTypeLocationSet(expr1);
             return new FuncStringRange(expr1, expr2, expr3, expr4);
        }

      /// <summary>
      ///    Create range function.
      /// </summary>
       private Expression createFuncRange() {
             // One argument of result type 1.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncRange(expr);
             return expr;

       }

      /// <summary>
      ///    Create range-inside function.
      /// </summary>
       private Expression createFuncRangeInside() {
             // One argument of result type 1.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncRangeInside(expr);
             return expr;
       }


      /// <summary>
      ///    Create start-point function.
      /// </summary>
       private Expression createFuncStartPoint() {
             // One argument of result type 1.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncStartPoint(expr);
            return expr;
       }


      /// <summary>
      ///    Create end-point function.
      /// </summary>
       private Expression createFuncEndPoint() {
             // One argument of result type 1.
             Expression expr = createFunctionsSingleArgument();
             testResultTypeLocationSet(expr);
             expr = new FuncEndPoint(expr);
             return expr;
       }



        /// <summary>
        ///    Create operator.
        /// </summary>
        protected internal virtual Expression createOperator(Expression leftExpr) {
            // leftExpr is what createExpression has built so far. operatorToken is kept for the
            // exception text.
            int operatorID = tokenizer.CurrentTokenID;
            string operatorToken = tokenizer.CurrentTokenString;
            int previousTokenID = tokenizer.PreviousTokenID;
            // With no left operand, only '/' and '//' (an absolute path) and unary minus are
            // accepted. A '/' or '//' whose previous token is also '/' or '//' has nothing to
            // apply to, and "= 1" likewise gives NO_OPERATED_WORD.
            if ( null == leftExpr ) {
                if ( ( SLASH_ID == operatorID || SLASH_SLASH_ID == operatorID ) ) {
                    if (SLASH_ID == previousTokenID || SLASH_SLASH_ID == previousTokenID ) {
                          throw new XPointerException(EXCEPTION_SYNTAX,
                                                           NO_OPERATED_WORD);
                    }
                } else if ( LANGOKET_UNARY_MINUS_ID != operatorID ) {
                      throw new XPointerException(EXCEPTION_SYNTAX,
                                                       NO_OPERATED_WORD);
                }
            }
            int newTokenPriority = getTokenPriority(operatorID);
            Expression rightExpr = null;
            // Ordinary operators parse their right operand at their own priority right away, which
            // makes equal-priority chains left-associative. '/', '//' and '|' wait until their own
            // case has checked that the left side is of result type 1.
            if ((SLASH_ID != operatorID ) &&
                (SLASH_SLASH_ID != operatorID ) &&
                (LANGOKET_UNION_ID != operatorID)) {
                rightExpr = createExpression(newTokenPriority);
            }
            switch(operatorID) {
              case LANGOKET_AND_ID :
                // testRightExpression catches a missing right operand at the end of input, such as
                // "a and".
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpAnd(leftExpr, rightExpr);
                break;
              case LANGOKET_OR_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpOr(leftExpr, rightExpr);
                break;
              case LANGOKET_MOD_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpMod(leftExpr, rightExpr);
                break;
              case LANGOKET_DIV_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpDiv(leftExpr, rightExpr);
                break;
              case LANGOKET_MULTIPLY_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpMultiply(leftExpr, rightExpr);
                break;
              case SLASH_ID : // /
                // '/' joins location steps, so a non-null left side must be of result type 1. A
                // null left side makes the path absolute.
                if ( null != leftExpr && 1 != leftExpr.ResultType ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                int nextTokenID = tokenizer.NextTokenID;
                // After '/', only the end, an axis name, a node test, an abbreviated step ('.',
                // '..', '@') or range-to() may follow. A lone "/" (END_ID) is accepted and gives
                // OpSlash with a null right side.
                if ( END_ID != nextTokenID && ! XPathTokenSet.isAxisNameID(nextTokenID)
                     && ! XPathTokenSet.isNodeTestID(nextTokenID) && DOT_ID != nextTokenID
                     && DOT_DOT_ID != nextTokenID && AT_ID != nextTokenID
                     && FUNC_RANGE_TO_ID != nextTokenID ) {
                    // operatorToken is refreshed so the exception names the offending token rather
                    // than '/': "/1" reports the number.
                    operatorToken = tokenizer.CurrentTokenString;
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     ILLEGAL_TOKEN_APPEARS,
                                                     operatorToken);
                }
                // The token after '/' has already been read, so the flag stops createExpression
                // from skipping it. At priority 9 the right side is a single step: in "/a/b" the
                // inner call stops on the second '/' (9 >= 9), so the path nests as (/a)/b.
                notGetNextID = true;
                newTokenPriority = getTokenPriority(operatorID);
                rightExpr = createExpression(newTokenPriority);
                // A lone '/' gives a null right side and is accepted. An expression of kind 6 may
                // not stand as the step after '/' and gives ILLEGAL_LOCATION_STEP; any other right
                // side must be of result type 1.
                if ( null != rightExpr ) {
                    if ( 6 == rightExpr.ExpressionKind ) {
                        throw new XPointerException(EXCEPTION_SYNTAX,
                                                         ILLEGAL_LOCATION_STEP);
                    }
                    if ( 1 != rightExpr.ResultType ) {
                        throw new XPointerException(EXCEPTION_SEMANTIC,
                                                         NOT_RESULT_SET_TYPE);
                    }
                }
                leftExpr = new OpSlash(leftExpr, rightExpr);
                break;
              case SLASH_SLASH_ID : // //
                if ( null != leftExpr && 1 != leftExpr.ResultType ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                // '//' parses its right side at priority 9 like '/', but the right side is
                // required, so "a//" gives NO_TOKEN_AFTER before its kind or type is read.
                newTokenPriority = getTokenPriority(operatorID);
                rightExpr = createExpression(newTokenPriority);
                testRightExpression(rightExpr, operatorToken);
                if ( 6 == rightExpr.ExpressionKind ) {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     ILLEGAL_LOCATION_STEP);
                }
                if ( 1 != rightExpr.ResultType ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                // '//' expands into two '/' joins with descendant-or-self::node() between them.
                // "a//b" becomes OpSlash(OpSlash(a, descendant-or-self::node()), b), and "//b" is
                // the same with a null leftmost side.
                LocationTest nodeTest = new LTestNodeType(NODE_TYPE_NODE);
                Expression descendantOrSelf = new AxisDescendantOrSelf(nodeTest);
                leftExpr = new OpSlash(leftExpr, descendantOrSelf);
                leftExpr = new OpSlash(leftExpr, rightExpr);
                break;
              case LANGOKET_UNION_ID : // |
                // Both sides of '|' must be of result type 1. The right side is parsed at priority
                // 8, so "a | b/c" unions a with b/c, and "a | b | c" nests as (a | b) | c.
                if ( null != leftExpr && 1 != leftExpr.ResultType ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                newTokenPriority = getTokenPriority(operatorID);
                rightExpr = createExpression(newTokenPriority);
                testRightExpression(rightExpr, operatorToken);
                if ( 1 != rightExpr.ResultType ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     NOT_RESULT_SET_TYPE);
                }
                leftExpr = new OpVerticalLine(leftExpr, rightExpr);
                break;
              case LANGOKET_PLUS_ID : // +
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpPlus(leftExpr, rightExpr);
                break;
              case LANGOKET_MINUS_ID : // -
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpMinus(leftExpr, rightExpr);
                break;
              case LANGOKET_UNARY_MINUS_ID : // -
                // The operand was parsed at priority 7, above '*' and below '|'. "-2 * 3" negates
                // only 2, while "-a | b" negates the whole union.
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpUnaryMinus(rightExpr);
                break;
              case LANGOKET_EQUAL_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpEqual(leftExpr, rightExpr);
                break;
              case LANGOKET_NOT_EQUAL_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpNotEqual(leftExpr, rightExpr);
                break;
              case LANGOKET_LESS_THAN_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpLessThan(leftExpr, rightExpr);
                break;
              case LANGOKET_LESS_EQUAL_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpLessEqual(leftExpr, rightExpr);
                break;
              case LANGOKET_GREATER_THAN_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpGreaterThan(leftExpr, rightExpr);
                break;
              case LANGOKET_GREATER_EQUAL_ID :
                testRightExpression(rightExpr, operatorToken);
                leftExpr = new OpGreaterEqual(leftExpr, rightExpr);
                break;
             default :
                // isOperatorID accepted a token with no case here. It is reported with the token's
                // text.
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ILLEGAL_TOKEN_APPEARS,
                                                 operatorToken);
            }

            return leftExpr;
        }




        /// <summary>
        ///    Create axis.
        /// </summary>
        protected internal virtual Expression createAxis(Expression leftExpr) {
            // A step cannot follow an operand without an operator between them, so "a b" fails
            // here.
            if ( null != leftExpr ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 MISSING_OPERATOR);
            }
            int prevTokenID = tokenizer.PreviousTokenID;
            int currentTokenID = tokenizer.CurrentTokenID;
            string currentTokenString = tokenizer.CurrentTokenString;
            // An explicit axis name selects its own axis. A name test or node-type token alone is
            // an abbreviated step on the child axis.
            int axisID = ( XPathTokenSet.isAxisNameID(currentTokenID) ) ?
                                              currentTokenID : CHILD_ID;
            // Only an explicit axis name takes this path. The tokenizer must have put '::' after
            // it, or it is an internal error. The token after '::' must be a node test: END or an
            // operator there, as in "child::", gives NOT_NODE_TEST.
            if ( currentTokenID == axisID ) {
                if ( COLON_COLON_ID != tokenizer.NextTokenID ) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                currentTokenID = tokenizer.NextTokenID;
                currentTokenString = tokenizer.CurrentTokenString;
                if ( END_ID == currentTokenID || XPathTokenSet.isOperatorID(currentTokenID) ) {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     NOT_NODE_TEST);
                }
                if ( ! XPathTokenSet.isNodeTestID(currentTokenID) ) {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     NOT_NODE_TEST);
                }
            }
            // On both paths the current token is now the node test. createLocationTest consumes
            // it, leaving the tokenizer where addPredicates looks for '['.
            LocationTest locationTest = createLocationTest(axisID);
            AxisStep axis = null;
            switch ( axisID ) {
              case ANCESTOR_ID :
                axis = new AxisAncestor(locationTest);
                break;
              case ANCESTOR_OR_SELF_ID :
                axis = new AxisAncestorOrSelf(locationTest);
                break;
              case ATTRIBUTE_ID :
                axis = new AxisAttribute(locationTest);
                break;
              case CHILD_ID :
                axis = new AxisChild(locationTest);
                break;
              case DESCENDANT_ID :
                axis = new AxisDescendant(locationTest);
                break;
              case DESCENDANT_OR_SELF_ID :
                axis = new AxisDescendantOrSelf(locationTest);
                break;
              case FOLLOWING_ID :
                axis = new AxisFollowing(locationTest);
                break;
              case FOLLOWING_SIBLING_ID :
                axis = new AxisFollowingSibling(locationTest);
                break;
              case NAMESPACE_ID :
                axis = new AxisNamespace(locationTest);
                break;
              case PARENT_ID :
                axis = new AxisParent(locationTest);
                break;
              case PRECEDING_ID :
                axis = new AxisPreceding(locationTest);
                break;
              case PRECEDING_SIBLING_ID :
                axis = new AxisPrecedingSibling(locationTest);
                break;
              case SELF_ID :
                axis = new AxisSelf(locationTest);
                break;
             default :
                throw new XPointerException(EXCEPTION_FATAL,
                                                 INTERNAL_ERROR);
            }
            addPredicates(axis);
            return axis;
        }



       private void addPredicates(LocationStep step) {
           int currentTokenID = tokenizer.CurrentTokenID;
           while (LEFT_BRACKET_ID == currentTokenID) {
                Expression expr = createExpression(END_PRIORITY);
                currentTokenID = tokenizer.CurrentTokenID;
                // A predicate that stops on END, ')' or ',' instead of ']', as in "p[1", gives
                // CLOSING_BRACKET_IS_NOT_MATCH.
                if ( RIGHT_BRACKET_ID != currentTokenID ) {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     CLOSING_BRACKET_IS_NOT_MATCH);
                }
                step.addPredicate(expr);
                currentTokenID = tokenizer.NextTokenID;
           }
       }

       /// <summary>
       ///    Create location test.
       /// </summary>
        protected internal virtual LocationTest createLocationTest(int axisID) {
            // Turns the current node-test token into a LocationTest. axisID is used only to choose
            // the principal node type for prefix and '*' tests. On success it always advances past
            // the test before returning.
            int currentTokenID = tokenizer.CurrentTokenID;
            string currentLiteralTokenString;
            string currentTokenString = tokenizer.CurrentTokenString;
            LocationTest locationTest = null;
            System.Xml.XmlNodeType principalNodeType;
            int nextTokenID;
            switch ( currentTokenID ) {
              case QNAME_ID :
                try {
                    // IndexOf returns -1 when there is no colon, which makes Substring throw
                    // ArgumentOutOfRangeException, turned into an internal error by the catch
                    // below; an empty prefix is an internal error too. The resulting test carries
                    // only the prefix's namespace URI and a node type, with no local name.
                    int colonPosition = currentTokenString.IndexOf(':');
                    string prefix = currentTokenString.Substring(0, colonPosition);
                    if ( 0 == prefix.Length ) {
                        throw new XPointerException(EXCEPTION_FATAL,
                                                         INTERNAL_ERROR);
                    }
                    // An unbound prefix is a semantic error naming the prefix.
                    string namespaceURI = variableManager.NamespaceBindingMap.getNamespaceURI(prefix);
                    if ( null == namespaceURI ) {
                        throw new XPointerException(EXCEPTION_SEMANTIC,
                                                         UNDEFINED_PREFIX, prefix);
                    }
                    // The attribute and namespace axes use their own principal node type; every
                    // other axis uses Element.
                    principalNodeType = (System.Xml.XmlNodeType)(( ATTRIBUTE_ID == axisID )
                                            ? (int)AxisAttribute.PrincipalNodeType
                                            : ( NAMESPACE_ID == axisID )
                                                ? (int)AxisNamespace.PrincipalNodeType : (int)System.Xml.XmlNodeType.Element);
                    locationTest = new LTestNamespacePrefix((short) principalNodeType, namespaceURI);
                } catch ( System.ArgumentOutOfRangeException ) {
                    /* INTERNAL_ERROR */
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                break;
             case EXPANDED_NAME_ID :
                // Resolves the name's prefix, or the default namespace when there is none, through
                // the binding map.
                ExpandedName expandedName = createExpandedName(currentTokenString);
                locationTest = new LTestExpandedName(expandedName);
                break;
            case ASTERISK_ID :
                principalNodeType = (System.Xml.XmlNodeType)(( ATTRIBUTE_ID == axisID )
                                            ? (int)AxisAttribute.PrincipalNodeType
                                            : ( NAMESPACE_ID == axisID )
                                                ? (int)AxisNamespace.PrincipalNodeType : (int)System.Xml.XmlNodeType.Element);
                // '*' matches nodes of the principal node type chosen as for prefix tests, such as
                // Element on the child axis.
                locationTest = new LTestAsterisk(principalNodeType);
                break;
            case NODE_TYPE_COMMENT_OPENPAREN_ID :
                // Node-type tests need a separate '(' and an immediate ')' after the type token;
                // testEmptyParenthesis(false) reads both.
                testEmptyParenthesis(false);
                locationTest = new LTestNodeType(NODE_TYPE_COMMENT);
                break;
            case NODE_TYPE_TEXT_OPENPAREN_ID :
                testEmptyParenthesis(false);
                locationTest = new LTestNodeType(NODE_TYPE_TEXT);
                break;
            case NODE_TYPE_PROCESSING_INSTRUCTION_OPENPAREN_ID :
                // processing-instruction takes '(' then an optional literal and ')'.
                // "processing-instruction('x')" reads all three tokens, while
                // "processing-instruction()" gives the test a null literal.
                if ( LEFT_PAREN_ID != tokenizer.NextTokenID) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                nextTokenID = tokenizer.NextTokenID;
                currentLiteralTokenString = null;
                if ( LITERAL_ID == nextTokenID ) {
                    currentLiteralTokenString = tokenizer.CurrentLiteralTokenString;
                    if ( null == currentLiteralTokenString ) {
                        throw new XPointerException(EXCEPTION_FATAL,
                                                         INTERNAL_ERROR);
                    }
                    nextTokenID = tokenizer.NextTokenID;
                }
                if ( RIGHT_PAREN_ID != nextTokenID) {
                    throw new XPointerException(EXCEPTION_SYNTAX,
                                                     RIGHT_PAREN_EXPECTED);
                }
                locationTest = new LTestNodeType(NODE_TYPE_PROCESSING_INSTRUCTION, currentLiteralTokenString);
                break;
             case NODE_TYPE_NODE_OPENPAREN_ID :
                testEmptyParenthesis(false);
                locationTest = new LTestNodeType(NODE_TYPE_NODE);
                break;
             case NODE_TYPE_POINT_OPENPAREN_ID :
                testEmptyParenthesis(false);
                locationTest = new LTestNodeType(NODE_TYPE_POINT);
                break;
             case NODE_TYPE_RANGE_OPENPAREN_ID :
                testEmptyParenthesis(false);
                locationTest = new LTestNodeType(NODE_TYPE_RANGE);
                break;
              default :
                throw new XPointerException(EXCEPTION_FATAL,
                                                 INTERNAL_ERROR);
            }
            /* Because LocationPath test is here, prepare */
            nextTokenID = tokenizer.NextTokenID;
            return locationTest;
        }

        /// <summary>
        /// Splits a name at its first colon and resolves its namespace. "p:item" with p bound to U
        /// gives ExpandedName("item", U, "p"); "item" gives the default namespace URI and a null
        /// prefix. A null or empty name, an empty prefix (":x") or an empty local part ("p:" with p
        /// bound) returns null instead of throwing; an unbound prefix throws.
        /// </summary>
        private ExpandedName createExpandedName(string qName) {
             if (qName == null || 0 == qName.Length) {
                return null;
             }
             string prefix = null;
             int colonPosition = qName.IndexOf(':');
             string localName;
             string namespaceURI;
             if ( 0 > colonPosition ) {
                localName = qName;
                namespaceURI = variableManager.NamespaceBindingMap.DefaultNamespaceURI;
             } else {
                prefix = qName.Substring(0, colonPosition);
                if ( 0 == prefix.Length ) {
                    return null;
                }
                namespaceURI = variableManager.NamespaceBindingMap.getNamespaceURI(prefix);
                if ( null == namespaceURI ) {
                    throw new XPointerException(EXCEPTION_SEMANTIC,
                                                     UNDEFINED_PREFIX, prefix);
                }
                try {
                    // Substring at the string's length returns an empty string, so a trailing
                    // colon reaches the empty-local-name check below.
                    localName = qName.Substring(colonPosition + 1);
                } catch ( System.ArgumentOutOfRangeException ) {
                    localName = "";
                }
             }
             if (0 == localName.Length) {
                 return null;
             }
             return new ExpandedName(localName, namespaceURI, prefix);
       }

        /// <summary>
        /// Raises NO_TOKEN_AFTER when an operator got no right operand, as in "1 +" or "a and".
        /// </summary>
        private void testRightExpression(Expression rightExpr, string tokenString) {
            if ( null == rightExpr ) {
               throw new XPointerException(EXCEPTION_SYNTAX,
                                                 NO_TOKEN_AFTER);
            }
        }

        /// <summary>
        /// For a function call, createFunction has already consumed '(', so one advance must land
        /// on ')'. For a node-type test both '(' and ')' are read here. Anything else inside, as in
        /// "last(1)", gives MANY_ARGUMENTS. The tokenizer is left on ')', and the caller steps past
        /// it.
        /// </summary>
        private void testEmptyParenthesis(bool isFunctionCall) {
             int currentTokenID = tokenizer.NextTokenID;
             if ( ! isFunctionCall ) {
                if ( LEFT_PAREN_ID != currentTokenID ) {
                    throw new XPointerException(EXCEPTION_FATAL,
                                                     INTERNAL_ERROR);
                }
                currentTokenID = tokenizer.NextTokenID;
            }
            if ( RIGHT_PAREN_ID != currentTokenID ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 MANY_ARGUMENTS);
            }
       }

        /// <summary>
        /// Checks the current token without advancing. END (an unclosed call) and any other token,
        /// such as ',' after a single argument, both give RIGHT_PAREN_EXPECTED.
        /// </summary>
        private void testRightParenthesis() {
            if ( END_ID == tokenizer.CurrentTokenID ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
            }
            if ( RIGHT_PAREN_ID != tokenizer.CurrentTokenID ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 RIGHT_PAREN_EXPECTED);
            }
        }


        /// <summary>
        /// Result type 1 is the only type accepted where a location set is needed: filtered groups
        /// and calls, '/', '//', '|', and the arguments of count, sum and the range functions.
        /// </summary>
        private void testResultTypeLocationSet(Expression expr) {
          if ( 1 != expr.ResultType ) {
             throw new XPointerException(EXCEPTION_SEMANTIC,
                                              NOT_RESULT_SET_TYPE);
          }
        }

        /// <summary>
        /// Reads the token after '('; an immediate ')' gives ALLOW_TOO_FEW_ARGUMENTS. Otherwise
        /// that token starts the argument, so notGetNextID keeps createExpression from skipping it.
        /// The argument ends at the first closer, which must be ')': "floor(1, 2)" stops on ',' and
        /// gives RIGHT_PAREN_EXPECTED.
        /// </summary>
        private Expression createFunctionsSingleArgument() {
             int nextTokenID = tokenizer.NextTokenID;
             if ( RIGHT_PAREN_ID == nextTokenID ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 ALLOW_TOO_FEW_ARGUMENTS);
             } else {
                notGetNextID = true;
                Expression expr = createExpression(END_PRIORITY);
                testRightParenthesis();
                return expr;
             }
        }

        /// <summary>
        /// Collects comma-separated arguments after the consumed '(' until ')'. A maxArgNum of -1
        /// means no upper bound, and a count above the maximum is left to the caller. When the
        /// token after '(' is END, as in an unclosed "concat(", it gives FEW_ARGUMENTS.
        /// </summary>
        private ArrayList createFunctionsArguments(int minArgNum, int maxArgNum) {
             ArrayList tokens = new ArrayList();
             int currentTokenID = tokenizer.NextTokenID;
             if ( END_ID == currentTokenID ) {
                throw new XPointerException(EXCEPTION_SYNTAX,
                                                 FEW_ARGUMENTS);
             }
             while ( END_ID != currentTokenID ) {
                if (RIGHT_PAREN_ID == currentTokenID ) {
                    int prevTokenID = tokenizer.PreviousTokenID;
                    // At ')', fewer than minArgNum arguments gives ALLOW_TOO_FEW_ARGUMENTS after a
                    // trailing comma ("starts-with(a,)") and FEW_ARGUMENTS otherwise
                    // ("starts-with(a)").
                    if (tokens.Count < minArgNum ) {
                        if (COMMA_ID == prevTokenID ) {
                            throw new XPointerException(EXCEPTION_SYNTAX,
                                                             ALLOW_TOO_FEW_ARGUMENTS);
                        }
                        throw new XPointerException(EXCEPTION_SYNTAX,
                                                         FEW_ARGUMENTS);
                    }
                    // While below the maximum, or with no maximum at all, a trailing comma is
                    // rejected too: "concat(a, b,)" has enough arguments but ends on a comma.
                    if (maxArgNum >= 0) {
                        if (tokens.Count < maxArgNum ) {
                            if (COMMA_ID == prevTokenID ) {
                                throw new XPointerException(EXCEPTION_SYNTAX,
                                                                 ALLOW_TOO_FEW_ARGUMENTS);
                            }
                        }
                    } else {
                        if (COMMA_ID == prevTokenID ) {
                            throw new XPointerException(EXCEPTION_SYNTAX,
                                                             ALLOW_TOO_FEW_ARGUMENTS);
                        }                        
                    }
                    break;
                } else if ( COMMA_ID == currentTokenID ) {
                    currentTokenID = tokenizer.NextTokenID;
                } else {
                    // Any other token starts an argument. It has already been read, so the flag is
                    // set. The argument stops on the next ',' or ')', both at priority 0, which
                    // the loop then examines.
                    notGetNextID = true;
                    Expression expr = createExpression(END_PRIORITY);
                    tokens.Add(expr);
                    currentTokenID = tokenizer.CurrentTokenID;
                }
            }
            return tokens;
        }



    } /* XPointerParser */

}
