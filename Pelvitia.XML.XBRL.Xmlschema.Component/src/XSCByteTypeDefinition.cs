/*
 * Defines the byte simple type as a restriction of short with the inclusive range -128 to 127, and
 * reuses the short type's output formatting. Input text is first normalized with the int type's
 * whiteSpace value. toInt then checks the pattern (when regex support is on), the value and the
 * enumeration before returning the number. validateSimpleTypeXMLRepresentation takes either a
 * parse-only path or the full toInt path, depending on whether a pattern facet is set.
 * deriveByRestriction creates user-derived copies, and getBuiltInType on those copies walks back
 * up the base chain.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using FormatException = System.FormatException;
	/// <summary> <p>Creating the XML Schema 1.0 byte data type</p>
	/// 
	/// <p>&lt;simpleType name="byte"></p>
	/// <p>&lt;restriction base="short"></p>
	/// <p>&lt;minInclusive value="-128"/ > ...</p>
	/// <p>&lt;/restriction></p>
	/// <p>&lt;/simpleType></p>
	/// 
	/// </summary>
	internal class XSCByteTypeDefinition:XSCShortTypeDefinition
	{
		/// <summary>
		/// base(namespaceNames) runs the short constructor chain first, so the name, namespace,
		/// base type and bounds it sets are overwritten here with the byte values.
		/// </summary>
		internal XSCByteTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("byte");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			
			// 基底シンプル型定義をshortに設定
			m_basetype = namespaceNameList.shortTypeInstance;
			
			// 上限値の追加
			m_maxInclusive = 127;
			
			// 下限値の追加
			m_minInclusive = - 128;

			// Set last so it replaces the null root left by the short constructor chain; root is
			// itself null when the public constructor is used.
			m_root = root;
		}
		
		/// <summary>
		/// Builds a byte type with no owning schema root.
		/// </summary>
		public XSCByteTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary> 指定数値をCanonical Lexical Representation化する.
		/// 
		/// 戻り値　Canonical Lexical Representation化された数値の文字列表現
		/// 
		/// </summary>
		public override System.String toCanonicalRepresentation(int i)
		{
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
			
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(normalizeString);
			}
			
			// Parsing comes before checkValidationValue so the value check works on the number
			// rather than on the text.
			int i = toIntNoValid(normalizeString);
			checkValidationValue(i);
			
			if ( !isInEnumeration(i))
			{
				System.String[] messageValues = new System.String[]{getName(), "enumeration"};
				// An anonymous type has no name, so a placeholder goes into the error message
				// instead.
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
			// Without a pattern, the text is only normalized and parsed, and the canonical text of
			// the parsed number is returned.
			if (m_pattern == null)
			{
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toIntNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace))), nspm);
			}
			else
			{
				// パターン指定した場合はtoIntを使う
				toInt(str);
				// With a pattern, toInt has already run the full checks, and the normalized input
				// text is returned rather than the canonical form, so lexical detail such as
				// leading zeros in "007" is kept.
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
			// Creates a fresh byte type and copies this one into it; the fields assigned
			// afterwards set the derived type's own base, primitive and flags.
			XSCByteTypeDefinition thistype = new XSCByteTypeDefinition(namespaceNameList);
			thistype.Clone(this);
			thistype.m_basetype = this;
			thistype.m_primitiveTypeDefinition = namespaceNameList.byteTypeInstance;
			thistype.m_derivedByUser = true;
			thistype.m_maxfacetInfo = true;
			thistype.m_minfacetInfo = true;
			// The facet-info flags move over: the derived type holds them and this type clears
			// them.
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
			// A built-in byte answers with its fixed code; otherwise the call recurses through
			// getBaseTypeDefinition, so a restriction of built-in byte returns 39 in one step.
			if (isBuiltIn())
			{
				return 39;
			}
			else
			{
				XSCSimpleTypeDefinition thisbase = getBaseTypeDefinition();
				return thisbase.getBuiltInType();
			}
		}
	}
}
