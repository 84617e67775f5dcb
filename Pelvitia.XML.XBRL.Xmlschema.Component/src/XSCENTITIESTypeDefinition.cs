using System;
using NamespaceNameList = Pelvitia.XML.XBRL.Xmlschema.Component.NamespaceNameList;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	//------------------------------------------------------------------------
	//    ENTITIES
	//------------------------------------------------------------------------
	/// <summary> クラスXSCENTITIESTypeDefinitionは、スキーマ・コンポーネントその
	/// ものではなく、あらかじめ定義されたListSimpleTypeDefinitionのENTITIES
	/// である。XSCENTITIESTypeDefinitionは、スキーマ・コンポーネントを生成しない。
	/// 
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCENTITIESTypeDefinition : XSCListSimpleTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「ENTITIES」を作成する。
		/// </summary>
		internal XSCENTITIESTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			// Built-in ENTITIES is a list type: its base is anySimpleType and each item is
			// validated by the shared ENTITY instance, so the item type has to exist in
			// namespaceNameList before this constructor runs.
			setName("ENTITIES");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_itemTypeDefinition = namespaceNameList.entityTypeInstance;
			// A null root, as passed by the public constructor, marks the built-in instance that
			// is shared by every schema.
			m_root = root; // ルートのスキーマ情報
		}
		public XSCENTITIESTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}
		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			// Only the built-in definition reports its own code. A user-derived restriction walks
			// up the base chain until it reaches the built-in it came from, so a derived ENTITIES
			// still reports the ENTITIES code.
			if (isBuiltIn())
			{
				return 32;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}

		/// <summary>
		/// The 1 matches the string value type that XSCEnumeration.getStringValueEnumeration checks
		/// for, so enumeration values of this list are held as strings.
		/// </summary>
		internal override int getEnumerationType()
		{
			return 1;
		}
		internal virtual void Clone(XSCENTITIESTypeDefinition sc)
		{
			base.Clone(sc);
		}
	}
	//------------------------------------------------------------------------
	//    NormalizedString
	//------------------------------------------------------------------------
	/// <summary> クラスXSCNormalizedStringTypeDefinitionである。
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCNormalizedStringTypeDefinition : XSCStringDerivedTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「normalizedString」を作成する。
		/// </summary>
		internal XSCNormalizedStringTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			// normalizedString restricts string. Its default whitespace code 3 is the same code
			// that setWhiteSpaceFacet gives to "replace".
			setName("normalizedString");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.stringTypeInstance;

			// Later whiteSpace facets are checked against this starting value, so changing it
			// changes which facet values a restriction may declare.
			m_whiteSpace = WHITESPACE_REPLACE;

			m_root = root; // ルートのスキーマ情報
		}
		public XSCNormalizedStringTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}

		/// <summary> ホワイトスペース[XSCFacet]を設定する。
		/// 
		/// </summary>
		/// <param name="facetValue">  ファセット値
		/// </param>
		/// <param name="fixed">       ファセットフラグ
		/// </param>
		/// <param name="annotation">  アノテーション
		/// </param>
		/// <exception cref="SchemaComponentException"> ホワイトスペース[XSCFacet]の設定が不正な場合
		/// 
		/// </exception>
		/// <since> 2002.12.12
		/// </since>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		/// <summary> ホワイトスペース[XSCFacet]を設定する。
		/// 
		/// </summary>
		/// <param name="facetValue"> ファセット値
		/// </param>
		/// <param name="fixed">      ファセットフラグ
		/// </param>
		/// <exception cref="SchemaComponentException"> ホワイトスペース[XSCFacet]の設定が不正な場合
		/// 
		/// </exception>
		/// <since> 2002.12.12
		/// </since>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
		{
			// The facet value is trimmed before matching and the match is case-sensitive, so "
			// replace " is accepted and "Replace" is rejected. A null facetValue throws on Trim
			// before any schema error can be raised.
			System.String value_Renamed = facetValue.Trim();
			int whiteSpace;
			if (value_Renamed.Equals("preserve"))
			{
				whiteSpace = WHITESPACE_PRESERVE;
			}
			else if (value_Renamed.Equals("replace"))
			{
				whiteSpace = WHITESPACE_REPLACE;
			}
			else if (value_Renamed.Equals("collapse"))
			{
				whiteSpace = WHITESPACE_COLLAPSE;
			}
			else
			{
				throw new XMLSchemaException(6178);
			}

			// 基本型のホワイトスペース[XSCFacet] = collapse
			// avoidable: ビルトイン型 normalizedString, token
			// 場合
			if (m_whiteSpace == WHITESPACE_COLLAPSE)
			{
				if ((whiteSpace == WHITESPACE_PRESERVE) || (whiteSpace == WHITESPACE_REPLACE))
				{
					throw new XMLSchemaException(6176);
				}
			}
			// 基本型のホワイトスペース[XSCFacet] = replace
			// avoidable: ビルトイン型 normalizedString, token
			// 場合
			if (m_whiteSpace == WHITESPACE_REPLACE)
			{
				if (whiteSpace == WHITESPACE_PRESERVE)
				{
					throw new XMLSchemaException(6177);
				}
			}

			// A fixed facet cannot change its value. Declaring the same value again passes, so a
			// restriction may repeat the inherited fixed value.
			if (m_whiteSpaceFixed && whiteSpace != m_whiteSpace)
			{
				throw new XMLSchemaException(6034, new System.String[]{"whiteSpace"});
			}
			// m_whiteSpaceInfo is true only after a facet has been set through this method once.
			// Until then, only the checks above apply.
			if (m_whiteSpaceInfo)
			{
				// whiteSpace = collapse
				// avoidable: ビルトイン型 normalizedString, token
				// 場合
				if (m_whiteSpace == WHITESPACE_COLLAPSE)
				{
					if (whiteSpace == WHITESPACE_REPLACE)
					{
						throw new XMLSchemaException(6176);
					}
				}
			}
			// The value, the fixed flag and both marker flags are written only after every check
			// has passed, so a rejected facet leaves the earlier state unchanged.
			m_whiteSpace = whiteSpace;
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
			m_whiteSpaceInfo = true;
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// マッチする正規表現がない場合は省略
			if (m_pattern == null)
			{
				// 正規表現以外の判定する。
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// 正規表現の判定ロジックを使用する
				toString(str);
				// When a pattern is present, toString runs only for its validation exceptions and
				// its return value is dropped. The result is built from the whitespace-applied
				// input instead.
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary> 型の派生（制約） 非制約[XSCSimpleTypeDefinition]を生成する。
		/// 
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition型の値。
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// Builds a fresh instance and copies the current state into it, so facets set later on
			// the derived type do not reach this type.
			XSCNormalizedStringTypeDefinition newDef = new XSCNormalizedStringTypeDefinition(namespaceNameList);

			// 現在のデータをコピーする。
			newDef.Clone(this);

			// <simpleType>派生元基本型名
			newDef.m_basetype = this;
			// 基本となる原子型 定義（自分 自身）
			newDef.m_primitiveTypeDefinition = namespaceNameList.normalizedStringTypeInstance;
			// ユーザーによる派生かどうか
			newDef.m_derivedByUser = true;

			// m_derivedByUser set to true separates this copy from the shared built-in.
			return newDef; // 型の派生（制約） 非制約[XSCSimpleTypeDefinition]
		}

		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 21;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
	}
	//------------------------------------------------------------------------
	//    token
	//------------------------------------------------------------------------
	/// <summary> クラスXSCTokenTypeDefinitionである。
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCTokenTypeDefinition : XSCNormalizedStringTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「token」を作成する。
		/// </summary>
		internal XSCTokenTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			// token narrows normalizedString to collapse (4). Its own setWhiteSpaceFacet override
			// accepts nothing other than collapse.
			setName("token");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.normalizedStringTypeInstance;

			m_whiteSpace = WHITESPACE_COLLAPSE;

			m_root = root; // ルートのスキーマ情報
		}
		public XSCTokenTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}

		/// <summary> ホワイトスペース[XSCFacet]を設定する。
		/// 
		/// </summary>
		/// <param name="facetValue">  ファセット値
		/// </param>
		/// <param name="fixed">       ファセットフラグ
		/// </param>
		/// <param name="annotation">  アノテーション
		/// </param>
		/// <exception cref="SchemaComponentException"> ホワイトスペース[XSCFacet]の設定が不正な場合
		/// 
		/// </exception>
		/// <since> 2002.12.12
		/// </since>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		/// <summary> ホワイトスペース[XSCFacet]を設定する。
		/// 
		/// </summary>
		/// <param name="facetValue"> ファセット値
		/// </param>
		/// <param name="fixed">      ファセットフラグ
		/// </param>
		/// <exception cref="SchemaComponentException"> ホワイトスペース[XSCFacet]の設定が不正な場合
		/// 
		/// </exception>
		/// <since> 2002.12.12
		/// </since>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
		{
			// Any value other than collapse is rejected, even one the normalizedString rules would
			// allow. A null value skips this check and only updates the fixed flag.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			// Once fixed, the facet cannot be declared again as not fixed. m_whiteSpace is never
			// changed here because it can only ever be collapse.
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// マッチする正規表現がない場合は省略
			if (m_pattern == null)
			{
				// 正規表現以外の判定する。
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// 正規表現の判定ロジックを使用する
				toString(str);
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary> 型の派生（制約） 非制約[XSCSimpleTypeDefinition]を生成する。
		/// 
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition型の値。
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCTokenTypeDefinition newDef = new XSCTokenTypeDefinition(namespaceNameList);

			// 現在のデータをコピーする。
			newDef.Clone(this);

			// <simpleType>派生元基本型名
			newDef.m_basetype = this;
			// 基本となる原子型 定義（自分 自身）
			newDef.m_primitiveTypeDefinition = namespaceNameList.tokenTypeInstance;
			// ユーザーによる派生かどうか
			newDef.m_derivedByUser = true;

			return newDef; // 型の派生（制約） 非制約[XSCSimpleTypeDefinition]
		}

		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 22;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
	}
	//------------------------------------------------------------------------
	//    Name
	//------------------------------------------------------------------------
	/// <summary> クラスXSCNameTypeDefinitionである。
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCNameTypeDefinition : XSCTokenTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「Name」を作成する。
		/// </summary>
		internal XSCNameTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			// Name, NCName and ENTITY inherit the whitespace code 4 from the token constructor,
			// because only the token constructor sets it.
			setName("Name");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.tokenTypeInstance;

			m_root = root; // ルートのスキーマ情報
		}
		public XSCNameTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName toCanonicalRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			Pelvitia.XML.XBRL.Xmlschema.Util.XSQName value_Renamed;
			System.String finalFix;
			// The base conversion runs first and applies the inherited checks. The Name syntax
			// check then runs on the resulting qualified name.
			value_Renamed = base.toCanonicalRepresentation(str, nspm);
			finalFix = value_Renamed.QualifiedName;
			//
			// ローカル部分のチェック
			//
			if (!Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType.isName(finalFix))
			{
				// A type with no name is reported under ANONYMOUS_TYPE_NAME, so the message is
				// never built with a null name.
				throw new XMLSchemaException(6188, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), finalFix, "Name"});
			}
			return value_Renamed;
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（lexical-map）
		/// 
		/// </summary>
		/// <param name="str"> 値
		/// </param>
		/// <returns> 正規化した文字列
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override System.String toString(System.String str)
		{
			// This check runs after the base lexical checks, so a value that fails both reports
			// the base error first.
			System.String value_Renamed = base.toString(str);
			System.String finalFix = value_Renamed;
			//
			// ローカル部分のチェック
			//
			if (!Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType.isName(finalFix))
			{
				throw new XMLSchemaException(6188, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), finalFix, "Name"});
			}
			return value_Renamed;
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// マッチする正規表現がない場合は省略
			if (m_pattern == null)
			{
				// 正規表現以外の判定する。
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// 正規表現の判定ロジックを使用する
				toString(str);
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary> 型の派生（制約） 非制約[XSCSimpleTypeDefinition]を生成する。
		/// 
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition型の値。
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNameTypeDefinition newDef = new XSCNameTypeDefinition(namespaceNameList);

			// 現在のデータをコピーする。
			newDef.Clone(this);

			// <simpleType>派生元基本型名
			newDef.m_basetype = this;
			// 基本となる原子型 定義（自分 自身）
			newDef.m_primitiveTypeDefinition = namespaceNameList.nameTypeInstance;
			// ユーザーによる派生かどうか
			newDef.m_derivedByUser = true;

			return newDef; // 型の派生（制約） 非制約[XSCSimpleTypeDefinition]
		}

		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 26;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
	}
	//------------------------------------------------------------------------
	//    NCName
	//------------------------------------------------------------------------
	/// <summary> クラスXSCNCNameTypeDefinitionである。
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCNCNameTypeDefinition : XSCNameTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「NCName」を作成する。
		/// </summary>
		internal XSCNCNameTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			setName("NCName");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.nameTypeInstance;

			m_root = root; // ルートのスキーマ情報
		}

		public XSCNCNameTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName toCanonicalRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// Facet and enumeration checks run on str as received. Whitespace is applied only
			// after them, for the NCName test, so callers are expected to pass an
			// already-normalized value, as validateSimpleTypeXMLRepresentation does.
			checkValidationValue(str);
			if (!isInEnumeration(str))
			{
				throw new XMLSchemaException(6187, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "enumeration"});
			}
			// Does not call base.toCanonicalRepresentation, so Name's check on the qualified name
			// is skipped. The stricter NCName test below stands in for it.
			System.String value_Renamed = applyWhiteSpaceFacet(str, m_whiteSpace);
			if (!Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType.isNCName(value_Renamed))
			{
				throw new XMLSchemaException(6188, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), value_Renamed, "NCName"});
			}
			return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(value_Renamed, nspm);
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（lexical-map）
		/// 
		/// </summary>
		/// <param name="str"> 値
		/// </param>
		/// <returns> 正規化した文字列
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override System.String toString(System.String str)
		{
			// The lexical path normalizes first and then checks syntax before facets, which is the
			// reverse of the order in toCanonicalRepresentation.
			System.String value_Renamed = applyWhiteSpaceFacet(str, m_whiteSpace);
			//
			// ローカル部分のチェック
			//
			checkValidationString(value_Renamed);
			if (!Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType.isNCName(value_Renamed))
			{
				throw new XMLSchemaException(6188, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), value_Renamed, "NCName"});
			}
			//
			// 値域制限（ファセット）のチェック
			//
			checkValidationValue(value_Renamed);
			if (!isInEnumeration(value_Renamed))
			{
				throw new XMLSchemaException(6187, new System.String[]{((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "enumeration"});
			}
			return value_Renamed;
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// マッチする正規表現がない場合は省略
			if (m_pattern == null)
			{
				// 正規表現以外の判定する。
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// 正規表現の判定ロジックを使用する
				toString(str);
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary> 型の派生（制約） 非制約[XSCSimpleTypeDefinition]を生成する。
		/// 
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition型の値。
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNCNameTypeDefinition newDef = new XSCNCNameTypeDefinition(namespaceNameList);

			// 現在のデータをコピーする。
			newDef.Clone(this);

			// <simpleType>派生元基本型名
			newDef.m_basetype = this;
			// 基本となる原子型 定義（自分 自身）
			newDef.m_primitiveTypeDefinition = namespaceNameList.ncnameTypeInstance;
			// ユーザーによる派生かどうか
			newDef.m_derivedByUser = true;

			return newDef; // 型の派生（制約） 非制約[XSCSimpleTypeDefinition]
		}

		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 27;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
	}
	//------------------------------------------------------------------------
	//    ENTITY
	//------------------------------------------------------------------------
	/// <summary> クラスXSCENTITYTypeDefinitionは、「ENTITY」をサポートする。
	/// </summary>
	/// <version> Xerces-J 1.0
	/// 
	/// </version>
	internal class XSCENTITYTypeDefinition : XSCNCNameTypeDefinition
	{
		/// <summary> コンストラクタ<p>
		/// 型定義「ENTITY」を作成する。
		/// </summary>
		internal XSCENTITYTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
			: base(namespaceNames)
		{
			setName("ENTITY");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.ncnameTypeInstance;
			// ENTITY takes its primitive definition from the shared NCName instance, so that
			// instance must already be built when ENTITY is constructed.
			m_primitiveTypeDefinition = namespaceNameList.ncnameTypeInstance.m_primitiveTypeDefinition;

			m_root = root; // ルートのスキーマ情報
		}
		public XSCENTITYTypeDefinition(NamespaceNameList namespaceNames)
			: this(null, namespaceNames)
		{
		}

		/// <summary>
		/// Caches the facet collection. It is rebuilt while m_facetset is true, so once any facet
		/// has been set every call rebuilds it.
		/// </summary>
		private FacetCollection m_facetlist = null;
		/// <summary> 利用できるファセットのコレクションを返す。
		/// 
		/// </summary>
		/// <returns> ファセットのコレクション
		/// </returns>
		/// <since> 2002.12.24
		/// </since>
		public override FacetCollection getFacets()
		{
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = base.getFacets();
			}
			return m_facetlist;
		}
		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName toCanonicalRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// 親クラスを呼び出す。
			return base.toCanonicalRepresentation(str, nspm);
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（lexical-map）
		/// 
		/// </summary>
		/// <param name="str"> 値
		/// </param>
		/// <returns> 正規化した文字列
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override System.String toString(System.String str)
		{
			// 親クラスを呼び出す。
			return base.toString(str);
		}

		/// <summary> K2SCの値に対しXMLの標準値の形式か判定する。（canonical-map）
		/// 
		/// </summary>
		/// <param name="str">   値
		/// </param>
		/// <param name="nspm">  ネームスペース名
		/// </param>
		/// <returns> XSQName型の値。([XSQName.namespaceName]フラグ = true にする。)
		/// </returns>
		/// <exception cref="SchemaComponentException"> 判定に失敗した場合
		/// 
		/// </exception>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// マッチする正規表現がない場合は省略
			if (m_pattern == null)
			{
				// 正規表現以外の判定する。
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// 正規表現の判定ロジックを使用する。
				toString(str);
				// 返却値の作成
				return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary> 型の派生（制約） 非制約[XSCSimpleTypeDefinition]を生成する。
		/// 
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition型の値。
		/// </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCENTITYTypeDefinition newDef = new XSCENTITYTypeDefinition(namespaceNameList);

			// 現在のデータをコピーする。
			newDef.Clone(this);

			// <simpleType>派生元基本型名
			newDef.m_basetype = this;
			// 基本となる原子型 定義（自分 自身）
			newDef.m_primitiveTypeDefinition = namespaceNameList.entityTypeInstance;
			// ユーザーによる派生かどうか
			newDef.m_derivedByUser = true;

			return newDef; // 型の派生（制約） 非制約[XSCSimpleTypeDefinition]
		}

		/// <summary> アプリケーションの出力用標準型から型に応じて変換したものを返す。
		/// 
		/// </summary>
		/// <returns> ビルトインタイプ
		/// </returns>
		/// <exception cref=""> IllegalStateException
		/// </exception>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 31;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
		/// <summary> この原子対象が順序付けられているかを取得する。
		/// 
		/// </summary>
		/// <returns> [順序付け済 (ordered)]
		/// </returns>
		public override int getOrdered()
		{
			// These constant answers fix the facet properties of ENTITY and of every restriction
			// derived from it: ordered code 3, never bounded, never numeric.
			return 3;
		}

		/// <summary> 制約されているかどうかを返す。
		/// 
		/// </summary>
		/// <returns> 制約されているかどうか
		/// </returns>
		public override bool isBounded()
		{
			return false;
		}

		/// <summary> 濃度を取得する。
		/// 
		/// </summary>
		/// <returns> TYPE_CADIENALITY
		/// </returns>
		public override int getCardinality()
		{
			// A length or maxLength facet (anything other than -1) makes the cardinality code 2.
			// Without either one it is 1.
			if (m_length != - 1 || m_maxLength != - 1)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}

		/// <summary> 数値であるかを取得する。
		/// 
		/// </summary>
		/// <returns> [数値 (numeric)]
		/// </returns>
		public override bool isNumeric()
		{
			return false;
		}

		internal virtual void Clone(XSCENTITYTypeDefinition sc)
		{
			base.Clone(sc);
		}
	}
}
