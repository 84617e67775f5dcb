/*
 * Checks instance text against the XML Schema simple types held in a SchemaCorpus and records the
 * parsed typed values. The public entry points for plain values, element values and attribute
 * values all lead into one private validate. That method walks a complex type with simple content
 * down to its simple type, normalizes whitespace, then handles the atomic, union and list
 * varieties. Atomic text is parsed by parseText into a primitive-specific object, which
 * validateAtomic then checks against length, digits, range, pattern and enumeration facets.
 * Element and attribute values may also take a default or fixed value, and fixed values are
 * compared by value. Bitmask tables built once in the static constructor back the name-character
 * tests, and the nested HexBin and Base64 classes decode and encode binary values.
 */
namespace Pelvitia.XML.XBRL.Xsc
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using Pelvitia.XML.XBRL.Xmlschema.Component;
	using Pelvitia.XML.XBRL.Xmlschema.Helpers;
	using Pelvitia.XML.XBRL.Xmlschema.Util;
	using ThaiRegex = Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex;

	/// <summary> The SimpleTypeValidator validates the instance values of
	/// simpleTypes. The values tested here, can be: <ul>
	/// <li>A particular value ({@link #validate(String, int, SimpleTypeValidationInfo)})
	/// <li>A particular element's value ({@link #validateElemValue(String, int, SimpleTypeValidationInfo)})
	/// <li>A particular attribute's value ({@link #validateAttrValue(String, int, SimpleTypeValidationInfo)})
	/// </ul>
	/// </summary>
	[Serializable]
	public class SimpleTypeValidator
	{
		#region Constant declarations
		/// <summary> Length facet type constant</summary>
		private const int LENGTH = 0;
		/// <summary> Minimum length facet type constant</summary>
		private const int MIN_LENGTH = 1;
		/// <summary> Maximum length facet type constant</summary>
		private const int MAX_LENGTH = 2;
		/// <summary> Minimum inclusive value facet type constant</summary>
		public const int MIN_INCLUSIVE = 3;
		/// <summary> Maximum inclusive value facet type constant</summary>
		public const int MAX_INCLUSIVE = 4;
		/// <summary> Minimum exclusive value facet type constant</summary>
		public const int MIN_EXCLUSIVE = 5;
		/// <summary> Maximum exclusive value facet type constant</summary>
		public const int MAX_EXCLUSIVE = 6;
		/// <summary> Type serial of anySimpleType</summary>
		private const int ANY_SIMPLE_TYPE = 1;
		#endregion

		/// <summary> Character set that the <code>NAMEHEADS</code> and
		/// <code>NAMECHARS</code> represent. </summary> 
		private const String XML_LETTER_SET =
			"AZazÀÖØöøÿĀıĴľŁňŊžƀǃǍǰǴǵǺȗɐʨʻˁΆΆΈΊΌΌΎΡΣώϐϖϚϚϜϜϞϞϠϠϢϳЁЌЎяёќўҁҐӄӇӈӋӌӐӫӮӵӸӹԱՖՙՙաֆאתװײءغفيٱڷںھۀێېۓەەۥۦअहऽऽक़ॡঅঌএঐওনপরললশহড়ঢ়য়ৡৰৱਅਊਏਐਓਨਪਰਲਲ਼ਵਸ਼ਸਹਖ਼ੜਫ਼ਫ਼ੲੴઅઋઍઍએઑઓનપરલળવહઽઽૠૠଅଌଏଐଓନପରଲଳଶହଽଽଡ଼ଢ଼ୟୡஅஊஎஐஒகஙசஜஜஞடணதநபமவஷஹఅఌఎఐఒనపళవహౠౡಅಌಎಐಒನಪಳವಹೞೞೠೡഅഌഎഐഒനപഹൠൡกฮะะาำเๅກຂຄຄງຈຊຊຍຍດທນຟມຣລລວວສຫອຮະະາຳຽຽເໄཀཇཉཀྵႠჅაჶᄀᄀᄂᄃᄅᄇᄉᄉᄋᄌᄎᄒᄼᄼᄾᄾᅀᅀᅌᅌᅎᅎᅐᅐᅔᅕᅙᅙ\u115FᅡᅣᅣᅥᅥᅧᅧᅩᅩᅭᅮᅲᅳᅵᅵᆞᆞᆨᆨᆫᆫᆮᆯᆷᆸᆺᆺᆼᇂᇫᇫᇰᇰᇹᇹḀẛẠỹἀἕἘἝἠὅὈὍὐὗὙὙὛὛὝὝὟώᾀᾴᾶᾼιιῂῄῆῌῐΐῖΊῠῬῲῴῶῼΩΩKÅ℮℮ↀↂぁゔァヺㄅㄬ가힣一龥〇〇〡〩";

		/// <summary> Character set that the <code>NAMECHARS</code> represents. </summary> 
		private const String XML_DIGIT_COMBINING_CHAR_EXTENDER_SET =
			"09٠٩۰۹०९০৯੦੯૦૯୦୯௧௯౦౯೦೯൦൯๐๙໐໙༠༩ֹֻֽֿֿׁׂًْٰٰ֑֣̀҃҆֡ׄׄۖۜ͠͡ͅ\u06DD۪ۭ۟۠ۤۧۨँः़़ाौ््॑॔ॢॣঁঃ়়াািিীৄেৈো্ৗৗৢৣਂਂ਼਼ਾਾਿਿੀੂੇੈੋ੍ੰੱઁઃ઼઼ાૅેૉો્ଁଃ଼଼ାୃେୈୋ୍ୖୗஂஃாூெைொ்ௗௗఁఃాౄెైొ్ౕౖಂಃಾೄೆೈೊ್ೕೖംഃാൃെൈൊ്ൗൗััิฺ็๎ັັິູົຼ່ໍ༹༹༘༙༵༵༷༷༾༾༿༿྄ཱ྆ྋྐྕྗྗྙྭྱྷྐྵྐྵ゙゙゚゚〪〯⃐⃜⃡⃡··ːːˑˑ··ــๆๆໆໆ々々〱〵ゝゞーヾ";

		/// <summary> ASCII characters of Base-64 encoding. </summary>
		private const String BASE64_ASCIIS =
			"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";

		/// <summary> ASCII characters of HexBin encoding. </summary>
		private const String HEXBIN_ASCIIS = "0123456789ABCDEF";

		/// <summary> Bitmask of NCName-head characters. </summary>
		private static readonly byte[] NAMEHEADS;
		/// <summary> Bitmask of name characters. </summary>
		private static readonly byte[] NAMECHARS;
		/// <summary> Bitmask of base64-encoded characters. </summary>
		private static readonly byte[] BASE64CHARS;

		/// <summary> Decides whether an NCName-head character or not. This
		///  calculates by bitmask. The idea is derived from Xerces 
		///  (org.apache.xerces.util.XMLChar). </summary> 
		/// <returns>true when the specified character is an NCName-head character </returns>
		private static bool isNameHeadChar(char c)
		{
			// Bits are stored most-significant first: character c lives in byte c / 8 under mask 1
			// << (7 - c % 8). For 'A' (0x41) that is byte 8, mask 0x40. The tables hold 0x2000
			// bytes, or 65536 bits, so every char value has a slot and the lookup never goes out
			// of range.
			return (NAMEHEADS[c / 8] & 1 << (7 - c % 8)) != 0;
		}


		/// <summary>
		/// Runs once before first use and fills the three tables read by isNameHeadChar, isNameChar
		/// and isBase64Char. Name-head characters are set in both NAMEHEADS and NAMECHARS, so every
		/// head character is also a name character.
		/// </summary>
		static SimpleTypeValidator()
		{
			// 0x2000 bytes give one bit for each of the 65536 UTF-16 code units.
			NAMEHEADS = new byte[0x2000];
			NAMECHARS = new byte[0x2000];
			BASE64CHARS = new byte[0x2000];

			int i = 0, imax = XML_LETTER_SET.Length;

			// The letter string is read as consecutive pairs, each an inclusive lower and upper
			// bound of a range. Its length must stay even, or the read of i + 1 runs past the end.
			for (; i < imax; i += 2)
			{
				// Sets one bit per character from the lower bound to the upper bound. A pair whose
				// two characters are equal marks a single character.
				for (char c = XML_LETTER_SET[i], cmax = XML_LETTER_SET[i + 1]; c <= cmax; c++)
				{
					NAMEHEADS[c / 8] |= (byte) (1 << (7 - c % 8));
					NAMECHARS[c / 8] |= (byte) (1 << (7 - c % 8));
				}
			}

			i = 0;
			// Digits, combining characters and extenders use the same pair layout but go only into
			// NAMECHARS. They may therefore appear after the first character of a name but never
			// start one.
			imax = XML_DIGIT_COMBINING_CHAR_EXTENDER_SET.Length;

			for (; i < imax; i += 2)
			{
				for (char c = XML_DIGIT_COMBINING_CHAR_EXTENDER_SET[i], cmax = XML_DIGIT_COMBINING_CHAR_EXTENDER_SET[
					i + 1]; c <= cmax; c++)
				{
					NAMECHARS[c / 8] |= (byte) (1 << (7 - c % 8));
				}
			}

			// '_', Name head character exclusive.
			NAMEHEADS[0xb] |= 1;
			// Byte 0xb, mask 1 is '_' (0x5F / 8 = 11, 7 - 0x5F % 8 = 0). It is set in both tables
			// because it may start a name.
			NAMECHARS[0xb] |= 1;

			// ':'
			NAMEHEADS[0x7] |= 0x20;
			// Byte 7, mask 0x20 is ':' (0x3A / 8 = 7, 1 << (7 - 2) = 0x20). Name accepts it here,
			// and validateNCName rejects it separately.
			NAMECHARS[0x7] |= 0x20;

			// '-' and '.', Name character exclusive.
			NAMECHARS[0x5] |= 1 << 1;
			// In byte 5, mask 1 << 1 is '.' (0x2E) and mask 1 << 2 is '-' (0x2D). Both go only
			// into NAMECHARS, so they can follow the first character of a name but cannot start
			// one.
			NAMECHARS[0x5] |= 1 << 2;


			i = 0;
			imax = BASE64_ASCIIS.Length;
			// Every character of the base64 alphabet gets its bit, including the '=' pad.
			// isBase64Char therefore accepts '=', and Base64.decode checks where the pad is
			// placed.
			for (; i < imax; i++)
			{
				char c = BASE64_ASCIIS[i];
				BASE64CHARS[c / 8] |= (byte) (1 << (7 - c % 8));
			}
		}

		/// <summary> Decides whether a name character or not.  This calculates by bitmask.
		/// The idea is derived from Xerces 
		///  (org.apache.xerces.util.XMLChar). </summary> 
		/// <returns>true when the specified character is a name character </returns>
		private static bool isNameChar(char c)
		{
			// Uses the same most-significant-first layout as isNameHeadChar, read from NAMECHARS.
			return (NAMECHARS[c / 8] & 1 << (7 - c % 8)) != 0;
		}

		/// <summary> Decides whether the given character is base64-encoded character or not.  </summary>
		/// <returns> true when base64-encoded character or not.</returns>
		private static bool isBase64Char(char c)
		{
			// Base64.decode uses this to tell alphabet and pad characters apart from whitespace
			// and stray characters.
			return (BASE64CHARS[c / 8] & 1 << (7 - c % 8)) != 0;
		}

		/// <summary> Tests wether the given string contains only characters 
		/// that match the XML specification's restrictions.  </summary>
		/// <returns> whether the given string is correct as an XML string or not</returns>
		internal static bool isXMLCharString(String text)
		{
			// Walks the text one UTF-16 code unit at a time and returns false at the first unit
			// that is not allowed. An empty string returns true.
			int imax = text.Length;
			int i = 0;
			while (i < imax)
			{
				char c0 = text[i];
				char c1;

				// A high surrogate (D800–DBFF) must be followed at once by a low surrogate
				// (DC00–DFFF), and the pair is consumed as one character. A high surrogate at the
				// end of the text, or before anything else, fails.
				if (0xD7FF < c0 && c0 < 0xDC00)
				{
					if (++i < imax && 0xDBFF < (c1 = text[i]) && c1 < 0xE000)
					{
						++i;
						continue;
					}

					return false;
				}

				// Tab, line feed and carriage return are the only control characters accepted.
				switch (c0)
				{
					case (char) (0x9):
					case (char) (0xa):
					case (char) (0xd):
						++i;
						continue;
				}

				// Every other unit must lie in 0x20–0xD7FF or 0xE000–0xFFFD. A low surrogate
				// without its high partner falls in neither range and is rejected here, as are
				// 0xFFFE and 0xFFFF.
				if ((0x20 > c0 || c0 > 0xD7FF) && (0xE000 > c0
					|| c0 > 0xFFFD))
				{
					return false;
				}

				++i;
			}

			return true;
		}

		/// <summary> Convert an ISO/IEC 10646 UCS-4Liter into
		/// its corresponding UTF-16 surrogate pair.</summary>
		/// <param name="ucs4">An ISO/IEC 10646 UCS-4Liter must be   
		/// given as input and the char-array which is a UTF-16  
		/// surrogate pair will be returned.  When no surrogate pair   
		/// is generated,one char will be stored in the char-array  
		/// and 1 is returned.
		/// </param>
		/// <param name="utf16">
		/// </param>
		/// <returns> -1 if ISO/IEC 10646  UCS-4Liter's range is incorrect.
		/// </returns>
		internal static int toUTF16(int ucs4, char[] utf16)
		{
			// A value outside 0–0x10FFFF returns -1 and leaves utf16 untouched.
			if (ucs4 < 0 || ucs4 > 0x10FFFF)
			{
				return - 1;
			}

			// Below 0x10000 the code point fits in one char, so the caller's array needs one slot.
			// Above it, the array must hold two.
			uint ucs4_32 = (uint) ucs4;
			if (ucs4_32 < 0x10000)
			{
				// <= U+FFFF
				utf16[0] = (char) (ucs4_32);
				return 1;
			}
			else
			{
				// A supplementary code point is split into the high and low ten bits of value -
				// 0x10000. For 0x1F600: temp = 0xF600, high = 0xD800 + 0x3D = 0xD83D, and low =
				// 0xDC00 + 0x200 = 0xDE00.
				uint temp = ucs4_32 - 0x010000;
				uint high = 0xD800 + (temp >> 10);
				uint low = 0xDC00 + (temp & 0x3FF);
				utf16[0] = (char) (high);
				utf16[1] = (char) (low);
				return 2;
			}
		}

		/// <summary>
		/// Every type, facet and variant ID this class receives is an integer resolved against this
		/// corpus.
		/// </summary>
		private readonly SchemaCorpus m_schema;
		/// <summary>
		/// Compiles the pattern facets in validateValuePatterns.
		/// </summary>
		private readonly ThaiRegex.RegexEngine m_regexEngine;
		/// <summary>
		/// Wraps m_regexEngine and is handed out through the RegexEngine property. Validation
		/// itself calls m_regexEngine directly.
		/// </summary>
		private readonly RegexEngine m_regexEngine2;

		internal virtual SchemaCorpus SchemaCorpus
		{
			get
			{
				return m_schema;
			}
		}

		public virtual RegexEngine RegexEngine
		{
			get
			{
				return m_regexEngine2;
			}
		}

		/// <summary> Constructs a SimpleTypeValidator which uses its parent's
		/// resources.</summary>
		/// <param name="schemaCorpus">
		/// </param>
		internal SimpleTypeValidator(SchemaCorpus schemaCorpus)
		{
			m_schema = schemaCorpus;
			// Both engines are created per validator and never replaced.
			m_regexEngine = new ThaiRegex.dotnet.RegexEngineImpl();
			m_regexEngine2 = new RegexEngine(m_regexEngine);
		}

		/// <summary> Validates the value of a simple type given by its string form.</summary>
		/// <param name="text">The raw value of an instance node. This method doesn't check 
		/// whether the node is qualified for an instance node or not.  
		/// </param>
		/// <param name="stype"> 
		/// </param>
		public virtual String validate(String text, int stype)
		{
			// Convenience overload. No validation info reaches the caller and no namespace map is
			// used, so a QName value gets a null namespace.
			return validate(text, stype, null);
		}

		/// <summary> Validates the value of a simple type given by its string form.</summary>
		/// <param name="text">The raw value of an instance node. This method doesn't check 
		/// whether the node is qualified for an instance node or not.  
		/// </param>
		/// <param name="stype"> 
		/// </param>
		/// <param name="valInfo">
		/// </param>
		public virtual String validate(String text, int stype, SimpleTypeValidationInfo valInfo)
		{
			// Passes a null namespace map, so prefixed QName or NOTATION values are not resolved
			// to a namespace.
			return validate(text, stype, valInfo, null);
		}

		/// <summary>
		/// </summary>
		/// <param name="text">The raw value of an instance node. This method doesn't check 
		/// whether the node is qualified for an instance node or not.  
		/// </param>
		/// <param name="stype"> 
		/// </param>
		/// <param name="valInfo">
		/// </param>
		/// <param name="npm">
		/// </param>
		public virtual String validate(String text, int stype, SimpleTypeValidationInfo valInfo, NamespacePrefixMap npm)
		{
			/* Though normally a resolved type ID should get, an assurance is added. */
			if (m_schema.getNodeType(stype) == WXSConst.COMPLEX_TYPE)
			{
				// A complex type is accepted only with simple content. The loop then follows base
				// types until it reaches the simple type that types the content. Any other content
				// class raises XSC040 with the type's name and target namespace.
				if (m_schema.getContentClassOfComplexType(stype) == WXSConst.SIMPLE_CONTENT)
				{
					for (; m_schema.getNodeType(stype) != WXSConst.SIMPLE_TYPE; stype = m_schema.getBaseTypeOfType(stype))
					{
						;
					}
				}
				else
				{
					throw new SchemaValidatorException(MessageId.XSC040, new string[]{m_schema.getNameOfType(stype), m_schema.getTargetNamespaceNameOfType(stype)}, m_schema, stype);
				}
			}

			// A validation info created here is not returned. A caller that needs the typed value
			// must pass its own.
			if (valInfo == null)
			{
				valInfo = new SimpleTypeValidationInfo();
			}

			// A fresh list value is attached to valInfo before validation, so valInfo.TypedValue
			// reflects only this call. The private validate appends atomic values to it as it
			// goes.
			ListTypedValue listValue = new ListTypedValue(m_schema);
			valInfo.setListTypedValue(listValue);

			return validate(text, stype, listValue, npm);
		}


		/// <summary> Single point to validate the value of a simpleType as
		/// a common procedure of the validations.
		/// </summary>
		/// <param name="text">raw data to validate. </param>
		/// <param name="stype">simpleType ID. </param>
		/// <exception cref="SchemaValidatorException">stype must be a simpleType ID.</exception>
		private String validate(String text, int stype, ListTypedValue listValue, NamespacePrefixMap npm)
		{
			// The resolution is repeated here because union members and list items re-enter this
			// method with type IDs read straight from the corpus.
			if (m_schema.getNodeType(stype) == WXSConst.COMPLEX_TYPE)
			{
				// One is belonged to 3.3.3 , the other is belonged to 3.3.4.
				if (m_schema.getContentClassOfComplexType(stype) == WXSConst.SIMPLE_CONTENT)
				{
					for (; m_schema.getNodeType(stype) != WXSConst.SIMPLE_TYPE; stype = m_schema.getBaseTypeOfType(stype))
					{
						;
					}
				}
				else
				{
					throw new SchemaValidatorException(MessageId.XSC040, new string[]{m_schema.getNameOfType(stype), m_schema.getTargetNamespaceNameOfType(stype)}, m_schema, stype);
				}
			}

			String norm = text;

			// Whitespace is normalized by the type's own facet before any parsing, and the
			// normalized form is what this method returns. A type without a whiteSpace facet sees
			// the raw text.
			int wsFacet = m_schema.getWhitespaceFacetValueOfSimpleType(stype);
			if (wsFacet != WXSConst.UNDEF_VALUE)
			{
				norm = normalize(text, wsFacet);
			}

			AtomicTypedValue atomicValue = null;

			int variety = m_schema.getVarietyOfSimpleType(stype);
			// Setting the variety to UNDEF_VALUE skips the facet checks of the atomic branch.
			// parseText still runs the NCName test for the built-in ID.
			bool builtinID = (m_schema.getSerialOfType(stype) == WXSConst.ID);
			if (builtinID)
			{
				// The built-in ID type is handled by the default branch.
				variety = WXSConst.UNDEF_VALUE;
			}

			switch (variety)
			{
				case WXSConst.ATOMIC_TYPE:
					// The primitive's serial selects the parser and the comparison rules. For a
					// type derived from decimal, it is DECIMAL.
					int primType = m_schema.getPrimitiveTypeOfAtomicSimpleType(stype);
					int primTypeId = m_schema.getSerialOfType(primType);
					// Parsing comes first and throws on malformed text. The facet checks therefore
					// always receive a parsed object of the primitive's class.
					Object validatableObject = parseText(norm, stype, primTypeId, npm);
					atomicValue = new AtomicTypedValue(m_schema, primTypeId);
					// The value is appended before the facets are checked, so a failure in
					// validateAtomic leaves it in the list. Union members rely on their own
					// scratch list to discard such values.
					listValue.appendAtomicValue(atomicValue);
					atomicValue.setTypedValue(validatableObject);

					validateAtomic(norm, validatableObject, stype, primTypeId);
					// The derived type is recorded only after every facet has passed.
					atomicValue.setType(stype);
					break;

				case (WXSConst.UNION_TYPE):
					System.String retnorm;

					// Members are tried in declaration order and the first one that accepts the
					// value wins. Each member receives the raw text rather than norm, because it
					// applies its own whitespace facet.
					for (int memberIndex = 0,
						memberCount = m_schema.getMemberTypesCountOfSimpleType(stype); memberIndex < memberCount;
						++memberIndex)
					{
						// keep stays true while the member itself is being checked, so a member
						// failure moves on to the next member. Once the member has matched, keep
						// turns false. A failure of the union's own enumeration facet is then
						// final, and no later member is tried.
						bool keep = true;
						// Each member is validated into a value of its own, which joins listValue
						// only once the member has matched, so a member that fails leaves nothing.
						ListTypedValue memberValue = new ListTypedValue(m_schema);
						memberValue.setType(listValue.Type);
						try
						{
							retnorm =
								validate(text, m_schema.getMemberTypeOfSimpleType(stype, memberIndex), memberValue, npm);

							// The union's enumeration facets are checked against the last atomic
							// value the matching member produced, using that member's primitive.
							// For a list member, that is only its final item.
							int enumFacetCount = m_schema.getEnumerationFacetCountOfSimpleType(stype);
							if (enumFacetCount > 0)
							{
								try
								{
									keep = false;
									atomicValue = memberValue.LastAtomicValue;
									validateValueEnumeration(retnorm, atomicValue.Value, stype, atomicValue.PrimTypeId,
										enumFacetCount);
								}
								catch (SchemaValidatorException exc)
								{
									throw exc;
								}
							}

							for (int v = 0; v < memberValue.AtomicValueCount; v++)
							{
								listValue.appendAtomicValue(memberValue.getAtomicValue(v));
							}
							// The union's result takes the member's type, so callers can see which
							// member matched.
							listValue.setType(memberValue.Type);
							return retnorm;
						}
						catch (SchemaValidatorException exc)
						{
							if (keep)
							{
								// If not matched to the member type, try the next type.
								continue;
							}
							else
							{
								throw exc;
							}
						}
					}

					// Reached only when every member has failed. The message names the union in
					// quotes, or calls it anonymous.
					String expected = m_schema.getNameOfType(stype);
					expected = (expected != null) ? ("'" + expected + "'") : "anonymous";
					throw new SchemaValidatorException(MessageId.XSC032, new string[]{text, expected}, m_schema, stype);

				case (WXSConst.LIST_TYPE):
					// An outer union may already have set the type on a member's list. Otherwise
					// the list records its own type.
					if (listValue.Type == WXSConst.UNDEF_VALUE)
					{
						listValue.setType(stype);
					}

					int itemType = m_schema.getItemTypeOfListSimpleType(stype);
					int i;
					int n, n_item = n = 0;
					// Items are split on single spaces, and the last character of norm also closes
					// an item. For "1 2 3": i = 1 yields "1", i = 3 yields "2", and i = 4 (the
					// last) yields "3", so n_item = 3. An empty string yields no items, a trailing
					// space adds no empty item, and two adjacent spaces pass an empty item on.
					for (i = n = 0; i < norm.Length; i++)
					{
						char c;
						if ((c = norm[i]) == ' ' || i == norm.Length - 1)
						{
							n_item++;
							int tail = (c == ' ') ? i : i + 1;
							// Each item is validated against the item type and appends its atomic
							// values to the same listValue. The list thus holds the items' values
							// in order.
							validate(norm.Substring(n, tail - n), itemType, listValue, npm);
							n = tail + 1;
						}
					}

					// Length facets on a list type count items, not characters, and a negative
					// facet value means the facet is absent. expete holds the facet value for the
					// message.
					int lengthFacet = m_schema.getLengthFacetValueOfSimpleType(stype);
					int expete;
					if (lengthFacet >= 0 && n_item != (expete = lengthFacet))
					{
						throw new SchemaValidatorException(MessageId.XSC001,
							new string[]{System.Convert.ToString(n_item), System.Convert.ToString(expete)}, m_schema,
							stype);
					}

					int minLengthFacet = m_schema.getMinLengthFacetValueOfSimpleType(stype);
					if (minLengthFacet >= 0 && n_item < (expete = minLengthFacet))
					{
						throw new SchemaValidatorException(MessageId.XSC002,
							new string[]{System.Convert.ToString(n_item), System.Convert.ToString(expete)}, m_schema,
							stype);
					}

					int maxLengthFacet = m_schema.getMaxLengthFacetValueOfSimpleType(stype);
					if (maxLengthFacet >= 0 && (expete = maxLengthFacet) < n_item)
					{
						throw new SchemaValidatorException(MessageId.XSC003,
							new string[]{System.Convert.ToString(n_item), System.Convert.ToString(expete)}, m_schema,
							stype);
					}

					break;

				default:
					// Reached for anySimpleType and for the built-in ID. The text is parsed, but
					// no facets apply.
					primTypeId = (builtinID) ? WXSConst.ID : ANY_SIMPLE_TYPE;
					atomicValue = new AtomicTypedValue(m_schema, primTypeId);
					atomicValue.setTypedValue(parseText(norm, stype, primTypeId, npm));
					atomicValue.setType(stype);
					listValue.appendAtomicValue(atomicValue);
					break;
			}

			// Atomic and list types return their normalized text. A union instead returns the
			// normalized text of its matching member.
			return norm;
		}

		/// <summary>Validates an element's value. ex. the element's schema value. </summary>
		/// <param name="text">raw value. </param>
		/// <param name="elem">element ID. </param>
		/// <param name="valInfo">
		/// </param>
		public virtual String validateElemValue(String text, int elem, SimpleTypeValidationInfo valInfo)
		{
			return validateElemValue(text, elem, valInfo, null);
		}


		/// <summary>Validates an element's value. ex. the element's schema value. </summary>
		/// <param name="text">raw value. </param>
		/// <param name="elem">element ID. </param>
		/// <param name="valInfo">
		/// </param>
		/// <param name="npm">
		/// </param>
		public virtual String validateElemValue(String text, int elem, SimpleTypeValidationInfo valInfo,
			NamespacePrefixMap npm)
		{
			// Only element declarations with simple content are accepted. Any other node raises a
			// runtime exception rather than a validation error.
			if (m_schema.getNodeType(elem) != WXSConst.ELEM_DECL)
			{
				throw new SchemaCorpusRuntimeException(MessageId.XSC006, new String[]{"" + elem});
			}

			if (m_schema.getContentClassOfElem(elem) != WXSConst.SIMPLE_CONTENT)
			{
				throw new SchemaCorpusRuntimeException(MessageId.XSC007, new String[]{"" + elem});
			}

			int stype = m_schema.getSimpleTypeOfElem(elem);
			int constraint = m_schema.getConstraintOfElem(elem);
			int constraintValue = WXSConst.UNDEF_VALUE;
			// The constraint value is a variant ID in the corpus, read only when a default or
			// fixed constraint exists.
			if (constraint != WXSConst.NO_CONSTRAINT)
			{
				constraintValue = m_schema.getConstraintValueOfElem(elem);
			}

			String norm = null;
			if ((text == null || text.Length == 0) && constraintValue != WXSConst.UNDEF_VALUE &&
				constraint != WXSConst.NO_CONSTRAINT)
			{
				// Missing or empty element text is replaced by the string form of the default or
				// fixed value. An empty defaulted element is then validated as if its default had
				// been written.
				text = variantToString(constraintValue, stype, npm);
			}

			if (text != null)
			{
				TypedValue instanceTypedVal = null;
				if (stype != WXSConst.UNDEF_VALUE)
				{
					// A validation info is needed here only when a type exists, because the typed
					// value is read from it right after validation.
					if (valInfo == null)
					{
						valInfo = new SimpleTypeValidationInfo();
					}

					norm = validate(text, stype, valInfo, npm);
					instanceTypedVal = valInfo.TypedValue;
				}

				if (constraint == WXSConst.FIXED_CONSTRAINT && constraintValue != WXSConst.UNDEF_VALUE)
				{
					bool result;
					// List values are compared by revalidating the fixed string against the same
					// type and comparing the two typed values with Equals. If the fixed string
					// itself fails validation, the values count as different.
					if (instanceTypedVal.isList())
					{
						try
						{
							SimpleTypeValidationInfo tempValidationInfo = new SimpleTypeValidationInfo();
							validate(variantToString(constraintValue, stype, npm), stype, tempValidationInfo, npm);
							result = instanceTypedVal.Equals(tempValidationInfo.TypedValue);
						}
						catch (SchemaValidatorException)
						{
							result = false;
						}
					}
					else
					{
						// Atomic values are compared by value through validateFixedValue, so text
						// that differs only lexically can still match a fixed decimal, date or
						// binary value.
						AtomicTypedValue instanceAtomicTypedVal = (AtomicTypedValue) instanceTypedVal;
						result = validateFixedValue(norm, instanceAtomicTypedVal.Value, constraintValue,
							instanceAtomicTypedVal.PrimTypeId);
					}

					if (!result)
					{
						// The error reports the normalized instance text, the string form of the
						// fixed value, and the element's name and namespace.
						throw new SchemaValidatorException(MessageId.XSC121,
							new string[]{norm, variantToString(constraintValue, stype, npm), m_schema.getNameOfElem(elem),
								m_schema.getTargetNamespaceNameOfElem(elem)}, m_schema, elem);
					}
				}
			}

			return norm;
		}

		/// <summary>Validates an attribute's value. ex. the attribute's schema
		/// default value. </summary>
		/// <param name="text">raw value like "thx". </param>
		/// <param name="attr">attribute ID. </param>
		/// <param name="valInfo">
		/// </param>
		public virtual String validateAttrValue(String text, int attr, SimpleTypeValidationInfo valInfo)
		{
			return validateAttrValue(text, attr, valInfo, null);
		}


		/// <summary>Validates an attribute's value. ex. the attribute's schema
		/// default value. </summary>
		/// <param name="text">raw value like "thx". </param>
		/// <param name="attr">attribute ID. </param>
		/// <param name="valInfo">
		/// </param>
		public virtual String validateAttrValue(String text, int attr, SimpleTypeValidationInfo valInfo,
			NamespacePrefixMap npm)
		{
			int stype = WXSConst.UNDEF_VALUE;
			int constraint = WXSConst.NO_CONSTRAINT;
			int constraintValue = WXSConst.UNDEF_VALUE;

			int componentType;
			// Accepts either an attribute declaration or an attribute use. For a use, the type
			// comes from the declaration it refers to, while the constraint and its value are read
			// from the use itself.
			switch (componentType = m_schema.getNodeType(attr))
			{
				case WXSConst.ATTR_DECL:
					stype = m_schema.getTypeOfAttr(attr);
					constraint = m_schema.getConstraintOfAttr(attr);
					constraintValue = m_schema.getConstraintValueOfAttr(attr);
					break;

				case WXSConst.ATTR_USE:
					stype = m_schema.getAttrOfAttrUse(attr);
					if (stype != WXSConst.UNDEF_VALUE)
					{
						stype = m_schema.getTypeOfAttr(stype);
					}

					constraint = m_schema.getConstraintOfAttrUse(attr);
					constraintValue = m_schema.getConstraintValueOfAttrUse(attr);
					break;

				default:
					throw new SchemaCorpusRuntimeException(MessageId.XSC008, new String[]{"" + attr});
			}

			/* Result of validation */
			String norm = null;

			// Rectifies data recieved by the method.
			if (text == null && constraint != WXSConst.NO_CONSTRAINT)
			{
				// Unlike validateElemValue, only a null value is replaced by the default or fixed
				// value. An empty string is validated as written.
				text = variantToString(constraintValue, stype, npm);
			}

			if (valInfo == null)
			{
				// Unlike the element path, valInfo is created before the text is checked.
				valInfo = new SimpleTypeValidationInfo();
			}

			if (text != null)
			{
				TypedValue instanceTypedVal = null;
				if (stype != WXSConst.UNDEF_VALUE)
				{
					norm = validate(text, stype, valInfo, npm);
					instanceTypedVal = valInfo.TypedValue;
				}

				if (constraint == WXSConst.FIXED_CONSTRAINT &&
					constraintValue != WXSConst.UNDEF_VALUE)
				{
					bool result;
					if (instanceTypedVal.isList())
					{
						try
						{
							SimpleTypeValidationInfo tempValidationInfo = new SimpleTypeValidationInfo();
							validate(variantToString(constraintValue, stype, npm), stype, tempValidationInfo, npm);
							result = instanceTypedVal.Equals(tempValidationInfo.TypedValue);
						}
						catch (SchemaValidatorException)
						{
							result = false;
						}
					}
					else
					{
						AtomicTypedValue instanceAtomicTypedVal = (AtomicTypedValue) instanceTypedVal;
						result = validateFixedValue(norm, instanceAtomicTypedVal.Value, constraintValue,
							instanceAtomicTypedVal.PrimTypeId);
					}

					if (!result)
					{
						// For an attribute use, the name and namespace in the message come from
						// the referenced declaration. The exception itself still points at the
						// use.
						int err_attr = attr;
						if (componentType == WXSConst.ATTR_USE)
						{
							err_attr = m_schema.getAttrOfAttrUse(err_attr);
						}

						throw new SchemaValidatorException(MessageId.XSC116,
							new string[]{norm, variantToString(constraintValue, stype, npm),
								m_schema.getNameOfAttr(err_attr), m_schema.getTargetNamespaceNameOfAttr(err_attr)}, m_schema, attr);
					}
				}
			}

			return norm;
		}

		/// <summary>Converts a pair of variant index and a serial value of simpleType to
		/// a String object which can be used to report.</summary>
		private String variantToString(int variant, int stype, NamespacePrefixMap npm)
		{
			// Builds a display or substitution string for a stored value. typeSerial is consulted
			// only for binary values, to choose base64 or hex. A binary value whose type is
			// neither yields an empty string.
			if (variant != WXSConst.UNDEF_VALUE)
			{
				/* Serial value of simpleType which is represented by a pair (variant, stype) */
				int typeSerial = WXSConst.UNDEF_VALUE;
				// For a non-atomic or undefined type, typeSerial stays UNDEF_VALUE.
				if (stype != WXSConst.UNDEF_VALUE)
				{
					if (m_schema.getVarietyOfSimpleType(stype) == WXSConst.ATOMIC_TYPE)
					{
						typeSerial =
							m_schema.getSerialOfType(m_schema.getPrimitiveTypeOfAtomicSimpleType(stype));
					}
				}

				String stringVal = null;
				// In each branch, a SchemaCorpusRuntimeException from the getter is swallowed and
				// stringVal stays null. Callers then receive null rather than an exception, as
				// they do for an unknown variant kind.
				switch (m_schema.getTypeOfVariant(variant))
				{
					case WXSConst.CDATA_VARIANT:
						try
						{
							stringVal = m_schema.getStringValueOfVariant(variant);
							break;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DECIMAL_VARIANT):
						try
						{
							decimal decVal = m_schema.getDecimalValueOfVariant(variant);
							stringVal = decVal.ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.FLOAT_VARIANT):
						try
						{
							stringVal = m_schema.getFloatValueOfVariant(variant).ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.DOUBLE_VARIANT):
						try
						{
							stringVal = m_schema.getDoubleValueOfVariant(variant).ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.DATETIME_VARIANT):
						try
						{
							XSDateTime val = m_schema.getDateTimeValueOfVariant(variant);
							stringVal = val.ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.DURATION_VARIANT):
						try
						{
							XSDuration dur = m_schema.getDurationValueOfVariant(variant);
							stringVal = dur.ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.BINARY_VARIANT):
						try
						{
							sbyte[] value = m_schema.getBinaryValueOfVariant(variant);
							StringBuilder sb = new StringBuilder();
							switch (typeSerial)
							{
								case (WXSConst.BASE64BINARY):
									Base64.encode(value, sb);
									break;

								case (WXSConst.HEXBINARY):
									HexBin.encode(value, sb);
									break;

								default:
									break;
							}

							stringVal = sb.ToString();
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					case (WXSConst.BOOLEAN_VARIANT):
						try
						{
							bool boolVal = m_schema.getBooleanValueOfVariant(variant);
							// Booleans are written as the literals "true" and "false".
							stringVal = (boolVal) ? "true" : "false";
						}
						catch (SchemaCorpusRuntimeException)
						{
							break;
						}

						break;

					default:
						return null;
				}

				return stringVal;
			}

			return null;
		}

		/// <summary> Validates the given data object against the atomic simpleType.
		/// This method is developed to SchemaCorpus using for data constraint
		/// validation in its validating instance.</summary>
		/// <returns> First, normalized representation of the given data object. </returns>
		/// <param name="text">Given by a client or retrieved from XML 
		/// Information Set. </param>
		/// <param name="validatableObject">Given by a client. Instance of Validatable. </param>
		/// <param name="atomicType">The simpleType descriptor that represents the atomic 
		/// simpleType constraint, which the text must belong to. </param>
		/// <exception cref="Pelvitia.XML.XBRL.Xmlschema.Component.SchemaValidatorException">
		/// </exception>
		/// <exception cref="SchemaCorpusRuntimeException">
		/// </exception>
		public AtomicTypedValue validateAtomicValue(String text, Object validatableObject,
			int atomicType)
		{
			// Public entry for callers that already hold a parsed value. The type must be an
			// atomic simple type, or a runtime exception is thrown. The text is still normalized
			// because the length and pattern facets read its text form.
			if (m_schema.getNodeType(atomicType) != WXSConst.SIMPLE_TYPE)
			{
				throw new SchemaCorpusRuntimeException(MessageId.XSC009, new String[]{"" + atomicType});
			}

			if (m_schema.getVarietyOfSimpleType(atomicType) != WXSConst.ATOMIC_TYPE)
			{
				throw new SchemaCorpusRuntimeException(MessageId.XSC014, new String[]{"" + atomicType});
			}

			String norm = text;

			int wsFacet = m_schema.getWhitespaceFacetValueOfSimpleType(atomicType);
			if (wsFacet != WXSConst.UNDEF_VALUE)
			{
				norm = normalize(text, wsFacet);
			}

			int primType = m_schema.getPrimitiveTypeOfAtomicSimpleType(atomicType);
			int primTypeId = m_schema.getSerialOfType(primType);
			// Nothing is parsed here. validatableObject must already be of the class the primitive
			// expects, such as XSDecimal for decimal, or the casts in the facet checks throw
			// InvalidCastException.
			validateAtomic(norm, validatableObject, atomicType, primTypeId);

			AtomicTypedValue valueBundle = new AtomicTypedValue(m_schema, primTypeId);
			valueBundle.setType(atomicType);
			valueBundle.setTypedValue(validatableObject);

			return valueBundle;
		}

		/// <summary> Obj is debris of parseValue() method.  
		/// Returns Validatable or String. </summary>
		private Object parseText(string norm, int stype, int primTypeId, NamespacePrefixMap npm)
		{
			// Dispatches on the primitive serial and returns the object that later checks cast
			// back. That object is an XSDecimal, float, double, bool, XSDateTime, XSDuration,
			// sbyte[] or QName, or else the string itself. An unrecognized serial returns null.
			switch (primTypeId)
			{
				case (WXSConst.DECIMAL):
					XSDecimal toBeRet = XSDecimal.parse(norm, m_schema, stype);
					int builtin = m_schema.getBuiltinTypeOfAtomicSimpleType(stype);
					// When the nearest built-in type is not decimal itself, a parsed value with a
					// non-zero TrailingZeros count is rejected with XSC043.
					if (m_schema.getSerialOfType(builtin) != WXSConst.DECIMAL && toBeRet.TrailingZeros != 0)
					{
						throw new SchemaValidatorException(MessageId.XSC043, new String[]{norm}, m_schema, stype);
					}

					return toBeRet;
				case (WXSConst.FLOAT):
					return parseFloatOrDouble(norm, true, stype);
				case (WXSConst.DOUBLE):
					return parseFloatOrDouble(norm, false, stype);
				case (WXSConst.BOOLEAN):
					return parseBoolean(norm, stype);

				case (WXSConst.DATETIME):
					return parseDateTime(norm, m_schema, stype);

				case (WXSConst.DATE):
					return parseDate(norm, m_schema, stype);

				case (WXSConst.TIME):
					return parseTime(norm, m_schema, stype);

				case (WXSConst.GYEARMONTH):
					return parseGYearMonth(norm, stype);

				case (WXSConst.GMONTHDAY):
					return parseGMonthDay(norm, stype);

				case (WXSConst.GYEAR):
					return parseGYear(norm, stype);

				case (WXSConst.GMONTH):
					return parseGMonth(norm, stype);

				case (WXSConst.GDAY):
					return parseGDay(norm, stype);

				case (WXSConst.DURATION):
					return parseDuration(norm, stype);

				case (WXSConst.HEXBINARY):
				case (WXSConst.BASE64BINARY):
					return parseBinary(norm, stype, primTypeId);

				// anySimpleType, string and ID share parseString. It finds the nearest built-in
				// ancestor and applies that ancestor's lexical rule.
				case (ANY_SIMPLE_TYPE):
				case (WXSConst.STRING):
				case (WXSConst.ID):
					return parseString(norm, stype);

				case (WXSConst.ANYURI):
					// anyURI text is accepted as is, so only facets constrain it.
					return norm;

				case (WXSConst.QNAME):
				case (WXSConst.NOTATION):
					// QName and NOTATION resolve their prefix through npm, so the same text can
					// yield different namespaces under different maps.
					return validateQName(norm, stype, npm);

				default:
					break;
			}

			return null;
		}

		/// <summary> Validates the given String by the schema binary type restriction. </summary>
		private sbyte[] parseBinary(string norm, int stype, int primTypeId)
		{
			bool base64;
			// Only the two binary primitives are accepted. Any other ID raises
			// ArgumentOutOfRangeException.
			switch (primTypeId)
			{
				case (WXSConst.BASE64BINARY):
					base64 = true;
					break;

				case (WXSConst.HEXBINARY):
					base64 = false;
					break;

				default:
					throw new System.ArgumentOutOfRangeException();
			}

			System.Exception ex = null;
			sbyte[] octets = null;
			try
			{
				// A SystemException thrown while decoding is kept and attached as the cause of the
				// XSC030 or XSC031 error raised below.
				octets = (base64) ? Base64.decode(norm) : HexBin.decode(norm);
			}
			catch (System.SystemException error)
			{
				ex = error;
			}
			catch (SchemaValidatorException error)
			{
				// The decoders build their errors without a corpus or node (null and -1). Those
				// are filled in here before the error is rethrown.
				error.setSchemaCorpus(m_schema);
				error.setSchemaNode(stype);
				throw error;
			}

			// octets is null only when decoding threw a SystemException, because both decoders
			// return an array for non-null input.
			if (octets == null)
			{
				SchemaValidatorException toBeRet =
					new SchemaValidatorException((base64) ? MessageId.XSC030 : MessageId.XSC031, new string[]{norm},
						m_schema, stype);
				toBeRet.setException(ex);
				throw toBeRet;
			}

			return octets;
		}

		/// <summary> Parses a dateTime value. 
		/// </summary>
		private XSDateTime parseDateTime(string norm, SchemaCorpus corpus, int stype)
		{
			XSDateTime toBeRet;

			// Empty text is rejected with the same message as malformed text, before the parser
			// sees it.
			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC021, new String[]{norm}, corpus, stype);
			}

			try
			{
				// Any XMLSchemaException from the ISO 8601 parser becomes XSC021 for the type
				// being validated. The parser's own exception is not attached.
				toBeRet = ISO8601DateFormat.parseDateTime(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC021, new String[]{norm}, corpus, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Static and internal, so it takes the corpus as an argument. It follows parseDateTime's
		/// empty check and exception translation, reporting XSC022.
		/// </summary>
		internal static XSDateTime parseDate(string norm, SchemaCorpus corpus, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC022, new String[]{norm}, corpus, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseDate(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC022, new String[]{norm}, corpus, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Static like parseDate, with the same pattern, reporting XSC023 for time values.
		/// </summary>
		internal static XSDateTime parseTime(string norm, SchemaCorpus corpus, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC023, new String[]{norm}, corpus, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseTime(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC023, new String[]{norm}, corpus, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// The g-type parsers use this validator's corpus and each has its own message ID;
		/// gYearMonth reports XSC024.
		/// </summary>
		private XSDateTime parseGYearMonth(string norm, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC024, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseYearMonth(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC024, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Same shape for gMonthDay, reported as XSC025.
		/// </summary>
		private XSDateTime parseGMonthDay(string norm, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC025, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseMonthDay(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC025, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Same shape for gYear, reported as XSC026.
		/// </summary>
		private XSDateTime parseGYear(string norm, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC026, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseYear(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC026, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Same shape for gMonth, reported as XSC027.
		/// </summary>
		private XSDateTime parseGMonth(string norm, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC027, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseMonth(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC027, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Same shape for gDay, reported as XSC028.
		/// </summary>
		private XSDateTime parseGDay(string norm, int stype)
		{
			XSDateTime toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC028, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = ISO8601DateFormat.parseDay(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC028, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>
		/// Durations are parsed by the XSDuration constructor. XSC029 covers both empty and
		/// malformed text.
		/// </summary>
		private XSDuration parseDuration(string norm, int stype)
		{
			XSDuration toBeRet;

			if (norm.Length == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC029, new String[]{norm}, m_schema, stype);
			}

			try
			{
				toBeRet = new XSDuration(norm);
			}
			catch (XMLSchemaException)
			{
				throw new SchemaValidatorException(MessageId.XSC029, new String[]{norm}, m_schema, stype);
			}

			return toBeRet;
		}

		/// <summary>Validates a given String type data which should be whittened by 
		/// its whiteSpace facet previously. </summary>
		/// <param name="stype">simpleType ID. </param>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private String parseString(string norm, int stype)
		{
			/* Pretreatment */
			int builtinType = stype;
			// Walks base types until a built-in one is found. The loop assumes every type's chain
			// ends in a built-in type.
			for (; !(m_schema.isBuiltinSimpleType(builtinType)); builtinType = m_schema.getBaseTypeOfType(builtinType))
			{
				;
			}

			int typeSerial = m_schema.getSerialOfType(builtinType);
			// The built-in ancestor decides the lexical check. string, normalizedString and token
			// accept any text at this point, and types not listed pass with no check.
			switch (typeSerial)
			{
				case (WXSConst.LANGUAGE):
					validateLanguage(norm, stype);
					break;

				case (WXSConst.NAME):
					validateName(norm, stype);
					break;

				case (WXSConst.QNAME):
				case (WXSConst.NCNAME):
				case (WXSConst.ID):
				case (WXSConst.IDREF):
					validateNCName(norm, stype);
					break;

				case (WXSConst.NMTOKEN):
				case (WXSConst.NMTOKENS):
					validateNMTOKEN(norm, stype);
					break;

				case (WXSConst.STRING):
					break;

				case (WXSConst.NORMALIZED_STRING):
					break;

				case (WXSConst.TOKEN):
					break;
			}

			return norm;
		}

		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business String with Normalized Whitespace.  </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private static void validateNormalizedString(String norm)
		{
			// NOTHING TO VALIDATE WITH.
		}


		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business Token.  </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private static void validateToken(String norm)
		{
			// validateToken and validateNormalizedString are both empty, so this call accepts any
			// text.
			validateNormalizedString(norm);
			// NOTHING TO VALIDATE WITH.
		}


		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business &lt;language&gt; or not.  </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception> 
		private void validateLanguage(String norm, int stype)
		{
			// Checks the language-tag form. Subtags are separated by '-' and each is 1 to 8
			// characters long. The first subtag is letters only and is either 'i', 'x' or 2–3
			// letters. Later subtags may hold letters or digits, and the second must be longer
			// than one character. "en-US" and "x-klingon" pass, while "english" and "en-a" fail.
			// Every failure is rewrapped as XSC037 naming the whole value, with the subtag error
			// attached.
			try
			{
				validateToken(norm);

				StringBuilder newOne = new StringBuilder();
				bool isMatched = true;
				int i = 0, length = norm.Length;
				int n_parts = 0;
				// The loop runs up to i == length inclusive, so the end of the string closes the
				// final subtag just as a '-' would.
				for (; i <= length; i++)
				{
					char c = (char) (0x00);
					// n_parts counts the subtags already closed, so it is 0 while the first subtag
					// is being read.
					if (i == length || ((c = norm[i]) == '-'))
					{
						n_parts++;
						int el = newOne.Length;

						if (isMatched)
						{
							// An empty subtag has length 0 and fails here. It comes from empty
							// text, from "en--US", or from a trailing '-'.
							if (el < 1 || el > 8)
							{
								isMatched = false;
							}
							else if (n_parts == 1)
							{
								if (el == 1)
								{
									switch (newOne[0])
									{
										case ('i'):
										case ('x'):
											break;
										default:
											isMatched = false; // only "i" or "x" are valid single letters.
											break;
									}
								}
								else if (el > 3)
								{
									isMatched = false; // the first subtag has at most 3 letters.
								}
							}
							else if (n_parts == 2 && el == 1)
							{
								isMatched = false; // a second subtag of length 1 isn't valid.
							}
						}

						try
						{
							if (!isMatched)
							{
								int messageId = (n_parts == 1) ? MessageId.XSC038 : MessageId.XSC039;
								throw new SchemaValidatorException(messageId
									, new String[]{newOne.ToString()}, m_schema, stype);
							}
						}
						finally
						{
							// Resetting in finally leaves an empty buffer and a true flag ready
							// for the next subtag.
							newOne = new StringBuilder();
							isMatched = true;
						}
					}
					else
					{
						// isNum is evaluated only for non-letters. Digits are allowed after the
						// first subtag, but the first subtag accepts letters only.
						bool isAlpha = ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z');
						bool isNum = !isAlpha && ('0' <= c && c <= '9');
						if (n_parts > 0)
						{
							if (!isAlpha && !isNum)
							{
								isMatched = false;
							}
						}
						else
						{
							if (!isAlpha)
							{
								isMatched = false;
							}
						}

						newOne.Append(c);
					}
				}
			}
			catch (SchemaValidatorException sve)
			{
				SchemaValidatorException sve2 = new SchemaValidatorException(MessageId.XSC037
					, new String[]{norm}, m_schema, stype);
				sve2.setException(sve);
				throw sve2;
			}
		}


		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business &lt;Name&gt; or not.  </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception> 
		private void validateName(String norm, int stype)
		{
			int n_chars;
			// Fails on empty text or when the first character is not a name-head character. ':'
			// counts as a head character here, so "a:b" and ":a" pass as Name.
			if ((n_chars = norm.Length) == 0 || !isNameHeadChar(norm[0]))
			{
				throw new SchemaValidatorException(MessageId.XSC017, new String[]{norm}, m_schema, stype);
			}

			for (int c = 1; c < n_chars; c++)
			{
				if (!isNameChar(norm[c]))
				{
					throw new SchemaValidatorException(MessageId.XSC017, new String[]{norm}, m_schema, stype);
				}
			}
		}

		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business &lt;NCName&gt; or not.  
		/// To evaluate &lt;Qname&gt;, this method is also used. 
		/// </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private void validateNCName(String norm, int stype)
		{
			// NCName is Name without any colon. "a:b" passes validateName and then fails here with
			// XSC018.
			validateName(norm, stype);
			int n_chars = norm.Length;
			for (int c = 0; c < n_chars; c++)
			{
				if (':' == norm[c])
				{
					throw new SchemaValidatorException(MessageId.XSC018, new String[]{norm}, m_schema, stype);
				}
			}
		}

		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business &lt;Nmtoken&gt; or not.   
		/// To evaluate &lt;Nmtokens&gt; , this method is also used. 
		/// </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private void validateNMTOKEN(String norm, int stype)
		{
			int n_chars;
			// NMTOKEN has no head-character rule, so "-a" and ".a" pass while empty text fails.
			if ((n_chars = norm.Length) == 0)
			{
				throw new SchemaValidatorException(MessageId.XSC019, new String[]{norm}, m_schema, stype);
			}

			for (int c = 0; c < n_chars; c++)
			{
				if (!isNameChar(norm[c]))
				{
					throw new SchemaValidatorException(MessageId.XSC019, new String[]{norm}, m_schema, stype);
				}
			}
		}

		/// <summary> Validates the given normalized data with QName instrinsic 
		/// token to schema built-in definition in the target of the schema using. 
		/// </summary>
		/// <param name="norm">Whitespace normalized Data. 
		/// </param>
		/// <param name="stype">QName type declared in schema module. 
		/// </param>
		/// <param name="npm">For namespace resolution of the prefix. 
		/// </param>
		/// <returns> Post processed data of calling method. </returns>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		public QName validateQName(string norm, int stype, NamespacePrefixMap npm)
		{
			try
			{
				String genuineNamespace = null;
				int idxsep;
				// Text is split into prefix and local part only when a colon lies strictly inside
				// it. A leading or trailing colon sends the text to the unprefixed branch, where
				// the NCName check rejects it.
				if ((idxsep = norm.IndexOf(':')) > 0 && idxsep < (norm.Length - 1))
				{
					String prefix = norm.Substring(0, idxsep);
					validateNCName(prefix, stype);
					validateNCName(norm.Substring(idxsep + 1), stype);
					if (npm == null)
					{
						// Without a namespace map nothing is resolved. The QName keeps the full
						// text and a null namespace, whether or not it is prefixed.
						return new QNameImpl(norm, null);
					}

					// An unbound prefix is an error. For "xs:string" with xs mapped, the QName
					// carries that namespace and the full text.
					genuineNamespace = npm.getNamespace(prefix);
					if (genuineNamespace == null)
					{
						throw new SchemaValidatorException(MessageId.XSC020, new String[]{norm}, m_schema, stype);
					}
				}
				else
				{
					validateNCName(norm, stype);

					if (npm == null)
					{
						return new QNameImpl(norm, null);
					}

					genuineNamespace = npm.DefaultNamespace;
					if (genuineNamespace == null)
					{
						// An unprefixed name takes the default namespace. With none declared it
						// gets the empty string, not null.
						genuineNamespace = "";
					}
				}

				return new QNameImpl(norm, genuineNamespace);
			}
			catch (SchemaValidatorException)
			{
				// Every error inside is reported uniformly as XSC020 naming the whole value,
				// including a bad NCName part or an unbound prefix. The inner error is dropped.
				throw new SchemaValidatorException(MessageId.XSC020, new String[]{norm}, m_schema, stype);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="norm">normalized charSequence of each sort of addinformation.
		/// </param>
		/// <returns>data extracted/extracting from xs.
		/// </returns>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private bool parseBoolean(string norm, int stype)
		{
			// Delegates to the static form with this validator's corpus, so errors point into it.
			return _parseBoolean(norm, stype, m_schema);
		}

		/// <summary> Evaluates whether the given String can be the test value
		/// of XMedia Business &lt;Boolean&gt; or not.  </summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception> 
		internal static bool _parseBoolean(string norm, int stype, SchemaCorpus corpus)
		{
			/*
			Assume that the ERROR was thrown as following cases.
			- " t r u e" -> ERROR(whiteSpace=collapse),
			- "yes" -> ERROR
			*/
			char c;
			int dataLen = norm.Length;
			// Accepts exactly the four case-sensitive literals "1", "0", "true" and "false".
			// Switching on length first leaves one comparison per form, so "True", "yes" and "
			// true" all fail with XSC015.
			switch (dataLen)
			{
				case 1:
					if ((c = norm[0]) == '1')
					{
						return true;
					}
					else if (c == '0')
					{
						return false;
					}

					// Else
					throw new SchemaValidatorException(MessageId.XSC015,
						new String[]{norm}, corpus, stype);
				case 4:
					if ((c = norm[0]) == 't'
						&& "true".Equals(norm))
					{
						return true;
					}

					// Else
					throw new SchemaValidatorException(MessageId.XSC015,
						new String[]{norm}, corpus, stype);
				case 5:
					if ((c = norm[0]) == 'f'
						&& "false".Equals(norm))
					{
						return false;
					}

					// Else
					throw new SchemaValidatorException(MessageId.XSC015,
						new String[]{norm}, corpus, stype);
				default:
					throw new SchemaValidatorException(MessageId.XSC015,
						new String[]{norm}, corpus, stype);
			}
		}

		/// <summary>Parses the given String as a float; throws when it is invalid.</summary>
		/// <exception cref="SchemaValidatorException">
		/// </exception> 
		internal static float parseFloat(string text)
		{
			int len;
			float toBeRet;

			if (0 < (len = text.Length))
			{
				// The last character routes the special values. Text ending in 'F' is accepted
				// only as "INF" or "-INF", and text ending in 'N' only as "NaN". Anything else
				// ending in those letters, and empty text, falls out to the error below.
				switch (text[len - 1])
				{
					case 'F':
						if (len == 3 && "INF".Equals(text))
						{
							return System.Single.PositiveInfinity;
						}
						else if (len == 4 && "-INF".Equals(text))
						{
							return System.Single.NegativeInfinity;
						}

						break;
					case 'N':
						if (len == 3 && "NaN".Equals(text))
						{
							return System.Single.NaN;
						}

						break;
					default:
						try
						{
							// Any other text goes to Single.Parse with NumberStyles.Any and the
							// invariant culture. A FormatException falls through to the error
							// below.
							toBeRet = (float) Single.Parse(text, NumberStyles.Any,
								System.Globalization.NumberFormatInfo.InvariantInfo);
						}
						catch (System.FormatException)
						{
							break;
						}

						return toBeRet;
				}
			}

			// The error is bound to the base schema's double type. parseFloatOrDouble rebinds it
			// to the corpus and type actually being validated.
			SchemaCorpus xs = VanillaSchema.SchemaCorpus;
			throw new SchemaValidatorException(MessageId.XSC013,
				new String[]{text}, xs, xs.getTypeOfSchema(xs.getSchema(), WXSConst.DOUBLE));
		}

		/// <summary>Parses the given String as a double; throws when it is invalid.</summary> 
		/// <exception cref="SchemaValidatorException">
		/// </exception> 
		internal static double parseDouble(string text)
		{
			// Same shape as parseFloat for double values, reporting XSC014 instead of XSC013.
			int len;
			double toBeRet;

			if (0 < (len = text.Length))
			{
				switch (text[len - 1])
				{
					case 'F':
						if (len == 3 && "INF".Equals(text))
						{
							return System.Double.PositiveInfinity;
						}
						else if (len == 4 && "-INF".Equals(text))
						{
							return System.Double.NegativeInfinity;
						}

						break;
					case 'N':
						if (len == 3 && "NaN".Equals(text))
						{
							return System.Double.NaN;
						}

						break;
					default:
						try
						{
							toBeRet = System.Double.Parse(text, NumberStyles.Any,
								System.Globalization.NumberFormatInfo.InvariantInfo);
						}
						catch (System.FormatException)
						{
							break;
						}

						return toBeRet;
				}
			}

			SchemaCorpus xs = VanillaSchema.SchemaCorpus;
			throw new SchemaValidatorException(MessageId.XSC014,
				new String[]{text}, xs, xs.getTypeOfSchema(xs.getSchema(), WXSConst.DOUBLE));
		}


		/// <summary>
		/// A float result comes back as a boxed float and a double result as a boxed double.
		/// validateFixedValue, the enumeration check and the range checks unbox to exactly these
		/// types.
		/// </summary>
		private object parseFloatOrDouble(string norm, bool isFloat, int stype)
		{
			try
			{
				if (isFloat)
				{
					return parseFloat(norm);
				}
				else
				{
					return parseDouble(norm);
				}
			}
			catch (SchemaValidatorException error)
			{
				// Replaces the base-schema binding set by parseFloat or parseDouble with this
				// corpus and the type being validated.
				error.setSchemaCorpus(m_schema);
				error.setSchemaNode(stype);
				throw error;
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="norm">Whitespace processed Data. 
		/// </param>
		/// <exception cref="SchemaValidatorException">
		/// </exception>
		private void validateAtomic(string norm, Object validatableObject, int stype, int primType)
		{
			/* The built-in NOTATION type itself cannot validate a value. */
			if (primType == WXSConst.NOTATION && m_schema.getSerialOfType(stype) == primType)
			{
				// Only a type derived from NOTATION can validate a value. The built-in NOTATION
				// itself always fails with XSC041.
				throw new SchemaValidatorException(MessageId.XSC041, new String[]{norm}, m_schema, stype);
			}

			/* Check by length facets */
			int expectedLength;
			// Facets are checked in a fixed order: length, digits, range, pattern, enumeration.
			// The first failure throws, so the error names the earliest failing facet. A negative
			// facet value, or a facet ID of -1, means the facet is absent.
			if ((expectedLength = m_schema.getLengthFacetValueOfSimpleType(stype)) >= 0)
			{
				validateAtomicLength(norm, validatableObject, expectedLength, stype, primType,
					SimpleTypeValidator.LENGTH);
			}

			if ((expectedLength = m_schema.getMinLengthFacetValueOfSimpleType(stype)) >= 0)
			{
				validateAtomicLength(norm, validatableObject, expectedLength, stype, primType,
					SimpleTypeValidator.MIN_LENGTH);
			}

			if ((expectedLength = m_schema.getMaxLengthFacetValueOfSimpleType(stype)) >= 0)
			{
				validateAtomicLength(norm, validatableObject, expectedLength, stype, primType,
					SimpleTypeValidator.MAX_LENGTH);
			}

			/* Check by digits facets */
			int expectedDigits;
			if ((expectedDigits = m_schema.getTotalDigitsFacetValueOfSimpleType(stype)) >= 0)
			{
				// The totalDigits check assumes a decimal-derived type, because it casts the
				// parsed value to XSDecimal.
				XSDecimal nd = (XSDecimal) validatableObject;
				int nfrDigit = nd.FractionDigits;
				// integEnd = 10^totalDigits. IntegralValue, the digits with the point removed (1234
				// for 12.34), must stay below it, and the
				// fraction digits must not exceed totalDigits. For example, with totalDigits 3,
				// 999 passes and 1000 fails.
				decimal integEnd = new decimal(1);
				for (int i = 0; i < expectedDigits; i++)
				{
					integEnd *= new decimal(10);
				}

				decimal integInst = ((XSDecimal) validatableObject).IntegralValue;
				if (nfrDigit > expectedDigits ||
					integInst.CompareTo(integEnd) >= 0)
				{
					throw new SchemaValidatorException(MessageId.XSC006, new String[]{norm, expectedDigits.ToString()}, m_schema, stype);
				}
			}

			if ((expectedDigits = m_schema.getFractionDigitsFacetValueOfSimpleType(stype)) >= 0)
			{
				int exceededDigits;
				// The fractionDigits check reports the instance's digit count, the text and the
				// limit in XSC007.
				if ((exceededDigits = ((XSDecimal) validatableObject).FractionDigits) > expectedDigits)
				{
					throw new SchemaValidatorException(MessageId.XSC007, new String[]{System.Convert.ToString(exceededDigits), norm, System.Convert.ToString(expectedDigits)}, m_schema, stype);
				}
			}

			/* Check by range facets */
			int facetId;
			// Range facets store their bound as a variant ID, which is passed to
			// validateValueRange together with the kind of bound.
			if ((facetId = m_schema.getMinInclusiveFacetOfSimpleType(stype)) != -1)
			{
				validateValueRange(validatableObject, facetId, stype, primType, SimpleTypeValidator.MIN_INCLUSIVE);
			}

			if ((facetId = m_schema.getMaxInclusiveFacetOfSimpleType(stype)) != -1)
			{
				validateValueRange(validatableObject, facetId, stype, primType, SimpleTypeValidator.MAX_INCLUSIVE);
			}

			if ((facetId = m_schema.getMinExclusiveFacetOfSimpleType(stype)) != -1)
			{
				validateValueRange(validatableObject, facetId, stype, primType, SimpleTypeValidator.MIN_EXCLUSIVE);
			}

			if ((facetId = m_schema.getMaxExclusiveFacetOfSimpleType(stype)) != -1)
			{
				validateValueRange(validatableObject, facetId, stype, primType, SimpleTypeValidator.MAX_EXCLUSIVE);
			}

			/* Check by pattern facets */
			int n_patterns;
			if ((n_patterns = m_schema.getPatternFacetCountOfSimpleType(stype)) > 0)
			{
				// Every pattern facet must match the whole normalized text.
				validateValuePatterns(norm, stype, n_patterns);
			}

			/* Check by enumeration facets */
			int n_enums = m_schema.getEnumerationFacetCountOfSimpleType(stype);
			if (n_enums > 0)
			{
				// Enumeration is checked last, so its error appears only for values that satisfied
				// every other facet.
				validateValueEnumeration(norm, validatableObject, stype, primType, n_enums);
			}
		}

		/// <summary> Validates whether the value restricted by a defined/default/fixed attribute
		/// or a defined/default/fixed element are legal by comparation
		/// between its value and specified one. </summary>
		/// <param name="norm">whitespace normalized data. </param>
		/// <param name="data">data constructed from normalized data by parsing.  
		/// </param>
		/// <returns> Can the data value hadle fixed value ? </returns> 
		private bool validateFixedValue(string norm, Object data, int variant, int primType)
		{
			// Returns true when the parsed instance value equals the stored fixed value under the
			// primitive's equality. A primitive without a branch here returns true
			// unconditionally. An undefined variant, or a getter exception, yields false.
			if (variant != WXSConst.UNDEF_VALUE)
			{
				switch (primType)
				{
					case (ANY_SIMPLE_TYPE):
					case (WXSConst.STRING):
					case (WXSConst.ANYURI):
						try
						{
							String valueFacet = m_schema.getStringValueOfVariant(variant);
							// String-like types compare the normalized text exactly, case
							// included.
							if (norm.Equals(valueFacet))
							{
								return true;
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.QNAME):
					case (WXSConst.NOTATION):
						try
						{
							int serial = m_schema.getQNameValueOfVariant(variant);
							String specifiedNamespace = m_schema.getNamespaceNameOfQName(serial);
							String specifiedLocalPart = m_schema.getNameOfQName(serial);
							// QName equality needs the same local part and the same namespace. A
							// stored QName with a null namespace never matches.
							if (specifiedLocalPart.Equals(((QName) data).getLocalPart()) && specifiedNamespace != null
								&& specifiedNamespace.Equals(((QName) data).getNamespace()))
							{
								return true;
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DECIMAL):
						try
						{
							decimal specifiedValue = m_schema.getDecimalValueOfVariant(variant);
							// Decimal comparison is numeric, so the same number written with a
							// different scale still matches.
							if (((XSDecimal) data).Value.CompareTo(specifiedValue) == 0)
							{
								return true;
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.FLOAT):
						try
						{
							if (((float) data).CompareTo(m_schema.getFloatValueOfVariant(variant)) == 0)
							{
								return true;
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DOUBLE):
						try
						{
							if (((double) data).CompareTo(m_schema.getDoubleValueOfVariant(variant)
								) == 0)
							{
								return true;
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DATETIME):
					case (WXSConst.DATE):
					case (WXSConst.TIME):
					case (WXSConst.GYEARMONTH):
					case (WXSConst.GMONTHDAY):
					case (WXSConst.GYEAR):
					case (WXSConst.GMONTH):
					case (WXSConst.GDAY):
						try
						{
							XSDateTime specifiedValue = m_schema.getDateTimeValueOfVariant(variant);
							try
							{
								// Date and time pairs whose compareTo throws
								// OrderRelationException are treated as unequal.
								if (((XSDateTime) data).compareTo(specifiedValue) == 0)
								{
									return true;
								}
							}
							catch (OrderRelationException)
							{
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DURATION):
						try
						{
							XSDuration specifiedValue = m_schema.getDurationValueOfVariant(variant);
							try
							{
								if (((XSDuration) data).compareTo(specifiedValue) == 0)
								{
									return true;
								}
							}
							catch (OrderRelationException)
							{
							}
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.HEXBINARY):
					case (WXSConst.BASE64BINARY):

						try
						{
							sbyte[] specifiedValue = m_schema.getBinaryValueOfVariant(variant);
							sbyte[] inst = (sbyte[]) data;
							// Binary values match only when their lengths agree and every octet is
							// equal.
							if (inst.Length == specifiedValue.Length)
							{
								int i = 0;
								for (; i < inst.Length && inst[i] == specifiedValue[i]; i++)
								{
									;
								}

								if (i == inst.Length)
								{
									return true;
								}
							}

							StringBuilder sb = new StringBuilder();
							switch (primType)
							{
								case (WXSConst.BASE64BINARY):
									Base64.encode(specifiedValue, sb);
									break;

								case (WXSConst.HEXBINARY):
									HexBin.encode(specifiedValue, sb);
									break;

								default:
									break;
							}

							break;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.BOOLEAN):
						try
						{
							bool specifiedValue = m_schema.getBooleanValueOfVariant(variant);
							// The parsed bool from _parseBoolean is compared with the stored
							// boolean.
							if (((bool) data) == specifiedValue)
							{
								return true;
							}

							break;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					default:
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns at the first enumeration value equal to the instance value, skipping facet IDs
		/// of -1. If none matches, it throws XSC034 with the normalized text and a quoted,
		/// comma-separated list of every value tried.
		/// </summary>
		private void validateValueEnumeration(String norm, Object data, int stype
			, int primType, int n_enums)
		{
			StringBuilder enums = new StringBuilder();
			int j, k;
			for (j = 0; j < n_enums; j++)
			{
				if ((k = m_schema.getEnumerationFacetOfSimpleType(stype, j)) == -1)
				{
					continue;
				}

				m_schema.getTypeOfVariant(k);
				Object exp = null;
				switch (primType)
				{
					case (ANY_SIMPLE_TYPE):
					case (WXSConst.STRING):
					case (WXSConst.ANYURI):
						try
						{
							// String-like values are matched by exact text, as in
							// validateFixedValue.
							String thisEnum = m_schema.getStringValueOfVariant(k);
							if (norm.Equals(thisEnum))
							{
								return;
							}

							exp = thisEnum;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.QNAME):
					case (WXSConst.NOTATION):
						try
						{
							int thisEnum = m_schema.getQNameValueOfVariant(k);
							String specifiedNamespace = m_schema.getNamespaceNameOfQName(thisEnum);
							String specifiedLocalPart = m_schema.getNameOfQName(thisEnum);
							if (specifiedLocalPart.Equals(((QName) data).getLocalPart())
								&& specifiedNamespace != null && specifiedNamespace.Equals(((QName) data).getNamespace())
								)
							{
								return;
							}

							// A stored QName is listed as {namespace}local in the message when it
							// has a namespace.
							exp = (specifiedNamespace != null) ? ("{" + specifiedNamespace + "}" + specifiedLocalPart) : specifiedLocalPart;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DECIMAL):
						try
						{
							decimal nextFacetValueOfThis = m_schema.getDecimalValueOfVariant(k);
							decimal inputValue = ((XSDecimal) data).Value;
							// Decimal enumeration compares numerically, as fixed values do.
							if (inputValue.CompareTo(nextFacetValueOfThis) == 0)
							{
								return;
							}

							exp = nextFacetValueOfThis;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.FLOAT):
						try
						{
							float nextFacetValueOfThis = m_schema.getFloatValueOfVariant(k);
							float inputValue = (float) data;
							bool result = inputValue == nextFacetValueOfThis;
							if (result)
							{
								return;
							}

							exp = nextFacetValueOfThis;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DOUBLE):
						try
						{
							double nextFacetValueOfThis = m_schema.getDoubleValueOfVariant(k);
							double inputValue = (double)data;
							// Double values are compared with CompareTo, which treats NaN as equal
							// to NaN.
							if (inputValue.CompareTo(nextFacetValueOfThis
								) == 0)
							{
								return;
							}

							exp = nextFacetValueOfThis;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DATETIME):
					case (WXSConst.DATE):
					case (WXSConst.TIME):
					case (WXSConst.GYEARMONTH):
					case (WXSConst.GMONTHDAY):
					case (WXSConst.GYEAR):
					case (WXSConst.GMONTH):
					case (WXSConst.GDAY):
						try
						{
							XSDateTime nextFacetValueOfThis = m_schema.getDateTimeValueOfVariant(k);
							try
							{
								// A date or time pair whose compareTo throws
								// OrderRelationException counts as no match, and the next value is
								// tried.
								if (((XSDateTime) data).compareTo(nextFacetValueOfThis) == 0)
								{
									return;
								}
							}
							catch (OrderRelationException)
							{
							}

							exp = nextFacetValueOfThis;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.DURATION):
						try
						{
							XSDuration nextFacetValueOfThis = m_schema.getDurationValueOfVariant(k);
							try
							{
								if (((XSDuration) data).compareTo(nextFacetValueOfThis) == 0)
								{
									return;
								}
							}
							catch (OrderRelationException)
							{
							}

							exp = nextFacetValueOfThis;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.HEXBINARY):
					case (WXSConst.BASE64BINARY):
						try
						{
							sbyte[] nextFacetValueOfThis = m_schema.getBinaryValueOfVariant(k);
							sbyte[] inputValue = (sbyte[]) data;
							if (inputValue.Length == nextFacetValueOfThis.Length)
							{
								int i = 0;
								for (; i < inputValue.Length && inputValue[i] == nextFacetValueOfThis[i]
									; i++)
								{
									;
								}

								if (i == inputValue.Length)
								{
									return;
								}
							}

							StringBuilder sb = new StringBuilder();
							switch (primType)
							{
								case (WXSConst.BASE64BINARY):
									Base64.encode(nextFacetValueOfThis, sb);
									break;

								case (WXSConst.HEXBINARY):
									HexBin.encode(nextFacetValueOfThis, sb);
									break;

								default:
									break;
							}

							// Binary values are listed in the message in the encoding of their own
							// primitive.
							exp = sb;
						}
						catch (SchemaCorpusRuntimeException)
						{
						}

						break;

					case (WXSConst.BOOLEAN):
						// Boolean and unlisted primitives return at once, so an enumeration facet
						// on them accepts every value.
						return ;

					default:
						return;
				}

				if (exp != null)
				{
					if (enums.Length > 0)
					{
						enums.Append(", ");
					}

					enums.Append("'" + exp.ToString() + "'");
				}
			}

			throw new SchemaValidatorException(MessageId.XSC034
				, new String[]{norm, enums.ToString()}, m_schema, stype);
		}

		/// <summary>
		/// Each pattern is compiled on every call and must match the text as a whole. When a type
		/// has several patterns, all of them must match.
		/// </summary>
		private void validateValuePatterns(String norm, int stype, int n_patterns)
		{
			for (int j = 0; j < n_patterns; j++)
			{
				String pattern = m_schema.getPatternFacetValueOfSimpleType(stype, j);
				if (m_regexEngine != null)
				{
					try
					{
						ThaiRegex.Regex regEx = m_regexEngine.compile(pattern, 0, null);
						if (!regEx.matchesAsWhole(norm))
						{
							// This mismatch is thrown inside the try but is not a
							// RegexSyntaxException, so it propagates unchanged as XSC033.
							throw new SchemaValidatorException(MessageId.XSC033,
								new String[]{norm, pattern}, m_schema, stype);
						}
					}
					catch (ThaiRegex.RegexSyntaxException error)
					{
						// A pattern that fails to compile is reported as XSC036 naming the
						// pattern, with the syntax error attached.
						SchemaValidatorException toBeRet = new SchemaValidatorException(MessageId.XSC036,
							new String[]{pattern}, m_schema, stype);
						toBeRet.setException(error);
						throw toBeRet;
					}
				}
				else
				{
					throw new SchemaValidatorException(MessageId.XSC035,
						new String[]{norm, pattern}, m_schema, stype);
				}
			}
		}

		/// <summary> Common procedure for validateInclusiveRange()
		/// and validateExclusiveRange()
		/// </summary>
		/// <param name="data">validatableObject or normalized data. <br>
		/// Validatable is NOT instance of {@link java.lang.String}.
		/// </param>
		/// <param name="behaviour">number must be within the range. 
		/// (or or not) 
		/// </param>
		private void validateValueRange(Object data, int minmaxFacet, int stype
			, int primType, int behaviour)
		{
			// Reads the bound from the corpus variant in the primitive's own representation and
			// hands both values to the typed comparer. Other primitives are not range-checked
			// here.
			switch (primType)
			{
				case (WXSConst.DECIMAL):
					validateDecimalValueRange( ((XSDecimal) data).Value
						, m_schema.getDecimalValueOfVariant(minmaxFacet), stype
						, behaviour);
					break;

				case (WXSConst.FLOAT):
					// Float values and bounds widen to double for the comparison.
					validateDoubleValueRange((float)(float)data
						, m_schema.getFloatValueOfVariant(minmaxFacet), stype
						, behaviour);
					break;

				case (WXSConst.DOUBLE):
					validateDoubleValueRange( ((double) data)
						, m_schema.getDoubleValueOfVariant(minmaxFacet), stype
						, behaviour);
					break;

				case (WXSConst.DATETIME):
				case (WXSConst.DATE):
				case (WXSConst.TIME):
				case (WXSConst.GYEARMONTH):
				case (WXSConst.GMONTHDAY):
				case (WXSConst.GYEAR):
				case (WXSConst.GMONTH):
				case (WXSConst.GDAY):
					validateDateTimeValueRange( ((XSDateTime) data), m_schema
						.getDateTimeValueOfVariant(minmaxFacet), stype
						, behaviour);
					break;

				case (WXSConst.DURATION):
					validateDurationValueRange( ((XSDuration) data), m_schema
						.getDurationValueOfVariant(minmaxFacet), 
					    stype, behaviour);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Public variant that takes an already-parsed bound instead of a variant ID. data and
		/// minmaxValue must both be of the primitive's class.
		/// </summary>
		public virtual void validateValueRange(Object data, Object minmaxValue
			, int stype, int behaviour)
		{
			if (m_schema.getNodeType(stype) != WXSConst.SIMPLE_TYPE)
			{
				throw new SchemaCorpusRuntimeException(MessageId.XSC009, new String[]{"" + stype});
			}

			int primType = stype;
			// Follows getPrimitiveTypeOfAtomicSimpleType until a primitive type is reached, then
			// switches on its serial.
			for (; !(m_schema.isPrimitiveSimpleType(primType));
				primType = m_schema.getPrimitiveTypeOfAtomicSimpleType(primType)) ;
			int primTypeId = m_schema.getSerialOfType(primType);
			switch (primTypeId)
			{
				case (WXSConst.DECIMAL):
					validateDecimalValueRange( ((XSDecimal) data).Value
						, ((XSDecimal) minmaxValue).Value, stype
						, behaviour);
					break;

				case (WXSConst.FLOAT):
					validateDoubleValueRange((float)(float)data
						, (float)(float)minmaxValue, stype
						, behaviour);
					break;

				case (WXSConst.DOUBLE):
					validateDoubleValueRange( ((double) data)
						, (double) minmaxValue, stype
						, behaviour);
					break;

				case (WXSConst.DATETIME):
				case (WXSConst.DATE):
				case (WXSConst.TIME):
				case (WXSConst.GYEARMONTH):
				case (WXSConst.GMONTHDAY):
				case (WXSConst.GYEAR):
				case (WXSConst.GMONTH):
				case (WXSConst.GDAY):
					validateDateTimeValueRange( ((XSDateTime) data) 
						, (XSDateTime) minmaxValue, stype
						, behaviour);
					break;

				case (WXSConst.DURATION):
					validateDurationValueRange( ((XSDuration) data) 
						, (XSDuration) minmaxValue, stype, behaviour);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// behaviour selects the kind of bound, and each violation has its own message. XSC008
		/// means below minInclusive, XSC009 above maxInclusive, XSC010 at or below minExclusive,
		/// and XSC011 at or above maxExclusive.
		/// </summary>
		private void validateDurationValueRange(XSDuration actual
			, XSDuration expected, int stype, int behaviour)
		{
			// When compareTo throws OrderRelationException, the error becomes XSC012 naming both
			// values. An unknown behaviour escapes as ArgumentOutOfRangeException, because only
			// OrderRelationException is caught.
			try
			{
				switch (behaviour)
				{
					case (SimpleTypeValidator.MIN_INCLUSIVE):
						if (actual.compareTo(expected) < 0)
						{
							throw new SchemaValidatorException(MessageId.XSC008, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;
					case (SimpleTypeValidator.MAX_INCLUSIVE):
						if (expected.compareTo(actual) < 0)
						{
							throw new SchemaValidatorException(MessageId.XSC009, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					case (SimpleTypeValidator.MIN_EXCLUSIVE):
						if (actual.compareTo(expected) <= 0)
						{
							throw new SchemaValidatorException(MessageId.XSC010, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					case (SimpleTypeValidator.MAX_EXCLUSIVE):
						if (expected.compareTo(actual) <= 0)
						{
							throw new SchemaValidatorException(MessageId.XSC011, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					default:
						throw new System.ArgumentOutOfRangeException("Unsupported behaviour '" + behaviour + "'"
							 + " specified.");
				}
			}
			catch (OrderRelationException)
			{
				throw new SchemaValidatorException(MessageId.XSC012, new System.String[]{"" + actual
					.ToString(), "" + expected.ToString()}, m_schema, stype);
			}
		}

		private void validateDateTimeValueRange(XSDateTime actual
			, XSDateTime expected, int stype, int behaviour)
		{
			// Same mapping and handling as validateDurationValueRange, applied to date and time
			// values.
			try
			{
				switch (behaviour)
				{
					case (SimpleTypeValidator.MIN_INCLUSIVE):

						if (actual.compareTo(expected) < 0)
						{
							throw new SchemaValidatorException(MessageId.XSC008, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;
					case (SimpleTypeValidator.MAX_INCLUSIVE):

						if (expected.compareTo(actual) < 0)
						{
							throw new SchemaValidatorException(MessageId.XSC009, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					case (SimpleTypeValidator.MIN_EXCLUSIVE):

						if (actual.compareTo(expected) <= 0)
						{
							throw new SchemaValidatorException(MessageId.XSC010, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					case (SimpleTypeValidator.MAX_EXCLUSIVE):

						if (expected.compareTo(actual) <= 0)
						{
							throw new SchemaValidatorException(MessageId.XSC011, new System.String[]{((System.Object) actual).ToString(), ((System.Object) expected).ToString()}, m_schema, stype);
						}

						break;

					default:
						throw new System.ArgumentOutOfRangeException("Unsupported behaviour '" + behaviour + "'"
							 + " specified.");
				}
			}
			catch (OrderRelationException)
			{
				throw new SchemaValidatorException(MessageId.XSC012, new System.String[]{"" + actual
					.ToString(), "" + expected.ToString()}, m_schema, stype);
			}
		}

		private void validateDoubleValueRange(double actual, double expected, int stype, int behaviour)
		{
			// Strict and non-strict comparisons encode exclusive and inclusive bounds. With a
			// bound of 10, an actual 10 fails maxExclusive (10 <= 10) but passes maxInclusive (10
			// < 10 is false).
			switch (behaviour)
			{
				case (SimpleTypeValidator.MIN_INCLUSIVE):
					if (actual < expected)
					{
						throw new SchemaValidatorException(MessageId.XSC008, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;
				case (SimpleTypeValidator.MAX_INCLUSIVE):
					if (expected < actual)
					{
						throw new SchemaValidatorException(MessageId.XSC009, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				case (SimpleTypeValidator.MIN_EXCLUSIVE):
					if (actual <= expected)
					{
						throw new SchemaValidatorException(MessageId.XSC010, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				case (SimpleTypeValidator.MAX_EXCLUSIVE):
					if (expected <= actual)
					{
						throw new SchemaValidatorException(MessageId.XSC011, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				default:
					throw new System.ArgumentOutOfRangeException("Unsupported behaviour '" + behaviour + "'"
						 + " specified.");
			}
		}

		private void validateDecimalValueRange(decimal actual, decimal expected, int stype, int behaviour)
		{
			// Same mapping for decimals through decimal.Compare. Here an unknown behaviour is
			// ignored rather than thrown.
			switch (behaviour)
			{
				case (SimpleTypeValidator.MIN_INCLUSIVE):
					if (decimal.Compare(actual, expected) < 0)
					{
						throw new SchemaValidatorException(MessageId.XSC008, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;
				case (SimpleTypeValidator.MAX_INCLUSIVE):
					if (decimal.Compare(expected, actual) < 0)
					{
						throw new SchemaValidatorException(MessageId.XSC009, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				case (SimpleTypeValidator.MIN_EXCLUSIVE):
					if (decimal.Compare(actual, expected) <= 0)
					{
						throw new SchemaValidatorException(MessageId.XSC010, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				case (SimpleTypeValidator.MAX_EXCLUSIVE):
					if (decimal.Compare(expected, actual) <= 0)
					{
						throw new SchemaValidatorException(MessageId.XSC011, new System.String[]{"" + actual, "" + expected}, m_schema, stype);
					}

					break;

				default:
					break;
			}
		}

		private void validateAtomicLength(string norm, Object data, int expected
			, int stype, int primTypeId, int behaviour)
		{
			// Because actual starts equal to expected, primitives not listed below pass every
			// length facet.
			int actual = expected; // Dummy
			switch (primTypeId)
			{
				case (WXSConst.STRING):
				case (WXSConst.ANYURI):
				case (WXSConst.QNAME):
				case (WXSConst.NOTATION):
					int i = 0;
					actual = 0;
					// Length of string-like values counts characters, not UTF-16 units, so a
					// surrogate pair counts once. "a" followed by one supplementary character has
					// Length 3 but actual 2. A high surrogate without a following low surrogate
					// raises XSC042.
					for (int n_chars = norm.Length; i < n_chars; actual++)
					{
						char c;

						if (0xD7FF < (c = norm[i]) && c < 0xDC00)
						{
							if (++i < n_chars)
							{
								char d;
								if (0xDBFF < (d = norm[i]) && d < 0xE000)
								{
									i++;
									continue;
								}
							}

							// ERROR
							throw new SchemaValidatorException(MessageId.XSC042, new string[]{norm}, m_schema, stype);
						}

						i++;
					}

					break;

				case (WXSConst.HEXBINARY):
				case (WXSConst.BASE64BINARY):
					// Binary length is the number of decoded octets, so hexBinary "0A0B" has
					// length 2.
					actual = ((sbyte[]) data).Length;
					break;

				default:
					break;
			}

			switch (behaviour)
			{
				// LENGTH demands equality, MIN_LENGTH rejects shorter values and MAX_LENGTH longer
				// ones. Each message carries the actual and expected counts.
				case (LENGTH):
					if (actual != expected)
					{
						throw new SchemaValidatorException(MessageId.XSC001,
							new String[] {Convert.ToString(actual), Convert.ToString(expected)},
							m_schema, stype);
					}

					break;

				case (MIN_LENGTH):
					if (actual < expected)
					{
						throw new SchemaValidatorException(MessageId.XSC002,
							new String[] {Convert.ToString(actual), Convert.ToString(expected)},
							m_schema, stype);
					}

					break;

				case (MAX_LENGTH):
					if (actual > expected)
					{
						throw new SchemaValidatorException(MessageId.XSC003,
							new String[] {Convert.ToString(actual), Convert.ToString(expected)},
							m_schema, stype);
					}

					break;

				default:
					break;
			}
		}

		/// <summary>Normalizion by whitespace facets.
		/// If the whitespace facet is neither replace nor collapse,
		/// this method doesn't process it.
		/// </summary>
		internal static string normalize(string text, int whiteSpace)
		{
			/* Judges whether the first normalization process can be inputed or not. */
			if (whiteSpace != WXSConst.WS_REPLACE && whiteSpace != WXSConst.WS_COLLAPSE)
			{
				// Any other whiteSpace value, such as preserve or undefined, returns the text
				// unchanged.
				return text;
			}

			int textLength = text.Length;
			int i;
			// Text containing no whitespace by char.IsWhiteSpace is returned as the same instance.
			// Only tab, LF, CR and space are changed below, so other whitespace characters pass
			// through even when the text is rebuilt.
			for (i = 0; i < textLength && !(char.IsWhiteSpace(text[i])); i++)
				;

			// no whitespace at all. 
			if (i == textLength)
			{
				return text;
			}

			StringBuilder norm = new StringBuilder(textLength);

			/* "1 2_(TAB)3" -> "1 2 3" */
			if (whiteSpace == WXSConst.WS_COLLAPSE)
			{
				// insertDelimiter stays true until the first non-space character, so leading
				// whitespace is dropped. endWithSpace remembers a run of whitespace and emits one
				// space only when another non-space character follows, so trailing whitespace is
				// dropped as well. "  a \t b  " becomes "a b".
				bool insertDelimiter = true, endWithSpace = false;
				char c;
				for (i = 0; i < textLength; i++)
				{
					switch (c = text[i])
					{
						case ('\t'):
						case ('\n'):
						case ('\r'):
						case (' '):
							if (insertDelimiter)
							{
								continue;
							}

							endWithSpace = true;
							continue;
						default:
							break;
					}

					if (insertDelimiter)
					{
						insertDelimiter = false;
					}
					else if (endWithSpace)
					{
						norm.Append(' ');
						endWithSpace = false;
					}

					norm.Append(c);
				}
			}
			else
			{
				// replace turns each of the four characters into one space and keeps the length,
				// so "a\tb\n" becomes "a b ".
				char c;
				for (i = 0; i < textLength; i++)
				{
					switch (c = text[i])
					{
						case ('\t'):
						case ('\n'):
						case ('\r'):
						case (' '):
							norm.Append(' ');
							continue;
						default:
							break;
					}

					norm.Append(c);
				}
			}

			return norm.ToString();
		}

		/// <summary>Encodes binary data as base64Binary.
		/// </summary> 
		public static string encodeBinaryByBase64(sbyte[] octets)
		{
			// The output breaks lines as Base64.encode does, after every 76 characters.
			StringBuilder enc = new StringBuilder();
			Base64.encode(octets, enc);
			return enc.ToString();
		}

		/// <summary>Encodes binary data as hexBinary.
		/// </summary> 
		public static string encodeBinaryByHexBin(sbyte[] octets)
		{
			// Writes two uppercase hex digits per octet.
			StringBuilder enc = new StringBuilder();
			HexBin.encode(octets, enc);
			return enc.ToString();
		}

		#region HexBin Class
		/// <summary>
		/// Hex codec for hexBinary values. decode serves parseBinary, and encode serves
		/// variantToString, validateFixedValue, the enumeration message and encodeBinaryByHexBin.
		/// </summary>
		internal class HexBin
		{
			/// <summary>
			/// Converts hex text to octets two digits at a time. Case is ignored, and whitespace is
			/// skipped even between the two digits of an octet, so "0aF3" gives 0x0A, 0xF3. Null
			/// input returns null, and empty text returns an empty array.
			/// </summary>
			internal static sbyte[] decode(string norm)
			{
				sbyte[] toBeRet = null;

				if (norm != null)
				{
					MemoryStream ret = new MemoryStream();
					try
					{
						// Decode specified hex data into binary data.
						int charpos = 0, n_chars = norm.Length;
						int hexfer = 0x00;
						while (charpos < n_chars)
						{
							int pos = 0;
							for (; pos < 2 && charpos < n_chars; charpos++)
							{
								char c;
								if (Char.IsWhiteSpace(c = norm[charpos]))
								{
									continue;
								}

								// '`' sits just below 'a' and ':' just above '9', so these
								// comparisons pick out lowercase letters, digits and, with '@' < c
								// < 'G', 'A' to 'F'. Each pair's first digit goes into the high
								// nibble (pos 0, shift 4) and the second into the low nibble (pos
								// 1, shift 0).
								if ('`' < c)
								{
									if ('f' < c)
									{
										throw new SchemaValidatorException(MessageId.XSC031, new string[]{norm}, null, -1);
									}

									hexfer |= (10 + c - 'a') << (4 * (1 - pos++));
								}
								else if (c < ':')
								{
									if (c < '0')
									{
										throw new SchemaValidatorException(MessageId.XSC031, new string[]{norm}, null, -1);
									}

									hexfer |= (c - '0') << (4 * (1 - pos++));
								}
								else if ('@' < c && c < 'G')
								{
									hexfer |= (10 + c - 'A') << (4 * (1 - pos++));
								}
								else
								{
									throw new SchemaValidatorException(MessageId.XSC031, new string[]{norm}, null, -1);
								}
							}

							// A group with fewer than two digits raises XSC031. That happens with
							// an odd digit count, or with whitespace left after the last full
							// pair. Errors carry no corpus (null and -1), and parseBinary fills
							// those in.
							if (pos < 2)
							{
								throw new SchemaValidatorException(MessageId.XSC031, new string[]{norm}, null, -1);
							}

							ret.WriteByte((byte) hexfer);
							hexfer = 0x00;
						}
					}
					finally
					{
						try
						{
							ret.Close();
						}
						catch (System.IO.IOException error)
						{
							Console.Error.WriteLine(error.StackTrace);
						}
					}

					// MemoryStream.ToArray still works after Close, so the bytes are copied out
					// after the finally block. Each byte is then reinterpreted as an sbyte, so
					// values above 127 become negative.
					byte[] octets = ret.ToArray();
					toBeRet = new sbyte[octets.Length];
					for (int i = 0; i < octets.Length; i++)
					{
						toBeRet[i] = (sbyte) octets[i];
					}
				}

				return toBeRet;
			}

			internal static void encode(sbyte[] octets, StringBuilder encodingResult)
			{
				// Null octets or a null builder append nothing.
				if (octets == null || encodingResult == null)
				{
					// nothing to do
				}
				else
				{
					for (int i = 0, imax = octets.Length; i < imax; i++)
					{
						int highFourbits;
						// For a negative sbyte the arithmetic shift fills with ones, and the mask
						// keeps only the high nibble. -1 (0xFF) gives 15, and with a low nibble of
						// 15 the output is "FF".
						if ((highFourbits = (octets[i] >> 4)) < 0)
						{
							highFourbits &= 0x0f;
						}

						int lowFourbits = octets[i] & 0x0f;
						encodingResult.Append(HEXBIN_ASCIIS[highFourbits]);
						encodingResult.Append(HEXBIN_ASCIIS[lowFourbits]);
					}
				}
			}
		}
		#endregion

		#region Base64 Class
		/// <summary>
		/// Base64 codec for base64Binary values. decode serves parseBinary, and encode serves
		/// variantToString, validateFixedValue, the enumeration message and encodeBinaryByBase64.
		/// </summary>
		internal class Base64
		{
			/// <summary>
			/// Maps each alphabet character's code to its 6-bit value. All other entries, including
			/// '=', stay 0, and decode indexes the table only for characters that isBase64Char
			/// accepted.
			/// </summary>
			private static byte[] m_octets = new byte[0x100];

			/// <summary>
			/// 'A'–'Z' get 0–25, 'a'–'z' 26–51, '0'–'9' 52–61, '+' 62 and '/' 63, the same order as
			/// BASE64_ASCIIS.
			/// </summary>
			static Base64()
			{
				for (int i = 'Z'; i >= 'A'; i--)
				{
					m_octets[i] = (byte) (i - 'A');
				}

				for (int i = 'z'; i >= 'a'; i--)
				{
					m_octets[i] = (byte) (i - 'a' + 26);
				}

				for (int i = '9'; i >= '0'; i--)
				{
					m_octets[i] = (byte) (i - '0' + 52);
				}

				m_octets['+'] = 62;
				m_octets['/'] = 63;
			}

			/// <summary>
			/// Decodes in quanta of four alphabet characters, skipping whitespace anywhere and
			/// rejecting anything else with XSC030. A quantum ending in "==" yields one octet and
			/// one ending in a single '=' yields two, after which decoding stops. Leftover
			/// characters that do not fill a quantum are an error. Null input returns null.
			/// </summary>
			internal static sbyte[] decode(string norm)
			{
				sbyte[] toBeRet = null;

				if (norm != null)
				{
					MemoryStream ret = new MemoryStream();
					try
					{
						int chars;
						if ((chars = norm.Length) > 0)
						{
							char[] uchars = new char[4];
							byte octet1, octet2, octet3, octet4;

							int charpos = 0;
							while (charpos < chars)
							{
								int numChars = 0;
								// Gathers up to four significant characters. Whitespace advances
								// charpos but is not counted.
								for (; numChars < 4 && charpos < chars; charpos++)
								{
									char c;
									if (SimpleTypeValidator.isBase64Char(c = norm[charpos]))
									{
										uchars[numChars++] = c;
									}
									else if (!Char.IsWhiteSpace(c))
									{
										throw new SchemaValidatorException(MessageId.XSC030,
											new string[]{norm}, null, -1);
									}
								}

								// Four characters => 3 octets
								if (numChars == 4)
								{
									// Padding may not occupy the first two positions of a quantum.
									if (uchars[0] == '=' || uchars[1] == '=')
									{
										throw new SchemaValidatorException(MessageId.
											XSC030, new string[]{norm}, null, -1);
									}

									octet1 = m_octets[uchars[0]];
									octet2 = m_octets[uchars[1]];
									// Four 6-bit values become three octets. For "TWFu" (19, 22,
									// 5, 46): (19 << 2) | (22 >> 4) = 0x4D, then ((22 & 0xF) << 4)
									// | (5 >> 2) = 0x61, then (5 << 6) | 46 truncated to a byte =
									// 0x6E.
									ret.WriteByte((byte) ((octet1 << 2) | ((octet2 >> 4))));
									if (uchars[2] == '=')
									{
										if (uchars[3] == '=')
										{
											// This break leaves the outer while loop, so nothing
											// after the first padded quantum is decoded.
											break;
										}

										throw new SchemaValidatorException(MessageId.
											XSC030, new string[]{norm}, null, -1);
									}

									octet3 = m_octets[uchars[2]];
									ret.WriteByte((byte)
										((octet2 & 0x0f) << 4 | ((octet3 >> 2) & 0x0f)));
									if (uchars[3] == '=')
									{
										break;
									}

									octet4 = m_octets[uchars[3]];
									ret.WriteByte((byte)((octet3 << 6) | octet4));
								}
								else if (numChars > 0)
								{
									throw new SchemaValidatorException(MessageId.XSC030,
										new string[]{norm}, null, -1);
								}
							}

							// Only whitespace may follow the padding.
							while (charpos < chars)
							{
								// For "TQ==TWFu", decoding stops after "TQ==" and the 'T' that
								// follows raises XSC030 here. Without padding, charpos is already
								// at the end.
								if (!Char.IsWhiteSpace(norm[charpos]))
								{
									throw new SchemaValidatorException(MessageId.XSC030,
										new string[]{norm}, null, -1);
								}

								charpos++;
							}
						}
					}
					finally
					{
						try
						{
							ret.Close();
						}
						catch (System.IO.IOException error)
						{
							Console.Error.WriteLine(error.StackTrace);
						}
					}

					byte[] octets = ret.ToArray();
					toBeRet = new sbyte[octets.Length];
					for (int i = 0; i < octets.Length; i++)
					{
						toBeRet[i] = (sbyte) octets[i];
					}
				}

				return toBeRet;
			}

			/// <summary>
			/// Encodes three octets per four characters, padding with '=', which is index 64 of
			/// BASE64_ASCIIS. It appends '\n' after every 19 groups, that is every 76 characters.
			/// Null or empty input appends nothing.
			/// </summary>
			internal static void encode(sbyte[] octets, StringBuilder encodingResult)
			{
				if (octets != null && encodingResult != null)
				{
					int octets_len;
					if ((octets_len = octets.Length) > 0)
					{
						int i = 0, lineFeed = 0;
						while (i < octets_len)
						{
							int counter = 0;
							int ptr = i;
							// This loop only advances i by up to three and counts the octets in
							// the group. ptr marks where the group starts.
							for (; counter < 3 && i < octets_len; i++, counter++)
								;

							byte b1, b2;
							byte b3 = 64, b4 = 64;
							// Casting each sbyte to byte turns negatives into 128–255 before
							// shifting, so no sign bits leak into the 6-bit values. A single octet
							// 0x4D gives b1 = 19 ('T') and b2 = (0x4D & 3) << 4 = 16 ('Q'),
							// producing "TQ==".
							b1 = (byte) (((byte) octets[ptr]) >> 2);
							if (counter > 1)
							{
								b2 = (byte) (((byte) octets[ptr + 1]) >> 4);
								b2 = (byte) ((((byte) octets[ptr] & 0x3) << 4) | b2);
								if (counter > 2) // 3 octets goes to 4 b64 octets
								{
									b3 = (byte) (((byte) octets[ptr + 2]) >> 6);
									b3 = (byte) ((((byte) octets[ptr + 1] & 0xf) << 2) | b3);
									b4 = (byte) (((byte) octets[ptr + 2]) & 0x3f);
								}
								else // 2 octets goes to 3 b64 octets, final is '='.
								{
									b3 = (byte) ((((byte) octets[ptr + 1]) & 0xf) << 2);
								}
							}
							else // 1 octet goes to 2 b64 octets, final is '=='.
							{
								b2 = (byte) ((((byte) octets[ptr]) & 0x3) << 4);
							}

							encodingResult.Append(BASE64_ASCIIS[b1]);
							encodingResult.Append(BASE64_ASCIIS[b2]);
							encodingResult.Append(BASE64_ASCIIS[b3]);
							encodingResult.Append(BASE64_ASCIIS[b4]);
							// lineFeed counts groups from 0, so the newline follows the 19th, 38th
							// and later groups. When the last group falls on such a boundary, the
							// output ends with a newline.
							if (lineFeed % 19 == 18) 
							{
								encodingResult.Append('\n');
							}

							lineFeed++;
						}
					}
				}
			}
		}
		#endregion
	}
}
