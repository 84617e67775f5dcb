/*
 * Reads the expression left to right with one cursor, pos, producing one token per call to next.
 * Each call first skips white space and comments, records where the token starts, then chooses
 * symbol, scanNumber, scanLiteral or scanName from the first character. Every path ends in set,
 * which also records whether the token closes an operand, and the next call reads that to decide
 * operator position. Stray characters, unclosed literals or comments, and unknown operator names
 * throw XPathParseException with the offending text and an index into the expression.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Splits an XPath 2.0 expression into the tokens ExprParser reads. next() moves to the next
	/// token and sets currentToken, currentTokenValue (the name, literal or number text, or the
	/// symbol) and currentTokenStartIndex (its position in the text).
	/// <para>
	/// As XPath says, whether a name or "*" is an operator depends on the token before it: after
	/// an operand (a name, a literal, a number, a variable, ")", "]", ".", "..") a name is an
	/// operator keyword ("div", "and", "eq", "instance"...) and "*" multiplies (T_STAR);
	/// elsewhere a name is a name, a function name, an axis, a kind test or an expression
	/// keyword ("for", "if"...), and "*" is the wildcard (T_MULT). A kind test, a function name
	/// and an axis take their "(" or "::" with them. next(false) is used after an item type: "*"
	/// and "+" are then the occurrence indicators T_MULT and T_PLUS.
	/// </para>
	/// </summary>
	public class ExprTokenizer
	{
		public const int T_EOF = 0;
		public const int T_NAME = 1;
		public const int T_MULT = 2;
		public const int T_NAMESPACE = 3;
		public const int T_AT = 4;
		public const int T_DOT = 5;
		public const int T_DOTDOT = 6;
		public const int T_COMMENT = 7;
		public const int T_PI = 8;
		public const int T_TEXT = 9;
		public const int T_NODE = 10;
		public const int T_STAR = 11;
		public const int T_LPAR = 12;
		public const int T_RPAR = 13;
		public const int T_LSQB = 14;
		public const int T_RSQB = 15;
		public const int T_LITERAL = 16;
		public const int T_INTEGER = 17;
		public const int T_AXIS = 18;
		public const int T_FUNCTION_NAME = 19;
		public const int T_EXTENSION_FUNCTION_NAME = 20;
		public const int T_VAR = 21;
		public const int T_SLASH = 22;
		public const int T_SLASHSLASH = 23;
		public const int T_VBAR = 24;
		public const int T_COMMA = 25;
		public const int T_PLUS = 26;
		public const int T_MINUS = 27;
		public const int T_EQ = 28;
		public const int T_GT = 29;
		public const int T_LT = 30;
		public const int T_GE = 31;
		public const int T_LE = 32;
		public const int T_AND = 33;
		public const int T_OR = 34;
		public const int T_MOD = 35;
		public const int T_DIV = 36;
		public const int T_IDIV = 37;
		public const int T_ADD = 38;
		public const int T_NE = 39;
		public const int T_LTLT = 40;
		public const int T_GTGT = 41;
		public const int T_mionEQ = 42;
		public const int T_mionNE = 43;
		public const int T_mionLT = 44;
		public const int T_mionLE = 45;
		public const int T_mionGT = 46;
		public const int T_mionGE = 47;
		public const int T_IS = 48;
		public const int T_TO = 49;
		public const int T_UNION = 50;
		public const int T_INTERSECT = 51;
		public const int T_EXCEPT = 52;
		public const int T_INSTANCE = 53;
		public const int T_OF = 54;
		public const int T_TREAT = 55;
		public const int T_AS = 56;
		public const int T_CASTABLE = 57;
		public const int T_CAST = 58;
		public const int T_FOR = 59;
		public const int T_IN = 60;
		public const int T_RETURN = 61;
		public const int T_SOME = 62;
		public const int T_EVERY = 63;
		public const int T_SATISFIES = 64;
		public const int T_IF = 65;
		public const int T_THEN = 66;
		public const int T_ELSE = 67;
		public const int T_QUEST = 68;
		public const int T_DECIMAL = 69;
		public const int T_DOUBLE = 70;
		public const int T_ELEMENT = 71;
		public const int T_ATTRIBUTE = 72;
		public const int T_SCHEMA_ELEMENT = 73;
		public const int T_SCHEMA_ATTRIBUTE = 74;
		public const int T_DOCUMENT_NODE = 75;
		public const int T_ITEM = 76;
		public const int T_EMPTY_SEQUENCE = 77;

		public const int EOF = T_EOF;

		protected internal int currentToken = T_EOF;
		protected internal string currentTokenValue;
		protected internal int currentTokenStartIndex;

		private readonly string expr;
		/// <summary>
		/// Index of the next unread character; scanName and scanNumber move it back to a remembered
		/// mark in some cases.
		/// </summary>
		private int pos;
		// No token has been read yet, so the first one is not in operator position.
		private bool afterOperand;

		protected internal ExprTokenizer(string expr)
		{
			this.expr = expr;
		}

		/// <summary>
		/// Same as next(true), so '*' and '+' after an operand are read as operators.
		/// </summary>
		protected internal void next()
		{
			next(true);
		}

		protected internal void next(bool recognizeOperator)
		{
			// Read before any set call, since set overwrites afterOperand with the state of the
			// token being read now.
			bool operatorPosition = afterOperand;
			skipSpace();
			currentTokenStartIndex = pos;
			currentTokenValue = null;
			// At the end T_EOF is set with operator position off, so further calls keep returning
			// T_EOF.
			if (pos >= expr.Length)
			{
				set(T_EOF, null, false);
				return;
			}
			char c = expr[pos];
			switch (c)
			{
				// The last argument of symbol says whether the token closes an operand: ')' and
				// ']' do, while '(', '[', ',' and '@' do not, so a word after them is read as a
				// name.
				case '(':
					symbol(T_LPAR, 1, false);
					return;
				case ')':
					symbol(T_RPAR, 1, true);
					return;
				case '[':
					symbol(T_LSQB, 1, false);
					return;
				case ']':
					symbol(T_RSQB, 1, true);
					return;
				case ',':
					symbol(T_COMMA, 1, false);
					return;
				case '@':
					symbol(T_AT, 1, false);
					return;
				case '|':
					symbol(T_VBAR, 1, false);
					return;
				// '?' counts as closing an operand, so in "$x cast as xs:int? eq 1" the word eq
				// after it is read as an operator.
				case '?':
					symbol(T_QUEST, 1, true);
					return;
				// '-' is T_MINUS in both positions; telling subtraction from unary minus is left
				// to the parser.
				case '-':
					symbol(T_MINUS, 1, false);
					return;
				case '=':
					symbol(T_EQ, 1, false);
					return;
				case '+':
					// After an operand '+' is addition (T_ADD); at the start of an operand, or
					// when next(false) asks for occurrence indicators, it is T_PLUS.
					if (operatorPosition && recognizeOperator)
						symbol(T_ADD, 1, false);
					else
						symbol(T_PLUS, 1, false);
					return;
				case '*':
					// The wildcard T_MULT closes an operand, so in "* * 2" the first star is
					// T_MULT and the second T_STAR.
					if (operatorPosition && recognizeOperator)
						symbol(T_STAR, 1, false);
					else
						symbol(T_MULT, 1, true);
					return;
				case '/':
					// '//' is tested before '/', so two slashes never come out as two T_SLASH
					// tokens.
					if (peek(1) == '/')
						symbol(T_SLASHSLASH, 2, false);
					else
						symbol(T_SLASH, 1, false);
					return;
				case '!':
					if (peek(1) == '=')
					{
						symbol(T_NE, 2, false);
						return;
					}
					// A lone '!' is no token: break leads to the digit and name tests, which both
					// fail, so ILLEGAL_CHARACTER is thrown.
					break;
				// Two-character forms are tried first: '<=' gives T_LE, '<<' T_LTLT, a lone '<'
				// T_LT; '>' works the same way.
				case '<':
					if (peek(1) == '=')
						symbol(T_LE, 2, false);
					else if (peek(1) == '<')
						symbol(T_LTLT, 2, false);
					else
						symbol(T_LT, 1, false);
					return;
				case '>':
					if (peek(1) == '=')
						symbol(T_GE, 2, false);
					else if (peek(1) == '>')
						symbol(T_GTGT, 2, false);
					else
						symbol(T_GT, 1, false);
					return;
				case '.':
					if (peek(1) == '.')
					{
						symbol(T_DOTDOT, 2, true);
						return;
					}
					// A digit after '.' makes a number such as ".5", which scanNumber reads as
					// T_DECIMAL.
					if (!isDigit(peek(1)))
					{
						symbol(T_DOT, 1, true);
						return;
					}
					scanNumber();
					return;
				case '"':
				case '\'':
					scanLiteral(c);
					return;
				case '$':
					// White space or comments may stand between '$' and the name; the T_VAR value
					// is the QName without '$', and a missing name is reported at the '$'.
					pos++;
					skipSpace();
					if (pos < expr.Length && isNameStart(expr[pos]))
					{
						set(T_VAR, scanQName(), true);
						return;
					}
					throw new XPathParseException(XPathException.ILLEGAL_CHARACTER, new string[] { "$" }, currentTokenStartIndex);
			}
			if (isDigit(c))
			{
				scanNumber();
				return;
			}
			if (isNameStart(c))
			{
				scanName(operatorPosition);
				return;
			}
			throw new XPathParseException(XPathException.ILLEGAL_CHARACTER, new string[] { c.ToString() }, pos);
		}

		private void scanName(bool operatorPosition)
		{
			int start = pos;
			string name = scanNCName();
			// In operator position the word must be an operator keyword; any other name throws
			// UNRECOGNIZED_OPERATOR_NAME at its start, and no prefix is read.
			if (operatorPosition)
			{
				int op = operatorToken(name);
				if (op == -1)
					throw new XPathParseException(XPathException.UNRECOGNIZED_OPERATOR_NAME, new string[] { name }, start);
				// After "instance", "treat", "cast" and "castable" the keyword "of" or "as"
				// follows, so the position stays an operator position.
				set(op, name, op == T_INSTANCE || op == T_TREAT || op == T_CAST || op == T_CASTABLE);
				return;
			}
			// prefix:* and prefix:local
			if (peek(0) == ':' && peek(1) == '*')
			{
				// Skips ':*'; the token value is the prefix alone, and the wildcard closes an
				// operand.
				pos += 2;
				set(T_NAMESPACE, name, true);
				return;
			}
			bool prefixed = false;
			// The colon must be followed at once by a name start, so "a : b" or "a:1" leaves the
			// name unprefixed.
			if (peek(0) == ':' && isNameStart(peek(1)))
			{
				pos++;
				name = name + ":" + scanNCName();
				prefixed = true;
			}
			// Remembers the end of the name, because the space skipped below while looking for
			// '::' or '(' must be handed back when the name stands alone.
			int after = pos;
			skipSpace();
			// Only an unprefixed name makes an axis, and space may stand before '::', as in "child
			// ::x"; an axis does not close an operand, so the name after it is a name.
			if (!prefixed && peek(0) == ':' && peek(1) == ':')
			{
				pos += 2;
				set(T_AXIS, name, false);
				return;
			}
			if (peek(0) == '(' && peek(1) != ':')
			{
				// Any prefixed name before '(' becomes T_EXTENSION_FUNCTION_NAME, even when its
				// local part matches a kind test.
				int kind = prefixed ? -1 : kindTestToken(name);
				// 'if' leaves the '(' unread, while kind tests and function names consume it.
				if (!prefixed && name == "if")
				{
					set(T_IF, name, false);
					return;
				}
				pos++;
				if (kind != -1)
					set(kind, name, false);
				else
					set(prefixed ? T_EXTENSION_FUNCTION_NAME : T_FUNCTION_NAME, name, false);
				return;
			}
			// for, some and every are keywords only when '$' follows, so an element named "for"
			// falls through to T_NAME.
			if (!prefixed && peek(0) == '$')
			{
				switch (name)
				{
					case "for":
						set(T_FOR, name, false);
						return;
					case "some":
						set(T_SOME, name, false);
						return;
					case "every":
						set(T_EVERY, name, false);
						return;
				}
			}
			// The white space and comments looked past above are skipped again by the next call.
			pos = after;
			set(T_NAME, name, true);
		}

		/// <summary>
		/// Keywords accepted in operator position, -1 for any other word; the word comparisons 'eq'
		/// to 'ge' get tokens of their own, apart from '=', '&lt;' and the other symbol forms.
		/// </summary>
		private static int operatorToken(string name)
		{
			switch (name)
			{
				case "and": return T_AND;
				case "or": return T_OR;
				case "div": return T_DIV;
				case "idiv": return T_IDIV;
				case "mod": return T_MOD;
				case "eq": return T_mionEQ;
				case "ne": return T_mionNE;
				case "lt": return T_mionLT;
				case "le": return T_mionLE;
				case "gt": return T_mionGT;
				case "ge": return T_mionGE;
				case "is": return T_IS;
				case "to": return T_TO;
				case "union": return T_UNION;
				case "intersect": return T_INTERSECT;
				case "except": return T_EXCEPT;
				case "instance": return T_INSTANCE;
				case "of": return T_OF;
				case "treat": return T_TREAT;
				case "as": return T_AS;
				case "castable": return T_CASTABLE;
				case "cast": return T_CAST;
				case "in": return T_IN;
				case "return": return T_RETURN;
				case "satisfies": return T_SATISFIES;
				case "then": return T_THEN;
				case "else": return T_ELSE;
				default: return -1;
			}
		}

		/// <summary>
		/// Names that become kind-test tokens before '(' instead of T_FUNCTION_NAME; -1 for any
		/// other name.
		/// </summary>
		private static int kindTestToken(string name)
		{
			switch (name)
			{
				case "node": return T_NODE;
				case "text": return T_TEXT;
				case "comment": return T_COMMENT;
				case "processing-instruction": return T_PI;
				case "element": return T_ELEMENT;
				case "attribute": return T_ATTRIBUTE;
				case "schema-element": return T_SCHEMA_ELEMENT;
				case "schema-attribute": return T_SCHEMA_ATTRIBUTE;
				case "document-node": return T_DOCUMENT_NODE;
				case "item": return T_ITEM;
				case "empty-sequence": return T_EMPTY_SEQUENCE;
				default: return -1;
			}
		}

		private void scanNumber()
		{
			int start = pos;
			// The kind grows with what is read: "12" stays T_INTEGER, "1.5" and "1." become
			// T_DECIMAL, "1.5e-3" becomes T_DOUBLE.
			int token = T_INTEGER;
			while (isDigit(peek(0)))
				pos++;
			if (peek(0) == '.')
			{
				token = T_DECIMAL;
				pos++;
				while (isDigit(peek(0)))
					pos++;
			}
			if (peek(0) == 'e' || peek(0) == 'E')
			{
				// An 'e' with no digits after its optional sign is handed back through mark, so
				// "3e" gives T_INTEGER "3", and 'e' is then read in operator position.
				int mark = pos;
				pos++;
				if (peek(0) == '+' || peek(0) == '-')
					pos++;
				if (isDigit(peek(0)))
				{
					token = T_DOUBLE;
					while (isDigit(peek(0)))
						pos++;
				}
				else
				{
					pos = mark;
				}
			}
			set(token, expr.Substring(start, pos - start), true);
		}

		/// <summary>
		/// A doubled quote inside the literal stands for one quote.
		/// </summary>
		private void scanLiteral(char quote)
		{
			int start = pos;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			pos++;
			for (;;)
			{
				if (pos >= expr.Length)
					throw new XPathParseException(XPathException.MISSING_QUOTE, new string[] { expr.Substring(start) }, start);
				char c = expr[pos++];
				if (c == quote)
				{
					// A quote not followed by another ends the literal; a pair consumes both and
					// appends one, so 'it''s' gives it's, and the other quote character is kept as
					// it stands.
					if (peek(0) != quote)
						break;
					pos++;
				}
				sb.Append(c);
			}
			set(T_LITERAL, sb.ToString(), true);
		}

		/// <summary>
		/// Reads prefix:local for variable names, with no wildcard, axis or call.
		/// </summary>
		private string scanQName()
		{
			string name = scanNCName();
			if (peek(0) == ':' && isNameStart(peek(1)))
			{
				pos++;
				name = name + ":" + scanNCName();
			}
			return name;
		}

		private string scanNCName()
		{
			// The first character is taken unchecked, since every caller tests isNameStart first;
			// ':' is no name character, so a QName comes from two calls.
			int start = pos;
			pos++;
			while (pos < expr.Length && isNameChar(expr[pos]))
				pos++;
			return expr.Substring(start, pos - start);
		}

		/// <summary>
		/// Skips white space and comments "(: ... :)", which may nest.
		/// </summary>
		private void skipSpace()
		{
			// Repeats so that space after a comment, and a following comment, are skipped too.
			for (;;)
			{
				while (pos < expr.Length && (expr[pos] == ' ' || expr[pos] == '\t' || expr[pos] == '\r' || expr[pos] == '\n'))
					pos++;
				if (peek(0) != '(' || peek(1) != ':')
					return;
				int start = pos;
				// depth counts open "(:", so "(: a (: b :) c :)" ends only at the last ":)".
				int depth = 0;
				do
				{
					if (pos >= expr.Length)
						throw new XPathParseException(XPathException.UNEXPECTED_END_OF_EXPRESSION, new string[0], start);
					if (peek(0) == '(' && peek(1) == ':')
					{
						depth++;
						pos += 2;
					}
					else if (peek(0) == ':' && peek(1) == ')')
					{
						depth--;
						pos += 2;
					}
					else
					{
						pos++;
					}
				}
				while (depth > 0);
			}
		}

		private void symbol(int token, int length, bool endsOperand)
		{
			// The value is the matched text itself, such as "<=" for T_LE.
			string text = expr.Substring(pos, length);
			pos += length;
			set(token, text, endsOperand);
		}

		private void set(int token, string value, bool endsOperand)
		{
			currentToken = token;
			currentTokenValue = value;
			// The next call reads this flag as its operator position.
			afterOperand = endsOperand;
		}

		private char peek(int offset)
		{
			int i = pos + offset;
			// Returns '\0' past the end, which no test here matches, so look-ahead needs no bounds
			// checks.
			return i < expr.Length ? expr[i] : '\0';
		}

		private static bool isDigit(char c)
		{
			return c >= '0' && c <= '9';
		}

		private static bool isNameStart(char c)
		{
			// Only letters and '_' start a name, so "-x" is T_MINUS then a name.
			return char.IsLetter(c) || c == '_';
		}

		private static bool isNameChar(char c)
		{
			// '-' and '.' are name characters, so "a-b" is one name and subtraction needs spaces,
			// as in "a - b".
			if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
				return true;
			switch (char.GetUnicodeCategory(c))
			{
				case System.Globalization.UnicodeCategory.NonSpacingMark:
				case System.Globalization.UnicodeCategory.SpacingCombiningMark:
				case System.Globalization.UnicodeCategory.EnclosingMark:
				case System.Globalization.UnicodeCategory.ModifierLetter:
					return true;
				default:
					return false;
			}
		}
	}
}
