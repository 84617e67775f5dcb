/*
 * Splits an XPointer/XPath expression string into integer token IDs, producing one token per read
 * of NextTokenID and exposing the text of the current and previous token alongside their IDs.
 * Setting PatternString, directly or through the string constructor, resets all scanning state and
 * must be done before tokens are read. NextTokenID first tries symbol tokens through
 * getNoNCNameTokenID, then numbers, then names; a name becomes an operator, node type or function
 * name, axis name, "prefix:*" test or plain or prefixed name depending on the previous token ID
 * and the characters that follow it. Token text is mapped to IDs through one XPathTokenSet shared
 * by all instances and created by the first constructor call. Any malformed input raises
 * XPointerException with SYNTAX_ERR and a numeric detail code.
 */
using System;

namespace Pelvitia.XML.XPointer.XPath
{
	
	/// <summary>
	/// This Class scans TokenID for the characters of xpointer expression which
	/// was given with the constructor.
	/// </summary>
	public class XPathTokenizer
	{
		/// <summary>
		/// Only the starting capacity of the token builder; longer tokens grow it.
		/// </summary>
		protected internal const int DEFAULT_BUFFER_SIZE = 16;
		protected internal const System.String STRING_EMPTY = "";
		protected internal System.String patternString;
		/// <summary>
		/// Cached length of patternString; hasMoreToken and skipWhiteSpace use it as the upper
		/// bound of currentPosition.
		/// </summary>
		protected internal int patternLength;
		/// <summary>
		/// 0 means no token has been scanned yet or the end of the pattern was reached.
		/// </summary>
		protected internal int currentTokenID;
		protected internal int previousTokenID;
		/// <summary>
		/// Holds the text of the current token only; NextTokenID clears it before each scan, and a
		/// literal keeps its surrounding quotes here.
		/// </summary>
		protected internal System.Text.StringBuilder token;
		protected internal System.String previousTokenString;
		/// <summary>
		/// Both constructors call this first because the PatternString setter clears token, which
		/// must already exist.
		/// </summary>
		private void InitBlock()
		{
			currentTokenID = 0;
			previousTokenID = 0;
			token = new System.Text.StringBuilder(DEFAULT_BUFFER_SIZE);
			previousTokenString = STRING_EMPTY;
		}
		virtual public System.String PatternString
		{
			set
			{
				// A null pattern is rejected with detail code 4101.
				if (null == value)
					throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4101);
				patternString = value;
				patternLength = value.Length;
				currentPosition = 0;
				currentTokenID = 0;
				previousTokenID = 0;
				token.Length = 0;
				previousTokenString = STRING_EMPTY;
				// Leading whitespace is skipped here so that a pattern holding only whitespace,
				// such as "  ", leaves currentPosition equal to patternLength and fails the check
				// below with the same code as null.
				skipWhiteSpace();
				if (!hasMoreToken())
					throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4101);
			}
			
		}
		virtual public int PreviousTokenID
		{
			get
			{
				return previousTokenID;
			}
			
		}
		virtual public int CurrentTokenID
		{
			get
			{
				return currentTokenID;
			}
			
		}
		virtual public int NextTokenID
		{
			get
			{
				// The token being replaced is saved first, so PreviousTokenString and
				// PreviousTokenID always describe the token consumed by the prior call, even when
				// this call returns 0 at the end of the pattern.
				previousTokenID = currentTokenID;
				previousTokenString = token.ToString();
				currentTokenID = 0;
				token.Length = 0;
				skipWhiteSpace();
				if (!hasMoreToken())
					return 0;
				// The first character is consumed before classification, so every branch below
				// starts with currentPosition just past it.
				char tempChar = patternString[currentPosition];
				token.Append(tempChar);
				currentPosition++;
				
				// Symbol tokens such as "//", "<=" or a literal are complete here; a nonzero ID
				// ends the scan.
				currentTokenID = getNoNCNameTokenID(tempChar);
				if (0 != currentTokenID)
					return currentTokenID;
				if (XPathTokenSet.isDigit(tempChar))
				{
					// A leading digit starts a number: "12.5" ends up wholly in token and gets the
					// number ID 16386, the same ID the '.' case gives to ".5".
					appendDigits();
					currentTokenID = 16386;
				}
				else if ('_' == tempChar || XMLCharClass.isLetter(tempChar))
				{
					// Collects the rest of the name; on exit tempChar is either the unconsumed
					// character that stopped the loop or, at the end of input, the last character
					// appended.
					while (hasMoreToken())
					{
						tempChar = patternString[currentPosition];
						if (!isNCNameChar(tempChar))
							break;
						token.Append(tempChar);
						currentPosition++;
					}
					// In operator position the whole word must map to an operator ID, otherwise
					// the scan fails with 4098; for example a name in first position never takes
					// this branch because previousTokenID is 0.
					if (shouldBeOperatorToken())
					{
						currentTokenID = xpathTokens.getTokenID(token.ToString());
						currentTokenID = XPathTokenSet.toOperatorTokenID(currentTokenID);
						if (0 != currentTokenID)
							return currentTokenID;
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4098);
					}
					// Returns nonzero only when the name is followed, after optional whitespace,
					// by '(' and is a known node type or function name.
					currentTokenID = NodeTypeAndFunctionNameID;
					if (0 != currentTokenID)
						return currentTokenID;
					// Checks the character right after the name for a colon; currentPosition still
					// points at it, so the second character is read at offset 1.
					if (hasMoreToken() && ':' == tempChar)
					{
						if (hasMoreToken(1))
						{
							char secondColonChar = patternString[currentPosition + 1];
							if (':' == secondColonChar)
							{
								// For "child::x" the name becomes an axis name and "::" is left
								// unconsumed; the next call reads it through the ':' case of
								// getNoNCNameTokenID.
								currentTokenID = xpathTokens.getTokenID(token.ToString());
								currentTokenID = XPathTokenSet.toAxisNameTokenID(currentTokenID);
								if (0 != currentTokenID)
									return currentTokenID;
								throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4099);
							}
							else if ('*' == secondColonChar)
							{
								// "xs:*" consumes the colon and the star and yields ID 514 with
								// the whole text in token.
								token.Append(":*");
								currentPosition += 2;
								currentTokenID = 514;
								return currentTokenID;
							}
							else if ('_' == secondColonChar || XMLCharClass.isLetter(secondColonChar))
							{
								// "xs:name" yields the same ID 515 as an unprefixed name, with the
								// prefix and colon kept in token.
								token.Append(':');
								currentPosition++;
								appendNCName();
								currentTokenID = 515;
								return currentTokenID;
							}
							else
							{
								// Any other character after the colon is an error whose text
								// includes the colon and that character unless it is whitespace;
								// "a:1" reports "a:1".
								token.Append(tempChar);
								if (!XMLCharClass.isWhiteSpace(secondColonChar))
								{
									token.Append(secondColonChar);
								}
								currentPosition += 2;
								throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
							}
						}
						else
						{
							// A trailing colon, as in "a:", is reported with the text "a:".
							token.Append(tempChar);
							currentPosition++;
							throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
						}
					}
					// Whitespace is allowed before "::", so "child ::x" is still an axis; if no
					// "::" follows, the position is restored to just after the name.
					int oldSyncPos = currentPosition;
					skipWhiteSpace();
					if (hasMoreToken(1) && ':' == patternString[currentPosition] && ':' == patternString[currentPosition + 1])
					{
						currentTokenID = xpathTokens.getTokenID(token.ToString());
						currentTokenID = XPathTokenSet.toAxisNameTokenID(currentTokenID);
						if (0 != currentTokenID)
							return currentTokenID;
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4099);
					}
					else
					{
						currentPosition = oldSyncPos;
					}
					currentTokenID = 515;
				}
				else
				{
					// Any other single character is looked up as it stands, and an unknown
					// character fails with 4097 naming it.
					currentTokenID = xpathTokens.getTokenID(token.ToString());
					if (0 == currentTokenID)
					{
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
					}
					// ID 2058 is changed to 2059 when there is no previous token or the previous
					// one is an operator or has ID 257, 259 or 264; this set differs from
					// shouldBeOperatorToken's, which also includes 263 and 265.
					if ((2058 == currentTokenID) && (XPathTokenSet.isOperatorID(previousTokenID) || (previousTokenID == 0) || (previousTokenID == 257) || (previousTokenID == 259) || (previousTokenID == 264)))
					{
						currentTokenID = 2059;
					}
				}
				return currentTokenID;
			}
			
		}
		virtual public System.String PreviousTokenString
		{
			get
			{
				return previousTokenString;
			}
			
		}
		virtual public System.String CurrentTokenString
		{
			get
			{
				return token.ToString();
			}
			
		}
		virtual public System.String CurrentLiteralTokenString
		{
			get
			{
				// Only a literal, the ID 16385 given by the quote case, has inner text; any other
				// token gives null.
				if (16385 == currentTokenID)
				{
					try
					{
						// Drops the opening and closing quote: token "'ab'" has length 4, so
						// Substring(1, 2) gives "ab", and the empty literal "''" gives an empty
						// string.
						return token.ToString().Substring(1, (token.Length - 1)- (1));
					}
					catch (System.ArgumentOutOfRangeException)
					{
						return null;
					}
				}
				return null;
			}
			
		}
		protected internal virtual int NodeTypeAndFunctionNameID
		{
			get
			{
				// Peeks ahead without consuming: both non-throwing paths restore the saved
				// position, so the whitespace and the '(' are read by later calls.
				int oldPos = currentPosition;
				skipWhiteSpace();
				
				if (hasMoreToken() && '(' == patternString[currentPosition])
				{
					int tokenID = xpathTokens.getTokenID(token.ToString());
					if (XPathTokenSet.isNodeTypeID(tokenID) || XPathTokenSet.isFunctionNameID(tokenID))
					{
						currentPosition = oldPos;
						return tokenID;
					}
					
					// A name directly followed by '(' that is neither a node type nor a function
					// name fails at once with 4097.
					throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
				}
				
				currentPosition = oldPos;
				return 0;
			}
			
		}
		/// <summary>
		/// Index of the next unread character in patternString; every scanning helper advances it
		/// and no helper moves it backward except the peeks that restore a saved value.
		/// </summary>
		protected internal int currentPosition = 0;
		
		/// <summary>
		/// Constructor of XPointer tokenizer.
		/// </summary>
		public XPathTokenizer()
		{
			InitBlock();
			initializeStatics();
			
			// With no pattern, patternLength 0 makes hasMoreToken false, so NextTokenID returns 0
			// until PatternString is set.
			patternString = null;
			patternLength = 0;
			currentPosition = 0;
			currentTokenID = 0;
			previousTokenID = 0;
			previousTokenString = STRING_EMPTY;
		}
		
		/// <summary>
		/// Constructor of XPointer tokenizer.
		/// </summary>
		public XPathTokenizer(System.String patternString)
		{
			InitBlock();
			initializeStatics();
			
			// Goes through the setter, so a null or blank pattern makes this constructor throw.
			PatternString = patternString;
		}
		protected internal virtual void  initializeStatics()
		{
			lock (this)
			{
				// The token set is static, so only the first tokenizer constructed builds it and
				// every later instance reuses it.
				if (null == xpathTokens)
				{
					xpathTokens = new XPathTokenSet();
				}
			}
		}
		
		/// <summary>
		/// Checking current position is till within  pattern string length.
		/// </summary>
		protected internal bool hasMoreToken()
		{
			// True while at least one unread character remains.
			return currentPosition < patternLength;
		}
		
		/// <summary>
		/// This method does not move the sync position of the tokenizer's
		/// internal parsing.
		/// </summary>
		protected internal bool hasMoreToken(int offset)
		{
			// Offset 1 asks whether a second character after the current one exists, which the
			// two-character checks for "::" and "prefix:" need.
			return currentPosition + offset < patternLength;
		}
		
		/// <summary>
		/// Skip space characters.
		/// </summary>
		protected internal  void  skipWhiteSpace()
		{
			// Leaves currentPosition at the first character that is not tab, LF, CR or space, or
			// at patternLength.
			while (currentPosition < patternLength)
			{
				char currentChar = patternString[currentPosition];
				if (!XMLCharClass.isWhiteSpace(currentChar))
					return ;
				currentPosition++;
			}
		}
		
		/// <summary>
		/// Scan token which has no NCName form.
		/// </summary>
		/// <param name="currentChar">current character for scanning
		/// </param>
		protected internal virtual int getNoNCNameTokenID(char currentChar)
		{
			// Called with the first character already appended and consumed; returns 0 for
			// characters not listed below, such as digits, letters, '_', '(' or '[', so
			// NextTokenID can go on to numbers, names and plain lookup.
			int result = 0; // currentTokenID
			char nextChar;
			switch (currentChar)
			{
				
				// '!' is valid only as "!="; a lone '!' fails with 4097.
				case '!': 
					if (hasMoreToken())
					{
						nextChar = patternString[currentPosition];
						if ('=' == nextChar)
						{
							token.Append('=');
							currentPosition++;
							result = xpathTokens.getTokenID(token.ToString());
						}
					}
					if (0 == result)
					{
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
					}
					break;
				
				
				case '$': 
					// '$' must be followed by a qualified name, which is appended after the '$':
					// "$ns:v" gives token "$ns:v" with ID 16387.
					if (hasMoreToken() && appendQName())
					{
						result = 16387;
					}
					if (0 == result)
					{
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
					}
					break;
				
				
				case '"': 
				case '\'': 
					// A quote at the very end of the pattern fails with 4100; otherwise the
					// opposite quote is passed as the character forbidden inside the literal.
					if (!hasMoreToken())
					{
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4100);
					}
					char otherDelim = ('\'' == currentChar)?'\"':'\'';
					appendLiteral(currentChar, otherDelim);
					result = 16385;
					break;
				
				
				case ':':  //Colon Token
					// A colon here is valid only as "::", which is how the separator left behind
					// after an axis name is read.
					if (hasMoreToken())
					{
						nextChar = patternString[currentPosition];
						if (':' == nextChar)
						{
							token.Append(':');
							currentPosition++;
							result = xpathTokens.getTokenID(token.ToString());
						}
					}
					if (0 == result)
					{
						throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4097, token.ToString());
					}
					break;
				
				
				case '.': 
					// ".." becomes a two-character token, ".5" becomes a number with ID 16386, and
					// a lone '.' is looked up as itself.
					if (hasMoreToken())
					{
						nextChar = patternString[currentPosition];
						if ('.' == nextChar)
						{
							token.Append('.');
							currentPosition++;
						}
						else if (XPathTokenSet.isDigit(nextChar))
						{
							token.Append(nextChar);
							currentPosition++;
							while (hasMoreToken())
							{
								currentChar = patternString[currentPosition];
								if (!XPathTokenSet.isDigit(currentChar))
									break;
								token.Append(currentChar);
								currentPosition++;
							}
							result = 16386;
						}
					}
					if (0 == result)
					{
						result = xpathTokens.getTokenID(token.ToString());
					}
					break;
				
				
				case '/': 
					// Reads "//" as one token, otherwise a single '/'.
					if (hasMoreToken())
					{
						nextChar = patternString[currentPosition];
						if ('/' == nextChar)
						{
							token.Append('/');
							currentPosition++;
						}
					}
					result = xpathTokens.getTokenID(token.ToString());
					break;
				
				
				case '>': 
				case '<':
					// An optional following '=' makes "<=" or ">=".
					if (hasMoreToken())
					{
						nextChar = patternString[currentPosition];
						if ('=' == nextChar)
						{
							token.Append('=');
							currentPosition++;
						}
					}
					result = xpathTokens.getTokenID(token.ToString());
					break;
				
				
				case '*': 
					// The star is an operator or a name test depending on context; as the first
					// token of a pattern previousTokenID is 0, so it becomes a name test.
					result = xpathTokens.getTokenID(token.ToString());
					if (shouldBeOperatorToken())
					{
						result = XPathTokenSet.toOperatorTokenID(result);
					}
					else
					{
						result = XPathTokenSet.toNameTestTokenID(result);
					}
					break;
				
				default: 
					//=, ;
					break;
				
			}
			return result;
		}
		
		/// <summary>
		/// Collecting schema name and name.
		/// (InNCNameToken token + colon (":") + InNCNameToken token)
		/// </summary>
		protected internal virtual bool appendQName()
		{
			// The first part must be a name, or false is returned with nothing consumed. A colon
			// is taken only when a name start follows it, so "$a:1" yields "$a" and leaves ":1"
			// for the next call.
			char tempChar;
			if (appendNCName())
			{
				if (!hasMoreToken())
					return true;
				tempChar = patternString[currentPosition];
				if (':' == tempChar && hasMoreToken(1))
				{
					tempChar = patternString[currentPosition + 1];
					if ('_' == tempChar || XMLCharClass.isLetter(tempChar))
					{
						token.Append(':');
						currentPosition++;
						appendNCName();
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Collecting InNCNameToken token.
		/// (_ or 'letter' token + SimpleLetter token)
		/// </summary>
		protected internal virtual bool appendNCName()
		{
			// Consumes nothing and returns false when at the end or when the next character is
			// neither '_' nor a letter.
			if (hasMoreToken())
			{
				char tempChar = patternString[currentPosition];
				if ('_' == tempChar || XMLCharClass.isLetter(tempChar))
				{
					token.Append(tempChar);
					currentPosition++;
					while (hasMoreToken())
					{
						tempChar = patternString[currentPosition];
						if (!isNCNameChar(tempChar))
							break;
						token.Append(tempChar);
						currentPosition++;
					}
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Scanning a string against InNCNameToken.
		/// </summary>
		/// <param name="testChar">
		/// a character to be scanned
		/// </param>
		protected internal virtual bool isNCNameChar(char testChar)
		{
			// Virtual, so a subclass can change which characters continue a name in every scan
			// that calls it.
			return Pelvitia.XML.XBase.Resolver.Helper.Utils.isNCNameChar(testChar);
		}
		
		/// <summary>
		/// Scanning a literal 
		/// (either ('' + EscapeQuot token + '') or ("" + EscapeApos token +""))
		/// </summary>
		/// <param name="delimChar">delimiter character of the literal
		/// </param>
		/// <param name="errorChar">character that must not appear in the literal
		/// </param>
		protected internal virtual void  appendLiteral(char delimChar, char errorChar)
		{
			// The opening quote is already consumed and in token; this reads up to and including
			// the matching closing quote, so "'ab'" ends with token "'ab'".
			char tempChar;
			if (!hasMoreToken())
				throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4100);
			tempChar = delimChar;
			while (hasMoreToken())
			{
				tempChar = patternString[currentPosition];
				// The other quote character may not appear inside, so 'a"b' fails with 4100.
				if (errorChar == tempChar)
					throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4100);
				token.Append(tempChar);
				currentPosition++;
				if (delimChar == tempChar)
					break;
			}
			// Only a literal that found its closing quote leaves tempChar equal to delimChar;
			// running out of input leaves the last character read.
			if (delimChar != tempChar) //  In the case (hasMoreToken() == false) (Not found)
				throw new Pelvitia.XML.XPointer.Processor.XPointerException(Processor.ErrorCode.SYNTAX_ERR, 4100);
		}
		
		/// <summary>
		/// Scanning digits.
		/// (digits = [0-9]+('.'[0-9]+)?)
		/// </summary>
		protected internal virtual void  appendDigits()
		{
			// The first digit is already in token; one '.' is accepted, so "5." keeps the trailing
			// period, and "1.2.3" stops at "1.2", leaving ".3" to be read as a second number.
			bool hasPeriodChar = false;
			while (hasMoreToken())
			{
				char tempChar = patternString[currentPosition];
				if ('.' == tempChar)
				{
					if (hasPeriodChar == true)
						break;
					hasPeriodChar = true;
				}
				else if (!XPathTokenSet.isDigit(tempChar))
					break;
				token.Append(tempChar);
				currentPosition++;
			}
		}
		
		/// <summary>
		/// Check if current token should be an operator token.
		/// Not an operator tens when there is no previous token, when the last
		/// token was an operator, or when the last token was some sort of
		/// parentesises or seprator '['.
		/// </summary>
		protected internal virtual bool shouldBeOperatorToken()
		{
			// Used by the name branch of NextTokenID and by the '*' case to choose between
			// operator and name readings, and relies on previousTokenID having been set before the
			// new token is scanned.
			switch (previousTokenID)
			{
				case 0: 
				case 257: 
				case 259: 
				case 263: 
				case 264: 
				case 265: 
					return false;
				
				default: 
					if (XPathTokenSet.isOperatorID(previousTokenID))
						return false;
					break;
				
			}
			return true;
		}
		
		/// <summary>
		/// Shared by every tokenizer; null until the first constructor runs initializeStatics.
		/// </summary>
		protected internal static XPathTokenSet xpathTokens = null;
	}
}
