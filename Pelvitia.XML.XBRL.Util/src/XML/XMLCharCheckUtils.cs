using System;
using System.Xml;

namespace Pelvitia.XML.XBRL.Util.XML
{
	/// <summary>
	/// Character classes of the XML 1.0 grammar, used by XMLStringCheckUtils. Checks take one
	/// UTF-16 code unit; a high surrogate counts as a Char (its pair is checked by the caller).
	/// </summary>
	public sealed class XMLCharCheckUtils
	{
		private XMLCharCheckUtils()
		{
		}

		/// <summary>Char: #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD], plus a high surrogate.</summary>
		public static bool isChar(char ch)
		{
			return XmlConvert.IsXmlChar(ch) || char.IsHighSurrogate(ch);
		}

		/// <summary>Char given as a code point (a character reference): up to #x10FFFF.</summary>
		public static bool isUcs4Char(int ch)
		{
			return ch == 0x9 || ch == 0xA || ch == 0xD
				|| (ch >= 0x20 && ch <= 0xD7FF)
				|| (ch >= 0xE000 && ch <= 0xFFFD)
				|| (ch >= 0x10000 && ch <= 0x10FFFF);
		}

		/// <summary>A Char of character data: not '&lt;', '&amp;' or ']'.</summary>
		public static bool isContentChar(char ch)
		{
			return isChar(ch) && ch != '<' && ch != '&' && ch != ']';
		}

		/// <summary>S: #x20 | #x9 | #xD | #xA.</summary>
		public static bool isSpace(char ch)
		{
			return ch == 0x20 || ch == 0x9 || ch == 0xD || ch == 0xA;
		}

		/// <summary>The first character of a name, ':' excluded (NCName).</summary>
		public static bool isNameStartChar(char ch)
		{
			return XmlConvert.IsStartNCNameChar(ch);
		}

		/// <summary>A character of a name, ':' excluded (NCName).</summary>
		public static bool isNameChar(char ch)
		{
			return XmlConvert.IsNCNameChar(ch);
		}

		/// <summary>PubidChar.</summary>
		public static bool isPubidChar(char ch)
		{
			return XmlConvert.IsPublicIdChar(ch);
		}

		/// <summary>EncName after its first letter: [A-Za-z0-9._] | '-'.</summary>
		public static bool isEncNameChar(char ch)
		{
			return isAsciiAlpha(ch) || isAsciiDigit(ch) || ch == '.' || ch == '_' || ch == '-';
		}

		/// <summary>VersionNum: [a-zA-Z0-9_.:] | '-'.</summary>
		public static bool isVersionNumChar(char ch)
		{
			return isAsciiAlpha(ch) || isAsciiDigit(ch) || ch == '_' || ch == '.' || ch == ':' || ch == '-';
		}

		public static bool isAsciiAlpha(char ch)
		{
			return (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z');
		}

		public static bool isAsciiDigit(char ch)
		{
			return ch >= '0' && ch <= '9';
		}

		public static bool isAsciiXDigit(char ch)
		{
			return isAsciiDigit(ch) || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
		}
	}
}
