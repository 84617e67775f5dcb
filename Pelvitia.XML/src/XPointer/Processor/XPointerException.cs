/*
 * Builds the text of XPointer errors. A static table maps each numeric code to a message template.
 * Message joins a bracketed prefix, chosen by the error kind, with that template, and fills {0}
 * with the optional argument.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XPointer.Processor
{
	/// <summary>
	/// Error in parsing or evaluating an XPointer. The kind is one of the ErrorCode values; the
	/// code selects the message, and the optional argument (a token, a prefix, a name) is put
	/// into it.
	/// </summary>
	public class XPointerException : SystemException
	{
		/// <summary>
		/// Keyed by boxed int. The Hashtable indexer returns null for a code that is absent rather
		/// than throwing, and Message relies on that.
		/// </summary>
		private static readonly Hashtable messages = new Hashtable();

		/// <summary>
		/// One of the ErrorCode constants. Any value other than SYNTAX_ERR or SEMANTIC_ERR,
		/// FATAL_ERR included, gets the fatal prefix.
		/// </summary>
		private short type;
		private int code;
		/// <summary>
		/// Null when the two-argument constructor is used. String.Format then puts an empty string
		/// in place of {0}.
		/// </summary>
		private string argument;

		/// <summary>
		/// Runs once before the type is first used, so the table is complete before any Message is
		/// read.
		/// </summary>
		static XPointerException()
		{
			messages[0] = "Internal error.";
			messages[4097] = "An illegal token appears: {0}";
			messages[4098] = "An unexpected token appears.";
			messages[4099] = "Illegal location step.";
			messages[4100] = "The literal is not closed.";
			messages[4101] = "The XPointer is empty.";
			messages[4102] = "The XPointer is not well-formed.";
			messages[4110] = "The namespace prefix is not bound: {0}";
			messages[4113] = "An operand is missing after the operator.";
			messages[8193] = "The operator has no operand.";
			messages[8194] = "An operator is missing.";
			messages[8197] = "Too many arguments.";
			messages[8199] = "A right parenthesis is expected.";
			messages[8200] = "Too few arguments.";
			messages[8201] = "A node test is expected.";
			messages[8202] = "The node type is not in the XPointer data model.";
			messages[8203] = "An attribute node has no points.";
			messages[8204] = "The results cannot be compared.";
			messages[8205] = "The expression does not give a location-set.";
			messages[8206] = "The closing bracket does not match.";
			messages[8218] = "Variables are not supported: {0}";
			messages[8222] = "The length given to string-range is negative.";
			messages[8225] = "The point index is out of range.";
			messages[8226] = "The range has no end point.";
			messages[8228] = "The range has no start point.";
			messages[8229] = "An argument is missing.";
			messages[8230] = "The start point of the range is after its end point.";
			messages[8231] = "The XPointer identifies no location.";
			messages[8257] = "A range between different character containers is not allowed.";
			messages[8258] = "A namespace node has no points.";
		}

		public XPointerException(short type, int code)
		{
			this.type = type;
			this.code = code;
		}

		public XPointerException(short type, int code, string argument)
			: this(type, code)
		{
			this.argument = argument;
		}

		public virtual int Code
		{
			get { return code; }
		}

		public override string Message
		{
			get
			{
				string kind;
				switch (type)
				{
					case ErrorCode.SYNTAX_ERR:
						kind = "[XPOINTER SYNTAX ERROR] ";
						break;
					case ErrorCode.SEMANTIC_ERR:
						kind = "[XPOINTER SEMANTIC ERROR] ";
						break;
					default:
						kind = "[XPOINTER FATAL ERROR] ";
						break;
				}
				// Example: code 9999 is not in the table, so the text becomes "Error 9999." after
				// the kind prefix.
				string text = (string)messages[code];
				if (text == null)
				{
					text = "Error " + code + ".";
				}
				// Example: type SYNTAX_ERR, code 4097 and argument "]" give "[XPOINTER SYNTAX
				// ERROR] An illegal token appears: ]". A template without {0} ignores the
				// argument.
				return kind + String.Format(text, argument);
			}
		}
	}
}
