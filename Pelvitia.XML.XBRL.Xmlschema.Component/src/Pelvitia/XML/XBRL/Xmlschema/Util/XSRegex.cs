namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Converts the value of a pattern facet (XML Schema regular expression) into a pattern the
	/// platform regex engine runs. XML Schema expressions match the whole value and know the
	/// name-character escapes \i, \c; ^ and $ are ordinary characters there.
	/// </summary>
	public sealed class XSRegex
	{
		private const string NAME_START = @"\p{L}\p{Nl}_:";
		private const string NAME_CHAR = @"\p{L}\p{Nl}\p{Nd}\p{Mn}\p{Mc}\p{Lm}_:.\-\u00B7";

		private XSRegex()
		{
		}

		/// <exception cref="XMLSchemaException">the expression is not a valid regular expression (6108)</exception>
		public static string toJavaRegex(string pattern)
		{
			if (pattern == null)
			{
				throw new XMLSchemaException(6108, new object[] { "null" });
			}
			StringBuilder sb = new StringBuilder("^(?:");
			int depth = 0; // nesting of character classes
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '\\' && i + 1 < pattern.Length)
				{
					char n = pattern[++i];
					switch (n)
					{
						case 'i': sb.Append(depth > 0 ? NAME_START : "[" + NAME_START + "]"); break;
						case 'I': sb.Append(depth > 0 ? @"\P{L}" : "[^" + NAME_START + "]"); break;
						case 'c': sb.Append(depth > 0 ? NAME_CHAR : "[" + NAME_CHAR + "]"); break;
						case 'C': sb.Append(depth > 0 ? @"\W" : "[^" + NAME_CHAR + "]"); break;
						default: sb.Append('\\').Append(n); break;
					}
				}
				else if (c == '[')
				{
					depth++;
					sb.Append(c);
				}
				else if (c == ']' && depth > 0)
				{
					depth--;
					sb.Append(c);
				}
				else if (depth == 0 && (c == '^' || c == '$'))
				{
					sb.Append('\\').Append(c);
				}
				else
				{
					sb.Append(c);
				}
			}
			sb.Append(@")\z");
			string result = sb.ToString();
			try
			{
				new Regex(result);
			}
			catch (ArgumentException)
			{
				throw new XMLSchemaException(6108, new object[] { pattern });
			}
			return result;
		}

		/// <summary>Runs a pattern made by toJavaRegex against a value.</summary>
		public static bool matches(string regex, string value)
		{
			return Regex.IsMatch(value == null ? "" : value, regex);
		}
	}
}
