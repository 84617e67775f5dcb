/*
 * Defines the short simple type as a restriction of int with the inclusive range -32768 to 32767,
 * and serves as the base class for the byte type. Input text is first normalized with the int
 * type's whiteSpace value. toInt then checks the pattern (only when regex support is on), the
 * value and the enumeration, and throws XMLSchemaException on failure.
 * validateSimpleTypeXMLRepresentation returns the canonical number when no pattern is set, and
 * otherwise returns the normalized text after full validation. deriveByRestriction creates
 * user-derived copies whose built-in type code comes from their base chain.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using FormatException = System.FormatException;
	/// <summary> <p>Creating the XML Schema 1.0 short data type</p>
	/// 
	/// <p>&lt;simpleType name="short"></p>
	/// <p>&lt;restriction base="int"></p>
	/// <p>  &lt;minInclusive value="-32768"/> ...</p>
	/// <p>&lt;/restriction></p>
	/// <p>&lt;/simpleType></p>
	/// 
	/// </summary>
	internal class XSCShortTypeDefinition:XSCIntDerivedTypeDefinition
	{
		/// <summary>
		/// Sets the short name, namespace, int base type and bounds; a subclass such as byte
		/// overwrites these in its own constructor.
		/// </summary>
		internal XSCShortTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("short");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			
			// 基底シンプル型定義をintに設定
			m_basetype = namespaceNameList.intTypeInstance;
			
			// 上限値の追加
			m_maxInclusive = 32767;
			
			// 下限値の追加
			m_minInclusive = - 32768;

			// root is null when the public constructor is used, and the byte constructor also
			// passes through here with null.
			m_root = root;
		}
		
		public XSCShortTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary> 指定数値をCanonical Lexical Representation化する.
		/// 
		/// 戻り値　Canonical Lexical Representation化された数値の文字列表現
		/// 
		/// </summary>
		public override System.String toCanonicalRepresentation(int i)
		{
			// Delegates directly to the int-derived base, so short values use its formatting.
			return base.toCanonicalRepresentation(i);
		}
		
		/// <summary> 文字列をint値に変換する.<br>
		/// 
		/// <p>文字列が異常な場合XMLSchemaExceptionを発行する</p>
		/// 
		/// </summary>
		/// <param name="str">数値文字列
		/// </param>
		/// <returns> 数値
		/// </returns>
		public override int toInt(System.String str)
		{
			System.String normalizeString = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace);
			
			// Pattern facets are checked only when the shared static regex flag is on; otherwise
			// only the value and enumeration checks apply.
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(normalizeString);
			}
			
			// Parsing comes before checkValidationValue so the value check sees the number, not
			// the text.
			int i = toIntNoValid(normalizeString);
			checkValidationValue(i);
			
			if ( !isInEnumeration(i))
			{
				System.String[] messageValues = new System.String[]{getName(), "enumeration"};
				// An anonymous type has no name, so a placeholder goes into the error message.
				if (messageValues[0] == null)
				{
					messageValues[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(6187, messageValues);
			}
			
			return i;
		}
		
		/// <summary> XMLデータチェックを行う。<br>
		/// 
		/// <p>指定されたXMLの文字列インスタンスがシンプルタイプと一致するかを検証する。</p>
		/// <p>一致しない場合は、XMLSchemaExceptionを発生させる。ただし、このメソッドは、
		/// <br>
		/// 一致しない場合でも、正規化された文字列を返す。</p>
		/// 
		/// </summary>
		/// <param name="str">XMLの文字列
		/// </param>
		/// <returns> 正規化された文字列
		/// 
		/// </returns>
		/// <exception cref=""> XMLSchemaException XMLスキーマ検証エラー
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				// Without a pattern, this branch only normalizes and parses, and returns the
				// canonical text of the number.
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toIntNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace))), nspm);
			}
			else
			{
				// パターン指定した場合はtoIntを使う
				toInt(str);
				// With a pattern, toInt has already validated the text, and the normalized input
				// text is returned as is, keeping forms such as "0042" instead of the canonical
				// form.
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace), nspm);
			}
		}
		
		/// <summary>=========================================================
		/// <p>(シンプルタイプだけ)他のシンプル型定義オブジェクトから派生させた新たなシンプル型定義オブジェクトを作成する。<br>
		/// このメソッドでは派生手法「制限」を使う</p>
		/// 
		/// </summary>
		/// <returns> <p>派生させた新たなシンプル型定義オブジェクト</p>
		/// 
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// Creates a fresh short type and clones this one into it; the assignments after Clone
			// give the copy its own base, primitive and flags.
			XSCShortTypeDefinition thistype = new XSCShortTypeDefinition(namespaceNameList);
			thistype.Clone(this);
			thistype.m_basetype = this;
			thistype.m_primitiveTypeDefinition = namespaceNameList.shortTypeInstance;
			thistype.m_derivedByUser = true;
			thistype.m_maxfacetInfo = true;
			thistype.m_minfacetInfo = true;
			// The facet-info flags move to the derived type and are cleared on this one.
			this.m_maxfacetInfo = false;
			this.m_minfacetInfo = false;
			return thistype;
		}
		
		/// <summary> 
		/// 
		/// 戻り値　組込みシンプルタイプの型を返す。  
		/// 
		/// </summary>
		public override int getBuiltInType()
		{
			// A built-in short answers with its fixed code; a derived type asks its base, so a
			// restriction of built-in short returns 38 through one recursive call.
			if (isBuiltIn())
			{
				return 38;
			}
			else
			{
				XSCSimpleTypeDefinition thisbase = getBaseTypeDefinition();
				return thisbase.getBuiltInType();
			}
		}
	}
}
