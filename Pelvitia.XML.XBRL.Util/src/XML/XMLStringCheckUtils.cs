/*
 * Checks whether a whole string matches one XML grammar form, such as a name, a token list, a
 * quoted literal, a comment or an encoding name, and returns true or false without throwing for
 * malformed input. Every check is a static method that walks the string once with a position
 * index. Each character is tested with the per-character predicates of XMLCharCheckUtils, and the
 * string is accepted only when the walk stops exactly where the form must end. No state is shared
 * between calls, and isId and isPrefix reuse isNCName.
 */
using System;
using System.Xml.Serialization;

namespace Pelvitia.XML.XBRL.Util.XML
{
	/// <summary>
	/// 検査対象文字列の形式を検査する。
	/// </summary>
	public sealed class XMLStringCheckUtils
	{
		/// <summary>
		/// 検査対象文字列が Nameの形式であるか検査する。
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:Nameの形式である／False:Nameの形式でない</returns>
		public static bool isName(string str)
		{
			// A null or empty string is never a name, so every later index access is on a string
			// with at least one character.
			if (str == null || str.Length == 0)
				return false;

			// Only the first character is held to the stricter start-character test; the rest need
			// only pass isNameChar.
			if (!XMLCharCheckUtils.isNameStartChar(str[0]))
			{
				return false;
			}

			int len = str.Length;
			int pos = 1;
			// The scan stops at the first character that fails isNameChar.
			while (pos < len && XMLCharCheckUtils.isNameChar(str[pos]))
			{
				pos++;
			}

			// Accepting only a full scan rejects embedded separators: for "a b" the scan stops at
			// 1, which is not the length 3, so the result is false.
			return pos == len;
		}

		/// <summary>
		/// 検査対象文字列が Namesの形式であるか検査する。
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:Namesの形式である／False:Namesの形式でない</returns>
		public static bool isNames(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			int len = str.Length;
			int pos = 0;
			// Each pass of this loop consumes one name and then one run of spaces, so the string
			// must alternate name, spaces, name and so on.
			while (true)
			{
				// A name must begin here, so a leading space makes the string fail, as does a
				// character that cannot start a name after a space run.
				if (!XMLCharCheckUtils.isNameStartChar(str[pos]))
				{
					return false;
				}
				pos++;

				while (true)
				{
					// Reaching the end directly after a name character is the only way to succeed.
					if (pos == len)
						return true;

					if (!XMLCharCheckUtils.isNameChar(str[pos]))
					{
						break;
					}
					pos++;
				}

				// The character that ended the name must be a space, so "a,b" fails at the comma.
				if (!XMLCharCheckUtils.isSpace(str[pos]))
				{
					return false;
				}
				pos++;

				// At least one space has been consumed; hitting the end while still in spaces
				// means trailing whitespace, so "a " is rejected.
				while (true)
				{
					if (pos == len)
						return false;

					if (!XMLCharCheckUtils.isSpace(str[pos]))
					{
						break;
					}
					pos++;
				}
			}
		}

		/// <summary>
		/// 検査対象文字列が NCNameの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:NCNameの形式である／False:NCNameの形式でない</returns>
		public static bool isNCName(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			char ch = str[0];
			// The colon is rejected explicitly even if isNameStartChar accepts it, since the colon
			// is excluded from this form.
			if (!XMLCharCheckUtils.isNameStartChar(ch) || ch==':')
			{
				return false;
			}

			int len = str.Length;
			int pos = 1;
			while (pos < len)
			{
			    ch = str[pos];
				// A colon anywhere stops the scan short of the end, so "a:b" fails.
				if (!XMLCharCheckUtils.isNameChar(str[pos]) || ch == ':')
				{
					break;
				}
				pos++;
			}

			return pos == len;
		}

		/// <summary>
		/// 検査対象文字列が IDの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:IDの形式である／False:IDの形式でない</returns>
		public static bool isId(string str)
		{
			// An ID uses the same character rules as an NCName, so the result is exactly
			// isNCName's.
			return isNCName(str);
		}

		/// <summary>
		/// 検査対象文字列が QNameの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:QNameの形式である／False:QNameの形式でない</returns>
		public static bool isQName(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			char ch = str[0];
			// The prefix, or the whole name when there is no colon, must start like an NCName.
			if (!XMLCharCheckUtils.isNameStartChar(ch) || ch == ':')
			{
				return false;
			}

			int len = str.Length;
			int pos = 1;
			while (pos < len)
			{
				ch = str[pos];
				if (!XMLCharCheckUtils.isNameChar(str[pos]) || ch == ':')
				{
					break;
				}
				pos++;
			}

			// A scan that reaches the end without meeting a colon is an unprefixed name and is
			// accepted.
			if (pos == len)
				return true;

			// ch holds the character that stopped the scan; anything other than the single
			// separating colon is invalid.
			if (ch != ':')
				return false;
			
			pos++;
			// A trailing colon leaves an empty local part, so "a:" is false.
			if (pos == len)
			{
				return false;
			}

			ch = str[pos];
			// The local part must itself start like an NCName, so "a::b" fails here.
			if (!XMLCharCheckUtils.isNameStartChar(ch) || ch == ':')
			{
				return false;
			}
			pos++;

			// A second colon stops this scan early, so "a:b:c" ends at 3 rather than 5 and is
			// rejected.
			while (pos < len)
			{
				ch = str[pos];
				if (!XMLCharCheckUtils.isNameChar(str[pos]) || ch == ':')
				{
					break;
				}
				pos++;
			}

			return pos == len;
		}

		/// <summary>
		/// 検査対象文字列が Nmtokenの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:Nmtokenの形式である／False:Nmtokenの形式でない</returns>
		public static bool isNmtoken(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			int len = str.Length;
			int pos = 0;
			// Unlike isName, no start-character rule applies, so a token may begin with any name
			// character.
			while (pos < len && XMLCharCheckUtils.isNameChar(str[pos]))
			{
				pos++;
			}

			return pos == len;
		}

		/// <summary>
		/// 検査対象文字列が Nmtokensの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:Nmtokensの形式である／False:Nmtokensの形式でない</returns>
		public static bool isNmtokens(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			int len = str.Length;
			int pos = 0;
			while (true)
			{
				// Same alternation as isNames, but a token may start with any name character.
				if (!XMLCharCheckUtils.isNameChar(str[pos]))
				{
					return false;
				}
				pos++;

				while (true)
				{
					if (pos == len)
						return true;

					if (!XMLCharCheckUtils.isNameChar(str[pos]))
					{
						break;
					}
					pos++;
				}

				if (!XMLCharCheckUtils.isSpace(str[pos]))
				{
					return false;
				}
				pos++;

				while (true)
				{
					// Trailing spaces with no token after them make the string fail.
					if (pos == len)
						return false;

					if (!XMLCharCheckUtils.isSpace(str[pos]))
					{
						break;
					}
					pos++;
				}
			}
		}

		/// <summary>
		/// 検査対象文字列が EntityValueの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:EntityValueの形式である／False:EntityValueの形式でない</returns>
		public static bool isEntityValue(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			int len = str.Length;
			char ch = str[0];
			// The literal must open with a double or single quote, and that same character must
			// close it.
			if (ch != '"' && ch != '\'')
			{
				return false;
			}
			// Only the opening quote character ends the literal; the other quote kind is read as
			// an ordinary character.
			char quote = ch;

			int pos = 1;
			while (pos < len)
			{
				ch = str[pos];

				// The loop leaves at the first matching quote, and the final length test decides
				// whether that quote is the last character.
				if (ch == quote)
				{
					break;
				}
				else if (ch == '%')
				{
					// A '%' must begin a parameter-entity reference of the form %Name; with
					// nothing else allowed after the '%'.
					pos++;
					if (pos == len || !XMLCharCheckUtils.isNameStartChar(str[pos]))
					{
						return false;
					}
					pos++;

					while (pos < len && XMLCharCheckUtils.isNameChar(str[pos]))
						pos++;

					// A name that runs to the end or stops on anything but ';' is rejected.
					if (pos == len || str[pos] != ';')
						return false;

					pos++;
					continue;
				}
				else if (ch == '&')
				{
					pos++;
					// With pos just after '&', at least two more characters are required, since
					// even the shortest reference needs a name character or '#' plus its ';'.
					if (pos+1 >= len)
					{
						return false;
					}

					ch = str[pos];
					// A '#' starts a numeric character reference; otherwise a named entity
					// reference is expected.
					if (ch == '#')
					{
						pos++;
						if (pos == len)
						{
							return false;
						}

						int onum;
						int st = pos;
						ch = str[pos];
						// Only a lowercase 'x' selects hexadecimal, so "&#X41;" falls into the
						// decimal branch and fails because 'X' is not a digit.
						if (ch == 'x')
						{
							pos++;
							if (pos >= len || !XMLCharCheckUtils.isAsciiXDigit(str[pos]))
								return false;

							// st starts on the 'x', so moving it forward makes it mark the first
							// hex digit.
							st++;
							pos++;
							while (pos < len && XMLCharCheckUtils.isAsciiXDigit(str[pos]))
							{
								pos++;
							}

							while (st < pos && str[st] == '0') st++;

							// An all-zero value such as "&#x000;" would leave st equal to pos;
							// stepping back one keeps a single "0" so the substring is never
							// empty.
							if (st == pos)
								st--;

							// After leading zeros are stripped, at most 8 hex digits may remain,
							// so "&#x0000000041;" is checked as "41" and passes this limit.
							if (pos == len || str[pos] != ';' || pos-st>8)
							{
								return false;
							}

							try
							{
								// Any parse failure turns into a false result instead of an
								// exception reaching the caller.
								onum = Convert.ToInt32(str.Substring(st, pos-st), 16);
							}
							catch (FormatException)
							{
								return false;
							}
							catch (OverflowException)
							{
								return false;
							}
						}
						else
						{
							// The decimal form needs at least one digit right after '#', so "&#;"
							// is rejected.
							if (pos >= len || !XMLCharCheckUtils.isAsciiDigit(str[pos]))
							{
								return false;
							}

							pos++;
							while (pos < len && XMLCharCheckUtils.isAsciiDigit(str[pos]))
							{
								pos++;
							}

							while (st < pos && str[st] == '0') st++;

							if (st == pos)
								st--;

							// At most 10 significant decimal digits are allowed; a 10-digit value
							// such as 2147483648 still passes here but overflows Int32 below and
							// returns false.
							if (pos == len || str[pos] != ';' || pos-st>10)
							{
								return false;
							}


							try
							{
								onum = Convert.ToInt32(str.Substring(st, pos - st), 10);
							}
							catch (FormatException)
							{
								return false;
							}
							catch (OverflowException)
							{
								return false;
							}
						}

						// A reference to code 38 ('&') begins a second reference, so the text
						// after the first ';' must itself be a character or entity reference, as
						// in "&#38;#60;".
						if (onum == 38)
						{
							// Moves past the ';' of the first reference so the second one starts
							// being read.
							pos++;
							if (pos+1 >= len)
							{
								return false;
							}

							ch = str[pos];
							if (ch == '#')
							{
								pos++;
								if (pos == len)
								{
									return false;
								}

								int omult;
								st = pos;
								ch = str[pos];
								if (ch == 'x')
								{
									pos++;
									if (pos >= len || !XMLCharCheckUtils.isAsciiXDigit(str[pos]))
										return false;

									st++;
									pos++;
									while (pos < len && XMLCharCheckUtils.isAsciiXDigit(str[pos]))
									{
										pos++;
									}

									while (st < pos && str[st] == '0') st++;

									if (st == pos)
										st--;

									if (pos == len || str[pos] != ';' || pos-st>8)
									{
										return false;
									}

									try
									{
										omult = Convert.ToInt32(str.Substring(st, pos - st), 16);
									}
									catch (FormatException)
									{
										return false;
									}
									catch (OverflowException)
									{
										return false;
									}
								}
								else
								{
									if (pos >= len || !XMLCharCheckUtils.isAsciiDigit(str[pos]))
									{
										return false;
									}

									pos++;
									while (pos < len && XMLCharCheckUtils.isAsciiDigit(str[pos]))
									{
										pos++;
									}

									while (st < pos && str[st] == '0') st++;

									if (st == pos)
										st--;

									if (pos == len || str[pos] != ';' || pos-st>10)
									{
										return false;
									}


									try
									{
										omult = Convert.ToInt32(str.Substring(st, pos-st), 10);
									}
									catch (FormatException)
									{
										return false;
									}
									catch (OverflowException)
									{
										return false;
									}
								}

								// The second reference's code point must pass isUcs4Char as well.
								if (!XMLCharCheckUtils.isUcs4Char(omult))
								{
									return false;
								}
							}
							else if (XMLCharCheckUtils.isNameStartChar(ch))
							{
								pos++;
								while (pos < len && XMLCharCheckUtils.isNameChar(str[pos]))
								{
									pos++;
								}
								if (pos == len || str[pos] != ';')
								{
									return false;
								}
							
								pos++;
							}
							else
							{
								return false;
							}
						}
						else if (!XMLCharCheckUtils.isUcs4Char(onum))
						{
							return false;
						}
						pos++;
					}
					else if (XMLCharCheckUtils.isNameStartChar(ch))
					{
						pos++;
						while (pos < len && XMLCharCheckUtils.isNameChar(str[pos]))
						{
							pos++;
						}
						if (pos == len || str[pos] != ';')
						{
							return false;
						}
					
						pos++;
					}
					else
					{
						return false;
					}

				}
				else if (XMLCharCheckUtils.isChar(ch))
				{
					pos++;

					// A high surrogate is only valid when immediately followed by a low surrogate,
					// and the pair is consumed as one character.
					if (ch >= 0xD800 && ch <= 0xDBFF)
					{
						if (pos == len)
						{
							return false;
						}
						ch = str[pos];
						if (ch < 0xDC00 || ch > 0xDFFF)
						{
							return false;
						}
						pos++;
					}
				}
				else
				{
					return false;
				}
			}

			// The loop must have stopped on the closing quote as the last character: an unclosed
			// literal ends at len, and "'ab'x" stops at 3 when len - 1 is 4.
			return (pos == len - 1);
		}

		/// <summary>
		/// 検査対象文字列が AttValueの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:AttValueの形式である／False:AttValueの形式でない</returns>
		public static bool isAttValue(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			int len = str.Length;
			char ch = str[0];
			if (ch != '"' && ch != '\'')
			{
				return false;
			}
			char quote = ch;

			int pos = 1;
			while (pos < len)
			{
				ch = str[pos];

				if (ch == quote)
				{
					break;
				}
				// Content characters and ']' are accepted as plain text, while '&' and any other
				// character fall through to the branches below.
				if (XMLCharCheckUtils.isContentChar(ch) || (ch == ']' ))
				{
					pos++;

					// Surrogate pairs are validated the same way as in isEntityValue.
					if (ch >= 0xD800 && ch <= 0xDBFF)
					{
						if (pos == len)
						{
							return false;
						}
						ch = str[pos];
						if (ch < 0xDC00 || ch > 0xDFFF)
						{
							return false;
						}
						pos++;
					}
				}
				else if (ch == '&')
				{
					pos++;
					// Character and entity references are parsed as in isEntityValue, but with no
					// '%' handling and no nested reference after code 38.
					if (pos+1 >= len)
					{
						return false;
					}

					ch = str[pos];
					if (ch == '#')
					{
						pos++;
						if (pos == len)
						{
							return false;
						}

						int onum;
						int st = pos;
						ch = str[pos];
						if (ch == 'x')
						{
							pos++;
							if (pos == len || !XMLCharCheckUtils.isAsciiXDigit(str[pos]))
								return false;

							st++;
							pos++;
							while (pos < len && XMLCharCheckUtils.isAsciiXDigit(str[pos]))
							{
								pos++;
							}

							while (st < pos && str[st] == '0') st++;

							if (st == pos)
								st--;

							if (pos == len || str[pos] != ';' || pos-st>8)
							{
								return false;
							}

							try
							{
								onum = Convert.ToInt32(str.Substring(st, pos-st), 16);
							}
							catch (FormatException)
							{
								return false;
							}
							catch (OverflowException)
							{
								return false;
							}
						}
						else
						{
							if (pos >= len || !XMLCharCheckUtils.isAsciiDigit(str[pos]))
							{
								return false;
							}

							pos++;
							while (pos < len && XMLCharCheckUtils.isAsciiDigit(str[pos]))
							{
								pos++;
							}

							while (st < pos && str[st] == '0') st++;

							if (st == pos)
								st--;

							if (pos == len || str[pos] != ';' || pos-st>10)
							{
								return false;
							}


							try
							{
								onum = Convert.ToInt32(str.Substring(st, pos - st), 10);
							}
							catch (FormatException)
							{
								return false;
							}
							catch (OverflowException)
							{
								return false;
							}
						}
						// Besides the isUcs4Char test, a reference to 0x3C, the '<' character, is
						// rejected, so "&#60;" makes the value invalid.
						if (onum == 0x3C || !XMLCharCheckUtils.isUcs4Char(onum))
						{
							return false;
						}
						pos++;
					}
					else if (XMLCharCheckUtils.isNameStartChar(ch))
					{
						pos++;
						while (pos<len && XMLCharCheckUtils.isNameChar(str[pos]))
						{
							pos++;
						}
						if (pos == len || str[pos] != ';')
						{
							return false;
						}
						pos++;
					}
					else
					{
						return false;
					}

				}
				else
				{
					return false;
				}
			}

			// As in isEntityValue, the matching quote must be the final character.
			return (pos == len - 1);
		}

		/// <summary>
		/// 検査対象文字列が SystemLiteralの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:SystemLiteralの形式である／False:SystemLiteralの形式でない</returns>
		public static bool isSystemLiteral(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			char ch = str[0];
			if (ch != '"' && ch != '\'')
			{
				return false;
			}

			char quote = ch;
			int len = str.Length;
			int pos = 1;
			// uni_sg is true while a high surrogate is waiting for its low surrogate.
			bool uni_sg = false;

			while (pos < len)
			{
				ch = str[pos];
				// The scan stops at the closing quote or at the first character that fails isChar.
				if (ch == quote || !XMLCharCheckUtils.isChar(ch))
				{
					break;
				}

				if (uni_sg)
				{
					// Masking with 0xFC00 keeps the top six bits, so the test accepts exactly
					// 0xDC00 to 0xDFFF as the expected low surrogate.
					if (((ch & 0xFC00) != 0xDC00))
					{
						return false;
					}
					uni_sg = false;
				}
				else if ((ch & 0xFC00) == 0xD800)
				{
					uni_sg = true;
				}
				pos++;
			}

			// A lone quote fails because pos becomes 1, which is not len - 1 = 0; a high surrogate
			// just before the quote fails through uni_sg.
			return (pos == len - 1 && ch == quote && !uni_sg);
		}

		/// <summary>
		/// 検査対象文字列が PubidLiteralの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:PubidLiteralの形式である／False:PubidLiteralの形式でない</returns>
		public static bool isPubidLiteral(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			char ch = str[0];
			if (ch != '"' && ch != '\'')
			{
				return false;
			}

			char quote = ch;
			int len = str.Length;
			int pos = 1;

			while (pos < len)
			{
				ch = str[pos];
				// Every character between the quotes must pass isPubidChar, and the first that
				// fails ends the scan.
				if (ch == quote || !XMLCharCheckUtils.isPubidChar(ch))
				{
					break;
				}

				pos++;
			}

			// Stopping on an invalid character at the last index still fails, because ch must also
			// be the quote.
			return (pos == len - 1 && ch == quote);
		}

		/// <summary>
		/// 検査対象文字列が Commentの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:Commentの形式である／False:Commentの形式でない</returns>
		public static bool isComment(string str)
		{
			// Seven characters is the shortest comment, "<!---->", so anything shorter is rejected
			// before indexing.
			if (str == null || str.Length < 7)
				return false;

			int len = str.Length;
			if (str[0] != '<' || str[1] != '!' || str[2] != '-' || str[3] != '-')
			{
				return false;
			}

			int pos = 4;
			while (pos < len)
			{
			    char ch = str[pos];
				// A '-' is allowed inside the text only when the next character is not '-', and
				// that next character is then tested by isChar below.
				if (ch == '-')
				{
					pos++;
					if (pos == len)
						return false;

					ch = str[pos];
					if (ch=='-')
					{
						pos++;
						// A "--" pair is valid only as the closing marker, so "<!-- a -- b -->"
						// and "<!--a--->" both fail here.
						if (pos != len-1)
							return false;
						return (str[pos] == '>');
					}
				}

				if (XMLCharCheckUtils.isChar(ch))
				{
					pos++;
				}
				else
				{
					// A character that fails isChar ends the scan, and so does running out of
					// input without the closing "-->", both giving false.
					break;
				}
			}

			return false;
		}

		/// <summary>
		/// 検査対象文字列が EncNameの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:EncNameの形式である／False:EncNameの形式でない</returns>
		public static bool isEncName(string str)
		{
			if (str == null || str.Length == 0)
				return false;

			// The first character must pass isAsciiAlpha, while later ones are checked with
			// isEncNameChar.
			if (!XMLCharCheckUtils.isAsciiAlpha(str[0]))
			{
				return false;
			}

			int len = str.Length;
			int pos = 1;
			while (pos < len && XMLCharCheckUtils.isEncNameChar(str[pos]))
			{
				pos++;
			}

			return pos == len;
		}

		/// <summary>
		/// 検査対象文字列が VersionNumの形式であるか検査する
		/// </summary>
		/// <param name="str">検査対象文字列</param>
		/// <returns>True:VersionNumの形式である／False:VersionNumの形式でない</returns>
		public static bool isVersionNum(string str)
		{
			if (str == null ||str.Length == 0)
				return false;

			int len = str.Length;
			int pos = 0;
			// Every character must pass isVersionNumChar; the method imposes no further structure.
			while (pos < len && XMLCharCheckUtils.isVersionNumChar(str[pos]))
			{
				pos++;
			}

			return pos == len;
		}

        /// <summary>
        /// 検査対象文字列で 空白文字を除く次のindex番目
        /// </summary>
        /// <param name="str">検査対象文字列</param>
        /// <param name="start">開始位置</param>
        /// <returns>空白文字を除く次のindex番目 ※見つからんない：-1</returns>
        public static int getNextNots(string str, int start)
        {
            // A null string, a negative start or a start at or past the end gives -1 rather than
            // an exception.
            if (str == null || start < 0 || start>=str.Length)
            {
                return -1;
            }
            int len = str.Length;
            // Returns the first index at or after start that fails isSpace, so ("  ab", 0) gives 2
            // and a tail of only spaces gives -1.
            for (int i = start; i < len; i++)
            {
                if (!XMLCharCheckUtils.isSpace(str[i]))
                {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// 検査対象文字列がPrefixの形式であるか検査する
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns>True:Prefixの形式である／False:Prefixの形式でない</returns>
        public static bool isPrefix(string prefix)
        {
            // isNCName rejects null and empty input, so prefix.Length below is safe.
            if (!XMLStringCheckUtils.isNCName(prefix))
            {
                return false;
            }
            // Any prefix whose first three characters match "xml" ignoring case is rejected, so
            // "xmlns" and "XmLa" are false while "xm" is true.
            if (prefix.Length >= 3)
            {
                string _prefix = prefix.Substring(0, 3);
                if (_prefix.ToUpper().Equals("xml".ToUpper()))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
