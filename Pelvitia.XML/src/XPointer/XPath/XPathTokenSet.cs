using System.Collections;

namespace Pelvitia.XML.XPointer.XPath
{
	/// <summary>
	/// The token ids of XPointer expressions. The high byte of an id gives its group (0x01
	/// separators, 0x02 name tests, 0x04 node types, 0x08 operators, 0x10 functions, 0x20 axis
	/// names, 0x40 literals, numbers and variables). "*" is both a name test and an operator,
	/// so its entry carries both group bits until the tokenizer settles it; "range" is the
	/// function.
	/// </summary>
	public class XPathTokenSet
	{
		private const int SEPARATOR = 0x100;
		private const int NAME_TEST = 0x200;
		private const int NODE_TYPE = 0x400;
		private const int OPERATOR = 0x800;
		private const int FUNCTION_NAME = 0x1000;
		private const int AXIS_NAME = 0x2000;
		private const int IMMEDIATE = 0x4000;

		private Hashtable tokens = new Hashtable();

		public XPathTokenSet()
		{
			string[] separators = { "(", ")", "[", "]", ".", "..", "@", ",", "::" };
			for (int i = 0; i < separators.Length; i++)
				tokens[separators[i]] = SEPARATOR + 1 + i;
			tokens["*"] = NAME_TEST | OPERATOR | 0xD0;
			string[] nodeTypes = { "comment", "text", "processing-instruction", "node", "point" };
			for (int i = 0; i < nodeTypes.Length; i++)
				tokens[nodeTypes[i]] = NODE_TYPE + 1 + i;
			string[] operators = { "and", "or", "mod", "div", null, "/", "//", "|", "+", "-", null, "=", "!=", "<", "<=", ">", ">=" };
			for (int i = 0; i < operators.Length; i++)
				if (operators[i] != null)
					tokens[operators[i]] = OPERATOR + 1 + i;
			string[] functions = { "last", "position", "count", "id", "local-name", "namespace-uri", "name", "string",
				"concat", "starts-with", "contains", "substring-before", "substring-after", "substring", "string-length",
				"normalize-space", "translate", "boolean", "not", "true", "false", "lang", "number", "sum", "floor",
				"ceiling", "round" };
			for (int i = 0; i < functions.Length; i++)
				tokens[functions[i]] = FUNCTION_NAME + 1 + i;
			string[] xpointerFunctions = { "range-to", "string-range", "range-inside", "start-point", "end-point", "here", "origin" };
			for (int i = 0; i < xpointerFunctions.Length; i++)
				tokens[xpointerFunctions[i]] = FUNCTION_NAME + 0x31 + i;
			tokens["range"] = FUNCTION_NAME + 0xD2;
			string[] axes = { "ancestor", "ancestor-or-self", "attribute", "child", "descendant", "descendant-or-self",
				"following", "following-sibling", "namespace", "parent", "preceding", "preceding-sibling", "self" };
			for (int i = 0; i < axes.Length; i++)
				tokens[axes[i]] = AXIS_NAME + 1 + i;
		}

		/// <summary>
		/// The id of the token text, or 0 when it is no token.
		/// </summary>
		public virtual int getTokenID(string token)
		{
			object id = tokens[token];
			return (id == null) ? 0 : (int)id;
		}

		public static bool isDigit(char c)
		{
			return '0' <= c && c <= '9';
		}

		public static bool isSeparatorID(int id)
		{
			return (id & 0xFF00) == SEPARATOR;
		}

		public static bool isNameTestID(int id)
		{
			return (id & 0xFF00) == NAME_TEST;
		}

		public static bool isNodeTypeID(int id)
		{
			return (id & 0xFF00) == NODE_TYPE;
		}

		/// <summary>
		/// A name test or a node type.
		/// </summary>
		public static bool isNodeTestID(int id)
		{
			return isNameTestID(id) || isNodeTypeID(id);
		}

		public static bool isOperatorID(int id)
		{
			return (id & 0xFF00) == OPERATOR;
		}

		public static bool isFunctionNameID(int id)
		{
			return (id & 0xFF00) == FUNCTION_NAME;
		}

		public static bool isAxisNameID(int id)
		{
			return (id & 0xFF00) == AXIS_NAME;
		}

		public static bool isImmediateID(int id)
		{
			return (id & 0xFF00) == IMMEDIATE;
		}

		/// <summary>
		/// The operator id of a token that may be an operator, else 0.
		/// </summary>
		public static int toOperatorTokenID(int id)
		{
			return ((id & OPERATOR) != 0) ? OPERATOR | (id & 0xFF) : 0;
		}

		/// <summary>
		/// The name test id of a token that may be a name test, else 0.
		/// </summary>
		public static int toNameTestTokenID(int id)
		{
			return ((id & NAME_TEST) != 0) ? NAME_TEST | (id & 0xFF) : 0;
		}

		/// <summary>
		/// The axis id of an axis name, else 0.
		/// </summary>
		public static int toAxisNameTokenID(int id)
		{
			return ((id & AXIS_NAME) != 0) ? AXIS_NAME | (id & 0xFF) : 0;
		}
	}
}
