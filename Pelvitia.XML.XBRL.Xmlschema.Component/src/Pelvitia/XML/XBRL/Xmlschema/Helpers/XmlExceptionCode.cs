using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Helpers
{
	/// <summary> XmlException用のコード
	/// </summary>
	public struct XmlExceptionCode
	{
		#region  DOM用エラー番号(0-4095)

		// 0は未定義

		/// <summary> 引数で指定したインデックスもしくはサイズに負数を使う。
		/// 範囲外のインデックスもしくはサイズを引数で指定する。 </summary>
		public const short IDS_XML_INDEX_SIZE_ERR = 1;

		/// <summary> 要素範囲を越えるため、要求されたストリングを
		/// 指定長でDOMStringに入れることができない。 </summary>
		public const short IDS_XML_DOMSTRING_SIZE_ERR = 2;

		/// <summary> 挿入したノードタイプが認可されない。あるいは、親ノード配下に挿入することができない。 </summary>
		public const short IDS_XML_HIERARCHY_REQUEST_ERR = 3;

		/// <summary> 不正な引数が指定された。 </summary>
		public const short IDS_XML_WRONG_DOCUMENT_ERR = 4;

		/// <summary> 引数に不正な文字が指定された。 </summary>
		public const short IDS_XML_INVALID_CHARACTER_ERR = 5;

		/// <summary> DOMはノードに新しい値を入力しようとした。ただし、ノードタイプが別の値を認めない。 </summary>
		public const short IDS_XML_NO_DATA_ALLOWED_ERR = 6;

		/// <summary> ノードが読み込み専用の状態のところを更新しようとしている。 </summary>
		public const short IDS_XML_NO_MODIFICATION_ALLOWED_ERR = 7;

		/// <summary> 指定された参照オブジェクトが存在しない。 </summary>
		public const short IDS_XML_NOT_FOUND_ERR = 8;

		/// <summary> オペレーションがサポートされていない。 </summary>
		public const short IDS_XML_NOT_SUPPORTED_ERR = 9;

		/// <summary> 属性ノードでのみ適用可能。以下の条件を満たすと発生する。
		/// と同じDOM文書によるほかのオブジェクトのツリーで属性が使っている場合
		/// 他属性ノードが署名なしでのみ適用可能 </summary>
		public const short IDS_XML_INUSE_ATTRIBUTE_ERR = 10;

		/// <summary> エレメントのための2回目の連続したプロシジャを試行
		/// ノードをすでに削除された。 </summary>
		public const short IDS_XML_INVALID_STATE_ERR = 11;

		/// <summary> 指定した名前空間のストリングの名称空間が、引数で指定した修正名称空間規約によってと矛盾した。） </summary>
		public const short IDS_XML_NAMESPACE_ERR = 14;

		/// <summary> SituationDocument メソッドを値非‐ヌルのパラメーターカスタムを使用して Document Type Situation ノードを得ることが返った場合）そのパラメーターが NON LAYERED DOCUMENT に沿った認められる応用ある場合 </summary>
		public const short IDS_XML_DOM3_ERROR_NOT_FOUND_PARAMETER_ERR = 16;

		/// <summary> SituationDocument メソッドを値非‐ヌルのパラメーターカスタムを使用して Document Type Situation ノードを得ることが返った場合）そのパラメーターが NON LAYERED DOCUMENT に沿った認められない応用でない場合 </summary>
		public const short IDS_XML_DOM3_ERROR_NOT_SUPPORTED_PARAMETER_ERR = 17;

		/// <summary> コンストラクトサポートされた DOCUMENT SHEMATYPE の正規化で、正規化プロセスが NON LAYERED DOCUMENT が原因となることを旨とした場合） </summary>
		public const short IDS_XML_DOM3_ERROR_NOT_SUPPORTED_MODE_SHEMATYPE_ERR = 18;

		/// <summary> 呼ばれた関数が形式的に定められていない場合
		/// ノードを呼ぶ ADD_NEW_ELEMENT NOT_FOUND が
		/// DOCUMENTTYPE を持っていない </summary>
		public const short IDS_XML_DOM3_ERROR_NOT_SUPPORTED_METHOD_ERR = 19;
		#endregion

		/// <summary> 未知のエラー </summary>
		public const short IDS_XML_UNKNOWN_ERR = (0x1000);

		#region SAX用エラー番号(4001-5000)

		#region SAX1Parser用(41-50)

		/// <summary> javax.xml.parsers.SAXParser クラスを見つけることができない。 </summary>
		public const short IDS_XML_SAX_ERROR_NOT_FOUND_SAX1PARSER_CLASS = (0x1080); // 0x1080

		/// <summary> javax.xml.parsers.SAXParser クラスが正しくロードする
		/// ことができない。クラスパスが正しいかどうかをどうぞ検査して下さい。）
		/// </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_LOAD_SAX1PARSER_CLASS = (0x1081); // 0x1081 - 4225

		/// <summary> javax.xml.parsers.SAXParser を直示する instance を生成する
		/// ことができない。） </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_INSTANTIATE_SAX1PARSER_CLASS = (0x1082); // 4226

		/// <summary> instance で javax.xml.parsers.SAXParser を pochitto キャスト
		/// することができない。） </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_CAST_TO_SAX1PARSER_CLASS = (0x1083); // 4227

		/// <summary> javax.xml.parsers.SAXParser をクラスを見つけることができない。) </summary>
		public const short IDS_XML_SAX_ERROR_NOT_FOUND_PROPERTY_SAX1PARSER_CLASS = (0x1084); // 4228

		/// <summary> この parser では parse 処理が進行中）) </summary>
		public const short IDS_XML_SAX_ERROR_PARSER_IN_USE = (0x1085); // 4229

		#endregion

		#region SAX2Reader関連(51-60)
		/// <summary> org.xml.sax.helpers.ParserFactory クラスをクラスを見つけることができない。 </summary>
		public const short IDS_XML_SAX_ERROR_NOT_FOUND_PROPERTY_SAX2READER_CLASS = (0x1086); // 4230
		/// <summary> org.xml.sax.helpers.ParserFactory クラスを見つけることができない。 </summary>
		public const short IDS_XML_SAX_ERROR_NOT_FOUND_SAX2READER_CLASS = (0x1087); // 4231
		/// <summary> org.xml.sax.helpers.ParserFactory クラスが正しくロードすることができない。 </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_LOAD_SAX2READER_CLASS = (0x1088); // 4232
		/// <summary> org.xml.sax.helpers.ParserFactory　を直示する instance を生成する
		/// ことができない。） </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_INSTANTIATE_SAX2READER_CLASS = (0x1089); // 4233
		/// <summary> instance で org.xml.sax.helpers.ParserFactory を pochitto キャストすることができない。） </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_CAST_TO_SAX2READER_CLASS = (0x108A); // 4234
		/// <summary> setFeature メソッドあるいは、getFeature メソッドで認識されない機能名称が指定された） </summary>
		public const short IDS_XML_SAX_ERROR_UNKNOWN_FEATURE = (0x108B); // 4235
		/// <summary> setProperty メソッドあるいは、getProperty メソッドで認識されない機能名称が指定された） </summary>
		public const short IDS_XML_SAX_ERROR_UNKNOWN_PROPERTY = (0x108C); // 4236
		/// <summary> parse メソッドを実行中に、機能値あるいは名称空間接頭辞正常機能を修正しようとした）） </summary>
		public const short IDS_XML_SAX_ERROR_UNCHANGABLE_FEATURE_WHILE_PARSING = (0x108D); // 4237
		/// <summary> 指定されている言語が、パーサでサポートされていない。）） </summary>
		public const short IDS_XML_SAX_ERROR_SETLOCALE_NOT_SUPPORTED = (0x108E); // 4238
		/// <summary> 機能に指定した値が、パーサでサポートされていない、あるいは true/false の指定が正しくないなど。） </summary>
		public const short IDS_XML_SAX_ERROR_UNACCEPTABLE_FEATURE_VALUE = (0x108F); // 4239
		/// <summary> 機能(名称空間、名称空間接頭辞）に指定した値の組合せが、不正）） </summary>
		public const short IDS_XML_SAX_ERROR_ILLEGAL_NAMESPACE_FEATURE_COMBINATION = (0x1090); // 4240
		/// <summary> プロパティに指定した値が、パーサでサポートされていない、あるいは指定が正しくないなど。） </summary>
		public const short IDS_XML_SAX_ERROR_UNACCEPTABLE_PROPERTY_VALUE = (0x1091); // 4241
		/// <summary> スキーマ言語を指定する前にスキーマ情報ソースを指定しようとした。）） </summary>
		public const short IDS_XML_SAX_ERROR_CANNOT_SET_SCHEMASOURCE_BEFORE_SCHEMALANGUAGE = (0x1092); // 4242

		#endregion

		/// <summary> パーサは処理中）） </summary>
		public const short IDS_XML_BUSY = (0x1100); // 4352

		/// <summary> 処理ができないので、停止する） </summary>
		public const short IDS_XML_ABORT = (0x1101); // 4353

		/// <summary> メモリのアクセス違反を行った） </summary>
		public const short IDS_XML_MEMORY_ERROR_ACCESS = (0x1103); // 4355

		/// <summary> パラメータエラー） </summary>
		public const short IDS_XML_MEMORY_ERROR_PARAMETER = (0x1104); // 4356
		#endregion

		#region MNG用エラー番号(4401-4500)

		/// <summary> サポートしていない XML version XML を読み込んだ） </summary>
		public const short IDS_XML_MNG_ERROR_UNSUPPORTED_XML_VERSION = (0x1131); // 0x1131

		/// <summary> 入力した locale に処理系の能力上に対応する処理系が見つからなかった） </summary>
		public const short IDS_XML_MNG_ERROR_LOCALE_CHOOSE_ERROR = (0x1138); // 4408

		/// <summary> サポートしていない言語設定を行った） </summary>
		public const short IDS_XML_MNG_ERROR_LOCALE_ERROR = (0x1139); // 4409

		/// <summary> inpmuSource がparse に不足する場合） </summary>
		public const short IDS_XML_MNG_ERROR_INPUTSOURCE_TOO_FEW_INFORMATION = (0x113a); // 4410

		/// <summary>保存する文書が不正なまま保存しようとした</summary>
		public const short IDS_XML_MNG_ERROR_SAVE_INVALID_DOCUMENT = (0x113B); // 0x113B
		#endregion

		#region FILE用エラー番号(4416-4450)

		/// <summary> 未知のエラー </summary>
		public const short IDS_XML_FILE_ERROR_UNKNOWN = (0x1140); // 4416

		/// <summary> 自身でエンコードしたテキストを保存する場合、
		/// そのエンコードをサポートしていない）。</summary>
		public const short IDS_XML_FILE_ERROR_ENCODING = (0x1143); // 4419

		/// <summary> ファイルをアクセスする権限がないなど、
		/// 何らかの理由でファイルアクセスできない） </summary>
		public const short IDS_XML_FILE_ERROR_ACCESSDENIED = (0x1145); // 4421

		/// <summary> サポートしていないエンコードの名称を指定した） </summary>
		public const short IDS_XML_FILE_ERROR_ENCODING_NOT_SUPPORTED = (0x1150); // 4432

		#endregion

		#region Warning用エラー番号(4480-4500)

		/// <summary> ElementType ノードを呼ぶ GetEatPredefinedEntitieItem メソッド・GetEatPredefinedEntitieItemAt メソッドか GetAttributeNode メソッドが存在しない項目を指定された場合。 </summary>
		public const short IDS_XML_WARNING_PREDEFINED_ENTITIES = (0x1180); // 4480
		/// <summary> 1 つ以上の要素がが exsits が エレメント ストリングを認める  が存在しない かソース 
		/// 警告 </summary>
		public const short IDS_XML_WARNING_NO_ELEMENT_DECLARATION_FOR_ELEMENT = (0x1181); // 4481
		/// <summary> 1 つ以上の属性のリストが exsits が 要素 を認める  が存在しない かソース 
		/// 警告 </summary>
		public const short IDS_XML_WARNING_NO_ELEMENT_DECLARATION_FOR_ATTLIST = (0x1182); // 4482
		/// <summary> いくつかの証明書 attlist が選言する
		/// 可 </summary>
		public const short IDS_XML_WARNING_MORE_THAN_ONE_ATTLISTS = (0x1183); // 4483
		/// <summary> 1 つ以上の重女が exsits が 要素 を拘束する存在しない
		/// 属性 </summary>
		public const short IDS_XML_WARNING_MORE_THAN_ONE_ATTRIBUTE = (0x1184); // 4484
		/// <summary> 1 つ以上の要素が現れた複数が見つけられた 
		/// 可 </summary>
		public const short IDS_XML_WARNING_MULTIPLE_ENTITIES = (0x1185); // 4485
		/// <summary> 意図された要素が 発見されたが、有効な扱いなかった
		/// 宣言 </summary>
		public const short IDS_XML_WARNING_ENTITY_DECLARED = (0x1186); // 4486
		/// <summary> 明示されたエンコードが合わない 
		/// 可 </summary>
		public const short IDS_XML_WARNING_NO_MATCH_ENCODING_DECLARED = (0x1187); // 4487
		/// <summary> いくつかの定義済み実体が選言する
		/// 発生 </summary>
		public const short IDS_XML_WARNING_MULTIPLE_PREDEFINED_ENTITIES = (0x1188); // 4488

		#endregion

		/// <summary>
		/// The schema parse codes ending in W use 4496 to 4506. This run starts just past the
		/// warning codes 0x1180 to 0x1188 (4480 to 4488) and below 4508. A new warning code must
		/// stay under 4496 to avoid colliding with them.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_REQUIRED_W = 4496;
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_VALUE_ILLEGALW = 4497;
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_VALUE_LENGTH_ZEROW = 4498;
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_NO_NEEDS_NAME = 4499;
		/// <summary>
		/// Codes 4500 to 4506 run past the 4500 upper bound named in the warning region heading.
		/// Take the real occupied range from the values, not from that heading.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SIMPCONT_IDTYPE_ILLEGAL = 4500;
		/// <summary>
		/// The simple ID-type code 4501 and the simple-content code 4500 are neighbours. The same
		/// checks also have codes in the 6000s, such as 5998 and 6009.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SIMPLE_IDTYPE_ILLEGAL = 4501;
		public const short IDS_SCHEMA_PARSE_ERROR_IMPORT_TARGETNAMESPACE_ILLEGAL = 4502;
		public const short IDS_SCHEMA_PARSE_ERROR_INCLUDE_TARGETNAMESPACE_ILLEGAL = 4503;
		/// <summary>
		/// Recursive and repeated schema resource codes 4504 and 4505 sit next to each other. The
		/// general resource codes are 6126 and 6247.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_RESOURCE_RECURSIVELY = 4504;
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_RESOURCE_REPEAT = 4505;
		/// <summary>
		/// The simple-no-name W code at 4506 and the complex-no-name W code at 4499 mirror 6154 and
		/// 5960 in the main run.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_NO_NEEDS_NAME = 4506;
		/// <summary>
		/// Codes 4508 and 4528 are lone values with unused numbers around them. A number in 4507 to
		/// 4527 is free only if it does not clash with either one.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_TARGETNMSPACE_MULTI_DEFINE = 4508;
		public const short IDS_VALIDATION_ERROR_NAMESPACEURI_IS_ALLREADY_SPECIFIED_ILLEGAL = 4528;
		/// <summary>
		/// End-of-file uses 4606. It is declared here, apart from the FILE region above. Search by
		/// value rather than by region when checking for a free file code.
		/// </summary>
		public const short IDS_XML_FILE_ERROR_END_OF_FILE = 4606;
		/// <summary>
		/// 4607 is a general default code. It sits between end-of-file 4606 and the validity codes
		/// that start at 4608.
		/// </summary>
		public const short IDS_XML_DEFAULT = 4607;
		/// <summary>
		/// The DTD validity codes run from 4608 to 4660 with gaps at 4613 and 4618. Those gaps can
		/// be read as free numbers, but they sit inside this group.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_UNKNOWN = 4608;
		public const short IDS_XML_VALID_ERROR_VALIDATION_WITHOUT_DTD = 4609;
		/// <summary>
		/// The root element codes 4610 and 4611 are adjacent. The first covers a missing
		/// declaration, the second a name mismatch.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_ERR_ROOT_ELEMENT_DECL_NOTHING = 4610;
		public const short IDS_XML_VALID_ERROR_ERR_ROOT_ELEMENT_NAME_MISS_MATCH = 4611;
		public const short IDS_XML_VALID_ERROR_PROPER_DECLARATION_PE_NESTING = 4612;
		public const short IDS_XML_VALID_ERROR_ELEMENT_INVALID_ELEMENT = 4614;
		public const short IDS_XML_VALID_ERROR_ELEMENT_NO_REQUIRED_ELEMENT = 4615;
		public const short IDS_XML_VALID_ERROR_ATTR_VALUE_TYPE_NO_ATTLIST = 4616;
		public const short IDS_XML_VALID_ERROR_ATTR_VALUE_TYPE_NOT_DECLARED_ATTR = 4617;
		public const short IDS_XML_VALID_ERROR_UNIQUE_ELEMENT_TYPE_DECLARATION = 4619;
		public const short IDS_XML_VALID_ERROR_PROPER_GROUP_PE_NESTING = 4620;
		public const short IDS_XML_VALID_ERROR_NO_DUPLICATE_TYPES = 4621;
		public const short IDS_XML_VALID_ERROR_ILLEGAL_PCDATA = 4622;
		public const short IDS_XML_VALID_ERROR_ID_ALREADY_EXISTS = 4623;
		public const short IDS_XML_VALID_ERROR_ID_ILLEGAL_NAME_TOKEN = 4624;
		public const short IDS_XML_VALID_ERROR_ONE_ID_PER_ELEMENT_TYPE = 4625;
		public const short IDS_XML_VALID_ERROR_ID_ATTRIBUTE_DEFAULT = 4626;
		public const short IDS_XML_VALID_ERROR_IDREF_UNMATCHED = 4627;
		public const short IDS_XML_VALID_ERROR_IDREF_ILLEGAL_NAME_TOKEN = 4628;
		public const short IDS_XML_VALID_ERROR_ENTITY_NAME_NOT_DEFINED = 4629;
		public const short IDS_XML_VALID_ERROR_ENTITY_NAME_ILLEGAL_NAME_TOKEN = 4630;
		public const short IDS_XML_VALID_ERROR_NAME_TOKEN = 4631;
		public const short IDS_XML_VALID_ERROR_NOTATION_ATTRIBUTE = 4632;
		public const short IDS_XML_VALID_ERROR_NOTATION_ATTRIBUTE_ILLEGAL_NAME_TOKEN = 4633;
		public const short IDS_XML_VALID_ERROR_ENUMERATION = 4634;
		public const short IDS_XML_VALID_ERROR_ENUMERATION_ILLEGAL_NAME_TOKEN = 4635;
		public const short IDS_XML_VALID_ERROR_REQUIRED_ATTRIBUTE = 4636;
		public const short IDS_XML_VALID_ERROR_ATTRIBUTE_DEFAULT_LEGAL = 4637;
		public const short IDS_XML_VALID_ERROR_FIXED_ATTRIBUTE_DEFAULT = 4638;
		public const short IDS_XML_VALIDITY_ENTITY_DECLARED = 4639;
		public const short IDS_XML_VALID_ERROR_NOTATION_DECLARED = 4640;
		public const short IDS_XML_VALID_ERROR_ONE_NOTATION_PER_ELEMENT_TYPE = 4641;
		/// <summary>
		/// 4642, the element-declaration-missing code, is separate from root element 4610.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_ERR_ELEMENT_DECL_NOTHING = 4642;
		/// <summary>
		/// The attribute default codes run from 4643 to 4652, one for each DTD attribute type plus
		/// an unparsed plural.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_CDATA_ATTRIBUTE_DEFAULT = 4643;
		public const short IDS_XML_VALID_ERROR_IDREF_ATTRIBUTE_DEFAULT = 4644;
		public const short IDS_XML_VALID_ERROR_IDREFS_ATTRIBUTE_DEFAULT = 4645;
		public const short IDS_XML_VALID_ERROR_ENTITY_ATTRIBUTE_DEFAULT = 4646;
		public const short IDS_XML_VALID_ERROR_ENTITIES_ATTRIBUTE_DEFAULT = 4647;
		public const short IDS_XML_VALID_ERROR_NMTOKEN_ATTRIBUTE_DEFAULT = 4648;
		public const short IDS_XML_VALID_ERROR_NMTOKENS_ATTRIBUTE_DEFAULT = 4649;
		public const short IDS_XML_VALID_ERROR_ENUMERATION_ATTRIBUTE_DEFAULT = 4650;
		public const short IDS_XML_VALID_ERROR_UNPARSED_ATTRIBUTE_DEFAULT = 4651;
		public const short IDS_XML_VALID_ERROR_UNPARSED_ATTRIBUTE_DEFAULTS = 4652;
		/// <summary>
		/// The standalone declaration codes are 4653, 4654, 4655 and 4657. 4656, in the middle of
		/// them, is taken by the language identification code.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_STANDALONE_DOCUMENT_DECL_ATTR_DEFAULTS = 4653;
		public const short IDS_XML_VALID_ERROR_STANDALONE_DOCUMENT_DECL_ENTITY_REF = 4654;
		public const short IDS_XML_VALID_ERROR_STANDALONE_DOCUMENT_DECL_ATTRVAL_NORMALIZATION = 4655;
		/// <summary>
		/// 4656 is the validity counterpart of the fatal language identification code 4887.
		/// </summary>
		public const short IDS_XML_VALID_ERROR_PRODUCTION_VIOLATION_LANGUAGE_IDENTIFICATION = 4656;
		public const short IDS_XML_VALID_ERROR_STANDALONE_DOCUMENT_DECL_IGNORABLE_WHITESPACE = 4657;
		public const short IDS_XML_VALID_ERROR_UNIQUE_NOTATION = 4658;
		public const short IDS_XML_VALID_ERROR_NOTATION_ATTR_FOR_EMPTY_ELEMENT = 4659;
		public const short IDS_XML_VALID_ERROR_CONDITIONAL_PARAMETER_ENTITY = 4660;
		/// <summary>
		/// Namespace codes start at 4801 rather than 4800 and run to 4809. The DOM namespace code
		/// 14 is a separate value and is not part of this run.
		/// </summary>
		public const short IDS_XML_NAMESPACE_ERROR_NAMESPACE_NAME_BOUND_TO_PREFIX_XMLNS = 4801;
		public const short IDS_XML_NAMESPACE_ERROR_EMPTY_NAMESPACE_NAME_BOUND_TO_PREFIX = 4802;
		public const short IDS_XML_NAMESPACE_ERROR_WRONG_NAMESPACE_NAME_BOUND_TO_PREFIX_XML = 4803;
		public const short IDS_XML_NAMESPACE_ERROR_PREFIX_NOT_DECLARED = 4804;
		public const short IDS_XML_NAMESPACE_ERROR_VIOLATION_OF_UNIQUENESS_OF_ATTRIBUTE = 4805;
		public const short IDS_XML_NAMESPACE_ERROR_PREFIX_COLLISION = 4806;
		public const short IDS_XML_NAMESPACE_ERROR_DECLALATION_CONFLICT_WITH_NODE = 4807;
		public const short IDS_XML_NAMESPACE_ERROR_ATTR_HAS_NAMESPACEURI_WITHOUT_PREFIX = 4808;
		public const short IDS_XML_NAMESPACE_ERROR_NODE_HAS_PREFIX_WITHOUT_NAMESPACEURI = 4809;
		/// <summary>
		/// Fatal codes start at 4864, which is 0x1300. The unknown code takes the first value of
		/// the block. Gaps at 4869, 4870, 4874 and 4878 lie inside the block.
		/// </summary>
		public const short IDS_XML_FATAL_ERROR_UNKNOWN = 4864;
		/// <summary>
		/// 4865 covers parameter entities in the internal subset. It is the first concrete fatal
		/// code after unknown.
		/// </summary>
		public const short IDS_XML_FATAL_ERROR_PE_IN_INTERNAL_SUBSET = 4865;
		public const short IDS_XML_FATAL_ERROR_ELEMENT_TYPE_MATCH = 4866;
		public const short IDS_XML_FATAL_ERROR_UNIQUE_ATT_SPEC = 4867;
		public const short IDS_XML_FATAL_ERROR_NO_EXTERNAL_ENTITY_REFERENCES = 4868;
		public const short IDS_XML_FATAL_ERROR_ENTITY_DECLARED = 4871;
		public const short IDS_XML_FATAL_ERROR_PARSED_ENTITY = 4872;
		public const short IDS_XML_FATAL_ERROR_NO_RECURSION = 4873;
		/// <summary>
		/// Production violation codes start at 4875. Whitespace is 4877 and literals 4879, so 4878
		/// is unused.
		/// </summary>
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_DOCUMENT = 4875;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CHARACTER_RANGE = 4876;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_WHITESPACE = 4877;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_LITERALS = 4879;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CHARACTER_DATA = 4880;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_COMMENT = 4881;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_PROCESSING_INSTRUCTION = 4882;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CDATASECTIONS = 4883;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_PROLOG = 4884;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_DOCUMENT_TYPE_DEFINITION = 4885;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_EXTERNAL_SUBSET = 4886;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_LANGUAGE_IDENTIFICATION = 4887;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ELEMENT = 4888;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_START_TAG = 4889;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_END_TAG = 4890;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CONTENT_OF_ELEMENTS = 4891;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_TAGS_FOR_EMPTY_ELEMENTS = 4892;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ELEMENT_TYPE_DECLARATION = 4893;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ELEMENT_CONTENT_MODELS = 4894;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_MIXED_CONTENT_DECLARATION = 4895;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ATTRIBUTE_LIST_DECLARATION = 4896;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ATTRIBUTE_TYPES = 4897;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ENUMERATED_ATTRIBUTE_TYPES = 4898;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ATTRIBUTE_DEFAULTS = 4899;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CONDITIONAL_SECTION = 4900;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_CHARACTER_REFERENCE = 4901;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ENTITY_REFERENCE = 4902;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ENTITY_DECLARATION = 4903;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_EXTERNAL_ENTITY_DECLARATION = 4904;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_TEXT_DECLARATION = 4905;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_WELLFORMED_EXTERNAL_PARSED_ENTITY = 4906;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_ENCODING_DECLARATION = 4907;
		public const short IDS_XML_FATAL_ERROR_PRODUCTION_VIOLATION_NOTATION_DECLARATIONS = 4908;
		/// <summary>
		/// Codes 4909 to 4912 follow the production violations and come before the expansion limit.
		/// </summary>
		public const short IDS_XML_FATAL_ERROR_TEXTDECL_PROVIDED_BY_REFERENCE = 4909;
		public const short IDS_XML_FATAL_ERROR_WELLFORMED_PARSED_ENTITIES = 4910;
		public const short IDS_XML_FATAL_ERROR_PREDEFINED_ENTITIES = 4911;
		public const short IDS_XML_FATAL_ERROR_NO_EXTERNAL_ENTITY_DEFAULT_DECL = 4912;
		/// <summary>
		/// The entity expansion limit code 4913 is the last fatal code. The next block starts at
		/// 5120, so 4914 to 5119 are unused.
		/// </summary>
		public const short IDS_XML_FATAL_ERROR_ENTITY_EXPANSION_LIMIT = 4913;
		/// <summary>
		/// Parser codes start at 5120, which is 0x1400, with unknown at the base value. 5122 and
		/// 5155 are skipped inside the run, which ends at 5194.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_UNKNOWN = 5120;
		public const short IDS_XML_PARSE_ERROR_SCANNER = 5121;
		/// <summary>
		/// The attribute codes 5123 to 5126 follow scanner 5121, leaving 5122 unassigned.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_ATT_NAME = 5123;
		public const short IDS_XML_PARSE_ERROR_ATT_VALUE_CHAR = 5124;
		public const short IDS_XML_PARSE_ERROR_ATTRIBUTE_EQ = 5125;
		public const short IDS_XML_PARSE_ERROR_ATTRIBUTE_VALUE = 5126;
		public const short IDS_XML_PARSE_ERROR_CD_SECT_OPEN = 5127;
		public const short IDS_XML_PARSE_ERROR_CD_SECT_CHAR = 5128;
		public const short IDS_XML_PARSE_ERROR_CHAR_REF = 5129;
		public const short IDS_XML_PARSE_ERROR_CONTENT_CHAR = 5130;
		public const short IDS_XML_PARSE_ERROR_ILLEGAL_CHAR_REF_VALUE = 5131;
		public const short IDS_XML_PARSE_ERROR_CHAR_REF_LENGTH = 5132;
		public const short IDS_XML_PARSE_ERROR_COMMENT_CHAR = 5133;
		public const short IDS_XML_PARSE_ERROR_COMMENT_CLOSE = 5134;
		public const short IDS_XML_PARSE_ERROR_COMMENT_OPEN = 5135;
		public const short IDS_XML_PARSE_ERROR_DOCTYPE_DECL_CLOSE = 5136;
		public const short IDS_XML_PARSE_ERROR_DOCTYPE_DECL = 5137;
		public const short IDS_XML_PARSE_ERROR_DOCTYPE_DECL_LABEL = 5138;
		/// <summary>
		/// The duplicate DOCTYPE code 5139 is the last of the DOCTYPE group, which starts at 5136.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_DOCTYPE_DUP = 5139;
		public const short IDS_XML_PARSE_ERROR_EMPTY_TAG_CLOSE = 5140;
		public const short IDS_XML_PARSE_ERROR_ENC_NAME_CHAR = 5141;
		public const short IDS_XML_PARSE_ERROR_ENC_NAME_NULL = 5142;
		public const short IDS_XML_PARSE_ERROR_ENCODING_DECL_EQ = 5143;
		public const short IDS_XML_PARSE_ERROR_ENCODING_DECL = 5144;
		public const short IDS_XML_PARSE_ERROR_ENCODING_DECL_LABEL = 5145;
		public const short IDS_XML_PARSE_ERROR_END_TAG_CHAR = 5146;
		public const short IDS_XML_PARSE_ERROR_END_TAG_CLOSE = 5147;
		public const short IDS_XML_PARSE_ERROR_END_TAG_NAME = 5148;
		public const short IDS_XML_PARSE_ERROR_END_TAG_NAME_MISMATCH = 5149;
		public const short IDS_XML_PARSE_ERROR_ENTITY_REF = 5150;
		public const short IDS_XML_PARSE_ERROR_ENTITY_REF_NAME = 5151;
		public const short IDS_XML_PARSE_ERROR_EXTERNAL_ID = 5152;
		public const short IDS_XML_PARSE_ERROR_EXTERNAL_ID_LABEL = 5153;
		public const short IDS_XML_PARSE_ERROR_ILLEGAL_CHAR_AFTER_START_TAG_NAME = 5154;
		/// <summary>
		/// 5156 follows 5154 directly, skipping 5155.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_NO_MARK_UP = 5156;
		public const short IDS_XML_PARSE_ERROR_NO_SD_VALUE = 5157;
		public const short IDS_XML_PARSE_ERROR_NO_START_TAG = 5158;
		public const short IDS_XML_PARSE_ERROR_NO_VERSION_INFO = 5159;
		public const short IDS_XML_PARSE_ERROR_PI_CLOSE = 5160;
		public const short IDS_XML_PARSE_ERROR_PI_DATA_CHAR = 5161;
		public const short IDS_XML_PARSE_ERROR_PUBID_LITERAL = 5162;
		public const short IDS_XML_PARSE_ERROR_REFERENCE = 5163;
		public const short IDS_XML_PARSE_ERROR_ROOT_ELEMENT_NAME = 5164;
		public const short IDS_XML_PARSE_ERROR_SD_DECL_EQ = 5165;
		public const short IDS_XML_PARSE_ERROR_SD_DECL = 5166;
		public const short IDS_XML_PARSE_ERROR_SD_VALUE = 5167;
		public const short IDS_XML_PARSE_ERROR_SD_VALUE_CHAR = 5168;
		public const short IDS_XML_PARSE_ERROR_SD_VALUE_NULL = 5169;
		public const short IDS_XML_PARSE_ERROR_START_TAG_CHAR = 5170;
		public const short IDS_XML_PARSE_ERROR_START_TAG_NAME = 5171;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_LITERAL_CHAR = 5172;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_LITERAL = 5173;
		public const short IDS_XML_PARSE_ERROR_UNEXPECTED_MARK_UP_OPEN = 5174;
		public const short IDS_XML_PARSE_ERROR_UNKNOWN_MARK_UP_OPEN = 5175;
		public const short IDS_XML_PARSE_ERROR_VERSION_EQ = 5176;
		public const short IDS_XML_PARSE_ERROR_VERSION_NUM = 5177;
		public const short IDS_XML_PARSE_ERROR_VERSION_NUM_NULL = 5178;
		public const short IDS_XML_PARSE_ERROR_XML_DECL_CHAR = 5179;
		public const short IDS_XML_PARSE_ERROR_XML_DECL_CLOSE = 5180;
		public const short IDS_XML_PARSE_ERROR_XML_DECL = 5181;
		public const short IDS_XML_PARSE_ERROR_XML_DECL_OR_PI_TARGET = 5182;
		public const short IDS_XML_PARSE_ERROR_XML_DECL_OPEN = 5183;
		public const short IDS_XML_PARSE_ERROR_XML_ENCODING_MISMATCH = 5184;
		public const short IDS_XML_PARSE_ERROR_TEXT_DECL_WITH_SD_DECL = 5185;
		public const short IDS_XML_PARSE_ERROR_EPILOG_MISC_CHAR = 5186;
		public const short IDS_XML_PARSE_ERROR_ILLEGAL_MARK_UP_ON_EPILOG = 5187;
		public const short IDS_XML_PARSE_ERROR_NO_ENCODING_DECL = 5188;
		public const short IDS_XML_PARSE_ERROR_TEXT_DECL_CLOSE = 5189;
		/// <summary>
		/// The invalid-position codes 5190 and 5191 cover the XML declaration and the text
		/// declaration in turn.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_XML_DECL_INVLAID_POS = 5190;
		public const short IDS_XML_PARSE_ERROR_TEXT_DECL_INVALID_POS = 5191;
		/// <summary>
		/// The unexpected end-of-file code in the parser range, 5192, is separate from the file
		/// end-of-file code 4606.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_UNEXPECTED_END_OF_FILE_ERROR = 5192;
		public const short IDS_XML_PARSE_ERROR_ILLEGAL_SEQUENCE_IN_CONTENT = 5193;
		public const short IDS_XML_PARSE_ERROR_VERSION_INFO = 5194;
		/// <summary>
		/// DTD parser codes start at 5376, which is 0x1500, again with unknown at the base. They
		/// run without gaps up to 5458.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_DTD_UNKNOWN = 5376;
		/// <summary>
		/// 5377 and 5378 are scanner-state codes rather than grammar codes. They come right after
		/// the DTD unknown base.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_DTD_SCANNER_LOGICAL_ERROR = 5377;
		public const short IDS_XML_PARSE_ERROR_DTD_SCANNER_SWITCH_ERROR = 5378;
		public const short IDS_XML_PARSE_ERROR_ILLEGAL_CHAR_OUT_OF_MARKUP_DECL_ERROR = 5379;
		public const short IDS_XML_PARSE_ERROR_UNKNOWN_MARKUP_IN_DTD_ERROR = 5380;
		public const short IDS_XML_PARSE_ERROR_DTD_PI_TARGET_START_ERROR = 5381;
		public const short IDS_XML_PARSE_ERROR_DTD_PIDATA_ILLEGAL_CHAR_ERROR = 5382;
		public const short IDS_XML_PARSE_ERROR_DTD_PICLOSE_ERROR = 5383;
		public const short IDS_XML_PARSE_ERROR_UNKNOWN_MARKUP_DECL_ERROR = 5384;
		/// <summary>
		/// The conditional section codes 5385 to 5392 cover include and ignore sections in turn.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_CONDITIONAL_SECT_START_ERROR = 5385;
		public const short IDS_XML_PARSE_ERROR_CONDITIONAL_SECT_KEYWORD_ERROR = 5386;
		public const short IDS_XML_PARSE_ERROR_INCLUDE_SECT_CONTENT_START_ERROR = 5387;
		public const short IDS_XML_PARSE_ERROR_INCLUDE_SECT_CONTENT_TOO_MANY_OPEN_ERROR = 5388;
		public const short IDS_XML_PARSE_ERROR_IGNORE_SECT_CONTENT_START_ERROR = 5389;
		public const short IDS_XML_PARSE_ERROR_IGNORE_SECT_TOO_MANY_CLOSE_ERROR = 5390;
		public const short IDS_XML_PARSE_ERROR_IGNORE_SECT_TOO_MANY_OPEN_ERROR = 5391;
		public const short IDS_XML_PARSE_ERROR_INCLUDE_SECT_CLOSE_ERROR = 5392;
		/// <summary>
		/// The element declaration codes 5393 to 5397 follow the order of the declaration syntax.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_ELEMENT_DECL_KEY_TRAIL_SPACE_ERROR = 5393;
		public const short IDS_XML_PARSE_ERROR_ELEMENT_DECL_NAME_START_ERROR = 5394;
		public const short IDS_XML_PARSE_ERROR_ELEMENT_DECL_NAME_TRAIL_SPACE_ERROR = 5395;
		public const short IDS_XML_PARSE_ERROR_ELEMENT_DECL_CONTENTSPEC_START_ERROR = 5396;
		public const short IDS_XML_PARSE_ERROR_ELEMENT_DECL_PRE_CLOSE_SPACE_ERROR = 5397;
		public const short IDS_XML_PARSE_ERROR_ANY_OR_EMPTY_KEY_ERROR = 5398;
		public const short IDS_XML_PARSE_ERROR_MIXED_OR_CHILDREN_ERROR = 5399;
		public const short IDS_XML_PARSE_ERROR_MIXED_NEXT_CHOICE_OR_SPACE_ERROR = 5400;
		public const short IDS_XML_PARSE_ERROR_MIXED_NAME_START_ERROR = 5401;
		public const short IDS_XML_PARSE_ERROR_CHOICE_OR_SEQ_NAME_START_ERROR = 5402;
		public const short IDS_XML_PARSE_ERROR_CHILD_ORDER_CHAR_ERROR = 5403;
		public const short IDS_XML_PARSE_ERROR_ORDER_MISMATCH_ERROR = 5404;
		public const short IDS_XML_PARSE_ERROR_CP_ILLEGAL_CHAR_ERROR = 5405;
		/// <summary>
		/// The entity declaration codes 5406 to 5427 mix general and parameter entities rather than
		/// grouping them apart.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_ENTITY_DECL_OPEN_ERROR = 5406;
		public const short IDS_XML_PARSE_ERROR_ENTITY_DECL_OPEN_SPACE_ERROR = 5407;
		public const short IDS_XML_PARSE_ERROR_PEDECL_OPEN_ERROR = 5408;
		public const short IDS_XML_PARSE_ERROR_GEDECL_CLOSE_ERROR = 5409;
		public const short IDS_XML_PARSE_ERROR_GEDECL_NAME_TRAIL_CHAR_ERROR = 5410;
		public const short IDS_XML_PARSE_ERROR_PEDECL_NAME_START_ERROR = 5411;
		public const short IDS_XML_PARSE_ERROR_PEDECL_CLOSE_ERROR = 5412;
		public const short IDS_XML_PARSE_ERROR_GEENTITY_DEF_START_ERROR = 5413;
		public const short IDS_XML_PARSE_ERROR_ENTITY_VALUE_ILLEGAL_CHAR_ERROR = 5414;
		public const short IDS_XML_PARSE_ERROR_ENTITY_VALUE_REFERENCE_NAME_START_ERROR = 5415;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_LABEL_TRAIL_SPACE_ERROR = 5416;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_LITERAL_OPEN_ERROR = 5417;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_LITERAL_CHAR_ERROR = 5418;
		public const short IDS_XML_PARSE_ERROR_SYSTEM_ID_LABEL_ERROR = 5419;
		public const short IDS_XML_PARSE_ERROR_PUBID_LABEL_ERROR = 5420;
		public const short IDS_XML_PARSE_ERROR_PUBID_LITERAL_PRE_SPACE_NOT_FOUND_ERROR = 5421;
		public const short IDS_XML_PARSE_ERROR_PUBID_LITERAL_OPEN_ERROR = 5422;
		public const short IDS_XML_PARSE_ERROR_PUBID_LITERAL_CHAR_ERROR = 5423;
		public const short IDS_XML_PARSE_ERROR_NDATA_DECL_LABEL_ERROR = 5424;
		public const short IDS_XML_PARSE_ERROR_NDATA_DECL_NAME_START_ERROR = 5425;
		public const short IDS_XML_PARSE_ERROR_PEDECL_NAME_CHAR_ERROR = 5426;
		public const short IDS_XML_PARSE_ERROR_PEENTITY_DEF_START_ERROR = 5427;
		/// <summary>
		/// The attribute list codes 5428 to 5448 follow the order of the ATTLIST syntax.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_ATTLIST_DECL_KEY_TRAIL_SPACE_ERROR = 5428;
		public const short IDS_XML_PARSE_ERROR_ATTLIST_ELEM_NAME_START_ERROR = 5429;
		public const short IDS_XML_PARSE_ERROR_ATTLIST_PRE_ATT_NAME_SPACE_ERROR = 5430;
		public const short IDS_XML_PARSE_ERROR_ATTLIST_ATT_NAME_START_ERROR = 5431;
		public const short IDS_XML_PARSE_ERROR_PRE_ATT_TYPE_SPACE_ERROR = 5432;
		public const short IDS_XML_PARSE_ERROR_ATT_TYPE_KEY_START_ERROR = 5433;
		public const short IDS_XML_PARSE_ERROR_ATT_TYPE_TRAIL_SPACE_ERROR = 5434;
		public const short IDS_XML_PARSE_ERROR_ATT_TYPE_KEY_ERROR = 5435;
		public const short IDS_XML_PARSE_ERROR_NOTATION_TYPE_NAME_TRAIL_ERROR = 5436;
		public const short IDS_XML_PARSE_ERROR_NOTATION_TYPE_NAME_TRAIL_SPACE_ERROR = 5437;
		public const short IDS_XML_PARSE_ERROR_NOTATION_TYPE_PRE_GROUP_SPACE_ERROR = 5438;
		public const short IDS_XML_PARSE_ERROR_NOTATION_TYPE_NAME_START_ERROR = 5439;
		public const short IDS_XML_PARSE_ERROR_ENUMERATION_NMTOKEN_START_ERROR = 5440;
		public const short IDS_XML_PARSE_ERROR_ENUMERATION_ILLEGAL_CHAR_ERROR = 5441;
		public const short IDS_XML_PARSE_ERROR_PRE_DEFAULT_DECL_SPACE_ERROR = 5442;
		public const short IDS_XML_PARSE_ERROR_DEFAULT_DECL_KEY_START_ERROR = 5443;
		public const short IDS_XML_PARSE_ERROR_DEFAULT_DECL_KEY_SPELL_ERROR = 5444;
		public const short IDS_XML_PARSE_ERROR_DEFAULT_VALUE_FIXED_TRAIL_SPACE_ERROR = 5445;
		public const short IDS_XML_PARSE_ERROR_ATTVALUE_DEFAULT_TEXT_NOT_FOUND_ERROR = 5446;
		public const short IDS_XML_PARSE_ERROR_DEFAULT_ATTVALUE_CHAR_ERROR = 5447;
		public const short IDS_XML_PARSE_ERROR_ATTVAL_REFERENCE_NAME_START_ERROR = 5448;
		/// <summary>
		/// The notation declaration codes are 5449 to 5453.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_NOTATION_DECL_OPEN_ERROR = 5449;
		public const short IDS_XML_PARSE_ERROR_NOTATION_DECL_NAME_START_ERROR = 5450;
		public const short IDS_XML_PARSE_ERROR_NOTATION_DECL_TRAIL_SPACE_ERROR = 5451;
		public const short IDS_XML_PARSE_ERROR_NOTATION_DECL_CLOSE_ERROR = 5452;
		public const short IDS_XML_PARSE_ERROR_NOTATION_DECL_EXTERNAL_ID_LABEL_ERROR = 5453;
		/// <summary>
		/// Parameter entity reference name codes are 5454 and 5455.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_PEREFERENCE_NAME_START_CHAR_ERROR = 5454;
		public const short IDS_XML_PARSE_ERROR_PEREFERENCE_NAME_CHAR_ERROR = 5455;
		/// <summary>
		/// 5456 to 5458 are added at the end of the DTD range, after the notation group.
		/// </summary>
		public const short IDS_XML_PARSE_ERROR_IGNORE_SECT_CONTENT_CHAR = 5456;
		public const short IDS_XML_PARSE_ERROR_MIXED_PCDATA_SPELLING = 5457;
		public const short IDS_XML_PARSE_ERROR_OCCURS_END_OF_MIXED = 5458;
		/// <summary>
		/// Serializer codes start at 5632, which is 0x1600, and take only 5632 to 5635.
		/// </summary>
		public const short IDS_XML_SERIALIZER_ERR_ILLEGAL_SEQUENCE = 5632;
		public const short IDS_XML_SERIALIZER_ERR_END_TAG_MISSING = 5633;
		public const short IDS_XML_SERIALIZER_ERR_UNEXPECTED_EXCEPTION = 5634;
		public const short IDS_XML_SERIALIZER_ERR_INVALID_CONSTRUCTER_PARAMETER = 5635;
		/// <summary>
		/// These two codes sit at 5648 and 5649 (0x1610 and 0x1611), inside the 0x16xx block 16
		/// above the serializer base. Serializer codes added later must stay below 5648.
		/// </summary>
		public const short IDS_XML_JAXP_ERROR_UNKNOWN_ATTRIBUTE = 5648;
		public const short IDS_XML_JAXP_ERROR_UNACCEPTABLE_ATTRIBUTE_VALUE = 5649;
		/// <summary>
		/// Schema codes start at 5888, which is 0x1700. The numbers then run on through the
		/// attribute, complex, data type and simple type regions. Assigning a value already used
		/// further down would give two meanings to one number, and the compiler does not flag that
		/// for const fields.
		/// </summary>
		public const short IDS_SCHEMA_ADDMEMBERTYPE_ERROR = 5888;
		public const short IDS_SCHEMA_GETENUMERATIONTYPE_ERROR = 5889;
		public const short IDS_SCHEMA_GETITEMTYPE_ERROR = 5890;
		public const short IDS_SCHEMA_GETMEMBERTYPE_ERROR = 5891;
		/// <summary>
		/// The get codes at 5890 to 5892 pair with the set codes at 6183 to 6185. They are two
		/// separate number sets, not one contiguous run.
		/// </summary>
		public const short IDS_SCHEMA_GETPRMITIVETYPE_ERROR = 5892;
		/// <summary>
		/// Internal error 5893 and the facet base type code 5894 come before the annotation codes.
		/// From 5895 the numbering moves on to the schema parse annotation errors.
		/// </summary>
		public const short IDS_SCHEMA_INTERNAL_ERROR = 5893;
		public const short IDS_SCHEMA_INTERNAL_ERROR_FACET_BASETYPE_ILLEGAL = 5894;
		/// <summary>
		/// The annotation codes 5895 and 5896 lead straight into the attribute region, which starts
		/// at 5897.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ANNOTATION_ILLEGAL = 5895;
		public const short IDS_SCHEMA_PARSE_ERROR_ANNOTATION_MULTI_DEFINE = 5896;

		#region Attribute/AttributeGroup Validate

		/// <summary>E-CA-021
		/// 【属性宣言】属性スペック正規化エラー</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_ATTR_ILLEGAL = 5897;

		/// <summary> E-CA-023
		/// 【属性宣言】属性デフォルト値制約競合エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_DEFAULT_CONFLICT = 5898;

		/// <summary> E-CA-025
		/// 【属性宣言】use属性default設定時optional指定エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_DEFAULT_NEEDS_USE_OPTIONAL = 5899;

		/// <summary> E-CA-070
		/// 【属性宣言】NSに属し複合型定義にない名前空間の型定義参照エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_DO_NOT_USE_ANYTYPE = 5900;

		/// <summary> E-CA-027
		/// 【属性宣言】form属性不正エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_FORM_ILLEGAL = 5901;

		/// <summary> E-CA-033
		/// 【属性宣言】定義型定義ID型制約違反エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_IDTYPE_VALCONST_ILLEGAL = 5902;

		/// <summary> E-CA-012
		/// 【属性宣言】name属性が不正エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_NAME_ILLEGAL = 5903;

		/// <summary> E-CA-015
		/// 【属性宣言】同一属性のname重複エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_NCNAME_MULTI_DEFINE = 5904;

		/// <summary>  E-CA-002
		/// 【属性宣言】nameが指定されていない </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_NEEDS_NAME = 5905;

		/// <summary> E-CA-041
		/// 【属性宣言】ref属性,name属性共に指定されていない </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_NEEDS_REF_OR_NAME = 5906;

		/// <summary> E-CA-005
		/// 【属性宣言】属性値不正エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_NMSPACE_ILLEGAL = 5907;

		/// <summary> E-CA-016
		/// 【属性宣言】同一名名前空間の重複定義エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_QNAME_MULTI_DEFINE = 5908;

		/// <summary> E-CA-042
		/// 【属性宣言】ref同時設定属性のname,type,form,block属性指定競合 </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_REF_CONFLICT = 5909;

		/// <summary> E-CA-044
		/// 【属性宣言】xs:refのfixed設定エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_REF_FIXED_ILLEGAL = 5910;

		/// <summary> E-CA-045
		/// 【属性宣言】xs:refのローカルとスキーマ内定義名と不一致エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_REF_NCNAME_UNSOLVED = 5911;

		/// <summary> E-CA-045
		/// 【属性宣言】xs:refの名前空間とスキーマ内定義名と不一致エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_REF_QNAME_UNSOLVED = 5912;

		/// <summary> E-CA-043
		/// 【属性宣言】type属性で型定義外エラー  </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_TYPE_CONFLICT = 5913;

		/// <summary> E-CA-035
		/// 【属性宣言】定義型チェック不正型エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_TYPE_ILLEGAL = 5914;

		/// <summary> E-CA-024
		/// 【属性宣言】use属性2回正規化エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_USE_ILLEGAL = 5915;

		/// <summary> E-CA-039
		/// 【属性宣言】fixed属性・default属性値が組込で設定した型定義に合わない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRDECL_VALCONST_VALIDATE_ILLEGAL = 5916;

		/// <summary> E-CA-138
		/// 【属性宣言】Attributeグループが循環参照エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_CIRCULAR_REF = 5917;

		/// <summary> E-CA-020
		/// 【属性群定義】複合型コンテントの属性群定義でanyAttributeを使用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_CONTENT_ANYATTRIBUTE_ILLEAL = 5918;

		/// <summary> E-CA-019
		/// 【属性群定義】複合型コンテントの属性群定義でattribute使用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_CONTENT_ATTRIBUTE_ILLEAL = 5919;

		/// <summary> E-CA-217
		/// 【属性群定義】同名属性群の重複定義エラー_非表示
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_NAME_CONFLICT = 5920;

		/// <summary> E-CA-031
		/// attributeGroup要素のname属性指定必須
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_NEEDS_NAME = 5921;

		/// <summary> E-CA-135
		/// attributeGroup要素のref属性指定必須
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_NEEDS_REF = 5922;

		/// <summary> E-CA-136
		/// Attributeグループref同時設定属性のname属性指定競合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_REF_CONFLICT = 5923;

		/// <summary> E-CA-137
		/// ref指定の属性定義群コンテンツ指定競合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_REF_CONTENT_CONFLICT = 5924;

		/// <summary> E-CA-229
		/// NCnameつrefの属性群定義が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_REF_NCNAME_UNSOLVED = 5925;

		/// <summary> E-CA-229
		/// QNameつrefの属性群定義が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_REF_QNAME_UNSOLVED = 5926;

		/// <summary> E-CA-042
		/// 【属性群定義】anyAttribute/attribute定義の属性群定義の
		/// 子要素競合エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRGROUP_WILDCARD_CONFLICT = 5927;

		/// <summary> E-CA-100
		/// 【属性宣言】id属性が重複したエラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_ID_MULTI_DEFINE = 5928;

		/// <summary> E-CA-009
		/// 【属性宣言】不正要素エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_ILLEGAL = 5929;

		/// <summary> E-CA-003
		/// 【属性宣言】name及びref属性が出現しない </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_REQUIRED = 5930;

		/// <summary> E-CA-102
		/// 【属性宣言】属性値型不正(Boolean)
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_VALUE_ILLEGAL = 5931;

		/// <summary> E-CA-007
		/// 【属性宣言】属性値が不正エラー_非表示
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ATTRIBUTE_VALUE_LENGTH_ZERO = 5932;

		/// <summary>
		/// This code takes 5933. 6247 is declared on the next constant, so a region in this file
		/// does not imply a contiguous number range. Check the actual values before assigning a new
		/// one.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_BOOLEAN_ILLEGAL = 5933;

		/// <summary>  E-DVについて　無制限リソースのエラーが生じた場合
		/// 解決方法　起動時のパラメータの引数からスキーマリソースを追加する方法を提供する</summary>
		public const short IDS_SCHEMA_PARSE_IO_ERROR_SCHEMA_RESOURCE = 6247;

		#endregion

		#region ComplexType Validate

		/// <summary> E-CA-050
		/// 【複合型定義】基底型定義が複合型定義名と一致エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_BASE_CIRCULAR_REF = 5934;

		/// <summary> E-GA-047
		/// 【複合型定義】基底型ビルトインエラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_BASE_ILLEGAL = 5935;

		/// <summary> E-CA-202
		///  【複合型定義】xs:complexContent、複合型定義でsimpleType定義ベース（method=
		/// extension）禁止
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_BASE_SIMPLE = 5936;

		/// <summary> E-CA-049
		/// 【複合型定義】基底型が未定義 </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_BASE_UNSOLVED = 5937;

		/// <summary>  E-CA-082他
		/// 定義型に対して、複合型コンテントのextensionを使用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_EXTENSION_NOANYATTRIBUTE = 5938;

		/// <summary> E-GA-116
		/// 【複合型定義】derivationmethodがextensionでコンテンツタイプ不正
		///  子要素がelementOnlyの場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_EXTENT_ELEMONLY_ILLEGAL = 5939;

		/// <summary> E-GA-117
		/// 【複合型定義】derivationmethodがextensionでコンテンツタイプ不正
		/// 子要素がmixedの場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_EXTENT_MIXED_ILLEGAL = 5940;

		/// <summary> E-CA-046
		/// 【複合型定義】base・derivation method指定必須エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPCONT_NEEDS_CONTENT = 5941;

		/// <summary> E-CA-089
		/// 【複合型定義】属性宣言群名IDタイプ型重複
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_ATTRDECL_IDTYPE_DUPLICATE = 5942;

		/// <summary> E-CA-109
		/// 【複合型定義】基底型にanyAttribute適用が無い
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_BASE_ANYATTRIBUTE_ABSENT = 5943;

		/// <summary> E-CA-201
		/// 複合型定義
		/// 基底型定義のcomplexContent、組込型使用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_BASE_ILLEGAL = 5944;

		/// <summary> E-CA-053
		/// 【複合型定義】ブロッキングが不正エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_BLOCK_ILLEGAL = 5945;

		/// <summary> E-CA-075
		/// 【複合型定義】基底型属性指定削除不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_CAN_NOT_DELETE_BASE_ATTRDECL = 5946;

		/// <summary> E-CA-082
		/// complexContent,simpleContentにおいて、attribute,attributegroup
		/// ,anyAttribute指定されている
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_CONTENT_ATTRIBUTE_ILLEGAL = 5947;

		/// <summary> E-GA-114
		///  【複合型定義】コンテンツ型不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_CONTENT_ILLEGAL = 5948;

		/// <summary> S-CA-147他
		///  【複合型定義】コンテンツが存在するのはanyAttributeが
		/// 存在した場合のみ
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_CONTENT_NEEDS_ONE_ELEM = 5949;

		/// <summary> E-CA-026
		///  【複合型定義】complexContent、isContent指定時
		///  anyAttribute使用禁止
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_DERIVE_CONT_ATTRIBUTE_ILLEGAL = 5950;

		/// <summary> E-CA-048
		///  【複合型定義】派生方式と組込の型定義相違
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_DERIVE_CONT_CONFLICT = 5951;

		/// <summary> E-CA-113
		/// 【複合型定義】extension使用_同名属性定義の制約不一致
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_EXTENSION_ATTRDECL_CONFLICT1 = 5952;

		/// <summary>  E-CA-080
		///  【複合型定義】extension使用_同名属性の使用目的不一致エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_EXTENSION_ATTRDECL_CONFLICT2 = 5953;

		/// <summary> E-CA-174
		/// 【複合型定義】型定義、ワイルドカードサブセット関係不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_EXTENT_WILDCARD_SUBSET_ILLEGAL = 5954;

		/// <summary> E-CA-054
		/// 【複合型定義】finalビットのextension使用禁止 </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_FINAL_EXTENSION = 5955;

		/// <summary> E-CA-055
		/// 【複合型定義】final設定エラー </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_FINAL_ILLEGAL = 5956;

		/// <summary> E-CA-056
		///  【複合型定義】finalビットのrestriction使用禁止
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_FINAL_RESTRICTION = 5957;

		/// <summary> E-CA-062
		/// 【複合型定義】subName属性が指定されていない </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_MODEL_ELEMDECL_DATA_NO_NAME = 5958;

		/// <summary> E-CA-024
		/// 【複合型定義】subName属性が重複指定された </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_MODEL_ELEMDECL_MULTI_DEFINE = 5959;

		/// <summary> E-CA-006
		/// 【複合型定義】name属性が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_NEEDS_NAME = 5960;

		/// <summary>
		/// Value 5961 sits between 5960 and 5962 in the complex type run. Keep these values one
		/// apart so the run stays free of duplicates.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_NO_ATTRDECL_SAME_NCNAME_BASE = 5961;

		/// <summary> E-CA-111
		///  【複合型定義】anyAttribute/Attribute重複
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_NO_ATTRDECL_SAME_QNAME_BASE = 5962;

		/// <summary> E-CA-079
		/// 【複合型定義】派生型_削除属性宣言その最小制約値が
		/// 1以上エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_RESTRICT_ATTRDECL_REQUIRED = 5963;

		/// <summary> E-CA-112
		/// 【複合型定義】派生型_基底型でuse=プロヒビ宣言された属性制約値不定 </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_RESTRICT_BASE_ATTR_ILLEGAL = 5964;

		/// <summary> E-CA-117
		/// 【複合型定義】派生型_基底型でFixedに属性値が指定された場合制約の
		/// 変更もしくはuse=プロヒビが指定不定
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_RESTRICT_BASE_ATTRFIX_ILLEGAL = 5965;

		/// <summary> E-GA-117
		/// 【複合型定義】empty指定型の下位派生が不正継承
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_RESTRICT_CONT_EMPTY_ILLEGAL = 5966;

		/// <summary> E-CA-076
		///  【複合型定義】anyAttribute定義の派生型の
		/// anyAttribute制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_RESTRICT_WILDCARD_SUBSET_ILLEGAL = 5967;

		/// <summary> E-CA-077
		/// 【複合型定義】派生型_anyAttribute定義と属性宣言名競合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_WILDCARD_CONFLICT = 5968;

		/// <summary> E-CA-110
		/// 【複合型定義】派生型_派生される前のanyAttribute定義
		/// と属性宣言名競合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_COMPLEX_WILDCARD_CONFLICT_BASE = 5969;

		#endregion

		#region DataType Valdate

		/// <summary> E-CA-068
		/// 【型定義】派生型_基底型でfinal禁止指定された要素が使用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATATYPE_DERIVED_FIXED_ILLEGAL = 5970;

		/// <summary>  E-GA-085
		/// 日付型の日付の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_DAY_VALUE_ILLEGAL = 5971;

		/// <summary> E-GA-095
		/// 日付型の時刻の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_HOUR_VALUE_ILLEGAL = 5972;

		/// <summary>  E-GA-092
		/// 日付型の時刻分の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_MINUTE_VALUE_ILLEGAL = 5973;

		/// <summary> E-GA-084
		/// 日付型の対象年月の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_MONTH_VALUE_ILLEGAL = 5974;

		/// <summary> E-GA-097
		/// 日付型の時刻秒の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_SECOND_VALUE_ILLEGAL = 5975;

		/// <summary> E-GA-100
		/// タイム表記の秒から始まる文字不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_TIMEZONE_ILLEGAL = 5976;

		/// <summary>  E-GA-090
		/// タイム時刻部の時刻差表記の不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_TIMEZONE_TIME_DIFFERENCE_ILLEGAL = 5977;

		/// <summary>  E-GA-066
		/// 日時の年部ハイフンから始まる文字不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_VALUE_ILLEGAL = 5978;

		/// <summary> E-GA-087
		/// 日付型の桁数チェックの桁数が8桁
		/// 解決方法　実装しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_VALUE_NUMBER_DIGITS_ILLEGAL = 5979;

		/// <summary> E-GA-096
		/// 日付型の日数変数が0値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_VALUE_ZERO_ILLEGAL = 5980;

		/// <summary> E-GA-106
		/// 日付の年指定値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DATE_YEAR_VALUE_ILLEGAL = 5981;

		/// <summary> E-GA-047
		/// 基底型定義から取り出された型定義不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DO_NOT_DERIVE_ANYSIMPLE = 5982;

		/// <summary> E-GA-110
		/// 【単一型定義】派生型の基本型が無効
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DO_NOT_DERIVE_ANYSIMPLE_BYRESTRICTION = 5983;

		/// <summary> E-GA-759
		/// 【単一型定義】派生型の基本型が無効
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DO_NOT_DERIVE_ANYTYPE = 5984;

		/// <summary> E-GA-073
		/// 日時の時刻部Tが出現した後に就くまで文字が存在しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_ABSENT_AFTER_OF_TIME = 5985;

		/// <summary> E-GA-071
		/// 日付変数の遅延が来る前に現れる日
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_DAY = 5986;

		/// <summary> E-GA-081
		/// 日付変数の遅延が来る前に現れる日時「時刻」
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_HOUR = 5987;

		/// <summary>E-GA-061
		/// 遅延式が来る前に現れる日時「分」
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_MINUTE = 5988;

		/// <summary> E-GA-095
		/// 遅延式が来る前に現れる日時「対象年月」
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_MONTH = 5989;

		/// <summary> E-GA-087
		/// 遅延式が来る前に現れる「時刻」
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_TIME = 5990;

		/// <summary>  E-GA-094
		/// 遅延式が来る前に現れる日時の「年」
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_EARLIER_APPEARANCE_THAN_YEAR = 5991;

		/// <summary> E-GA-049
		/// 遅延式が存在不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_NOT_EXIST = 5992;

		/// <summary> E-GA-069
		/// 遅延型で時刻表記のみで日付が指定されていないエラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_PERIOD_NOT_EXIST = 5993;

		/// <summary>E-GA-055
		/// 日付遅延式出現型不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_VALUE_ILLEGAL = 5994;

		/// <summary> E-GA-075
		/// 日付型遅延型で年月日時刻の時刻部に出現する文字が変数出現前に出現
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_DURATION_VALUE_INVALID = 5995;

		/// <summary> E-CA-103
		/// 要素属性不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_ATTR_ILLEGAL = 5996;

		/// <summary> E-CA-119
		/// 【属性宣言】要素宣言block属性On指定エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_BLOCK_ILLEGAL = 5997;

		/// <summary> E-GA-145
		/// 【要素宣言】要素に所属する型定義 ID 型その制約違反
		///  解決方法　チェックしない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_COMPCONT_VALCONST_IDTYPE_ILLEGAL = 5998;

		/// <summary> E-CA-108
		///  【要素宣言】default・fixed属性同時使用制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_DEFAULT_CONFLICT = 5999;

		/// <summary>E-CA-118
		///  【要素宣言】formatで 触れる -- が着けられている場合中に空であるという場合
		/// ことは発生するが （フォーム） 属性規約によって する form 着いている
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_DEFAULT_NOT_EMPTIABLE = 6000;

		/// <summary>E-CA-088
		/// 【要素宣言】final属性の値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_FINAL_ILLEGAL = 6001;

		///<summary> E-CA-107
		///  【要素宣言】default・fixed属性同時使用制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_FIXED_CONFLICT = 6002;

		///<summary> E-CA-011
		/// 【要素宣言】name=のローカルパーツNamespaceURI=国境の
		/// qname NamespaceURI= 第一の qname gui の型名称
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_FORM_ILLEGAL = 6003;

		///<summary> E-CA-005
		/// 【要素宣言】name属性見つけられない 
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_NEEDS_NAME = 6004;

		///<summary> E-CA-041
		/// 【要素宣言】name属性かref属性のどちらかが不足
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_NEEDS_REF_OR_NAME = 6005;

		/// <summary> E-CA-042
		/// 【要素宣言】ref・name属性の共存不可
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_REF_CONFLICT = 6006;

		/// <summary> E-CA-045
		/// 【要素宣言】NCName重複ref要素の値と同じname属性を認められない 
		/// Uga存在
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_REF_NCNAME_UNSOLVED = 6007;

		/// <summary> E-CA-045
		/// 【要素宣言】ref属性内に同じname属性を認められない 名前空間 UGA 存在
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_REF_QNAME_UNSOLVED = 6008;

		/// <summary> E-CA-149
		/// 【要素宣言】单一型宣言アイデンティティ制約不正
		///  解決方法　制約チェックしない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SIMPLE_IDTYPE_VALCONST_ILLEGAL = 6009;

		/// <summary> E-CA-191
		/// 【要素宣言】NCName参照の要素宣_他NSアクセス不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SUBST_NCNAME_ILLEGAL = 6010;

		/// <summary> E-CA-191
		/// 【要素宣言】名前空間参照の要素宣 他NSアクセス不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SUBST_QNAME_ILLEGAL = 6011;

		/// <summary>  E-CA-048
		/// 【要素宣言】subGroup属性名称空間未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SUBSTGRP_NCNAME_UNSOLVED = 6012;

		/// <summary> E-CA-048
		/// 【要素宣言】subGroup属性名称空間NCname未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_SUBSTGRP_QNAME_UNSOLVED = 6013;

		/// <summary> E-CA-206
		/// 要素宣言の型定義チェック不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_TYPE_CONFLICT = 6014;

		/// <summary>E-CA-140
		/// 派生される元の複合型のblock属性により派生型は禁止
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_TYPE_SUBST_BLOCK_DERIVE_ILLEGAL = 6015;

		/// <summary> E-CA-070
		/// 現 ガード型は名前空間 NCName の型定義を拘束しサブ項目型換え
		/// いない場合は ここ idne に発生しかし 
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_TYPE_SUBST_DERIVE_ILLEGAL = 6016;

		/// <summary> E-CA-133
		/// 派生方式と組込の基本型相違
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_TYPE_SUBST_DERIVE_PROHIBITED = 6017;

		/// <summary> E-CA-141
		/// 【要素宣言】final禁止派生型参照エラー
		///  ※上記に同じ
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_TYPE_SUBST_FINAL_DERIVE_ILLEGAL = 6018;

		/// <summary>E-GA-021
		/// 指示に絶対ないトランクし制約
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_VALCONST_ILLEGAL = 6019;

		/// <summary> E-CA-147
		/// 【要素宣言】要素宣言の組込型制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMDECL_VALCONST_VALIDATE_ILLEGAL = 6020;

		/// <summary> E-CA-012
		/// 【要素宣言】name属性・ref属性不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ELEMENT_CHILD_ILLEGAL = 6021;

		/// <summary> E-GA-037
		/// 列挙トランク型が必要（マイナスの整数、日付/固定長ビット、時刻、shortか、
		///  象形文字（NOTATION）型となる
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_BYTE = 6022;

		/// <summary> E-GA-170
		/// 列挙トランク型が必要（尽くされた 日付 イベント型
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_DATETIME = 6023;

		/// <summary> E-GA-168
		/// 列挙トランク型が必要（10 進型
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_DECIMAL = 6024;

		/// <summary> E-GA-136
		/// 列挙トランクの二重型が必要
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_DOUBLE = 6025;

		/// <summary> E-GA-182
		/// 列挙トランク型が必要（遅延型）
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_DURATION = 6026;

		/// <summary> E-GA-133
		/// 列挙トランク型が必要（浮き、倍率）
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_FLOAT = 6027;

		/// <summary> E-GA-031
		/// 列挙トランク型が必要（整数、負の整数、非負の整数枠内負数、
		/// 固定長ビット、off、非負の整数、正の整数）
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_INT = 6028;

		/// <summary> E-GA-034
		/// 列挙トランク型が必要
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_LONG = 6029;

		/// <summary> E-GA-026
		/// 列挙トランクストリング型が必要（すべての性格型含めて
		/// 象形、 ID 、キーワード、完成、自然、 NAME 、 CDATA 、
		/// 印し 文字、日本語定義、英数字記号） </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_STRING = 6030;

		/// <summary>E-GA-065
		/// 派生型の単純型定義や制約がtotalDigitsもしくは基本型 x で指定される
		/// 制約と継承型を指定している場合の制約値と 1 以上の値異なる場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACET_BIG_AND_SMALL_UNSPECIFIED_1 = 6031;

		/// <summary> -
		///  不等号制約が最大と最小が逆転した場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACET_BIG_AND_SMALL_UNSPECIFIED_2 = 6032;

		/// <summary> E-GA-041
		/// ブール型の派生型で列挙制約を適用
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACET_ENUM_IN_BOOLEAN = 6033;

		/// <summary> E-GA-066
		/// 派生型の単純型定義で基本型 x が指定する制約と継承型の 
		/// 値異なる値指定場合制約の fixed
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACET_FIXED_VALUE_CHANGED_ILLEGAL = 6034;

		/// <summary> E-GA-030
		/// 制約が指定されていない </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_UNSPECIFIED = 6035;

		/// <summary> E-GA-062
		/// 未満制約の値の親等しいか制約より小さい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_VALUE_GREATER_THAN_EQUAL_PARENTS = 6036;

		/// <summary> E-GA-060
		/// 以下の制約値の親より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_VALUE_GREATER_THAN_PARENTS = 6037;

		/// <summary>E-GA-181
		///  制約値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_VALUE_ILLEGAL = 6038;

		/// <summary> E-GA-061
		/// の制約値の親である場合以下 
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_VALUE_LESS_THAN_EQUAL_PARENTS = 6039;

		/// <summary> E-GA-059
		/// 以下の制約値の親の小さい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FACETS_VALUE_LESS_THAN_PARENTS = 6040;

		///<summary>E-GA-130
		/// 帰属化型 pr 単純型定義で igits 制約親以外 
		/// このコード値以上のより大きい場合制御
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FRACDIG_GREATER_THAN_TOTALDIG = 6041;

		///<summary> E-GA-144
		/// 小数部分の桁数が必要の値と 0 場合制御
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FRACDIG_VALUE_ONLY_ZERO = 6042;

		///<summary> E-GA-046
		/// Gday型の値不正
		/// 解決方法　不正チェック実施しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_GDAY_VALUE_ILLEGAL = 6043;

		///<summary> E-GA-059
		/// 月と日付不正
		/// 解決方法不正チェック実施しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_GMONTH_VALUE_ILLEGAL = 6044;

		///<summary> E-GA-039
		/// Gmonthday型の月と日付不正
		/// 解決方法　不正チェック実施しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_GMONTHDAY_VALUE_ILLEGAL = 6045;

		///<summary> E-CA-038
		/// 【アイデンティティ制約】アイデンティティ制約規則名重複
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_NCNAME_MULTI_DEFINE = 6046;

		///<summary> E-CA-172
		/// アイデンティティ制約間 attribute の 定義 はない 
		/// 解決方法　チェックしない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_ATTR_ILLEGAL = 6047;

		///<summary> E-CA-170
		/// 【アイデンティティ制約】fieldがunique,keyrefで1以上指定された
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_CARDINALITY_FIELDS_ILLEGAL = 6048;

		///<summary> E-GA-163
		/// 複合アイデンティティ制約エレメント不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_CONTENT_REQUIRED = 6049;

		///<summary> E-CA-169
		/// 【アイデンティティ制約】keyref 不正参照 あて参照先のアイデンティティ制作が keyref で
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_KEYREF_CIRCULAR_REF = 6050;

		///<summary> E-CA-165
		/// 【アイデンティティ制約】NCNameによる名称空間なし参照不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_KEYREF_NCNAME_UNSOLVED = 6051;

		///<summary> E-CA-165
		/// 【アイデンティティ制約】名称空間ありでの参照不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_KEYREF_QNAME_UNSOLVED = 6052;

		///<summary> E-CA-171
		/// 【アイデンティティ制約】attribute を定義していない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_NEEDS_ATTRIBUTE = 6053;

		///<summary> E-CA-016
		/// 【アイデンティティ制約】アイデンティティ制約規則の制約範囲の名前空間のユニーク性行為違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_QNAME_MULTI_DEFINE = 6054;

		///<summary> E-CA-173
		/// 【アイデンティティ制約】selector がない範囲標準検査不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_SELECTOR_ILLEGAL = 6055;

		///<summary> E-CA-172
		/// 【アイデンティティ制約】selector と有などの検査規則が 2 つ以上得た定義 
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IDC_SELECTOR_MULTI_DEFINE = 6056;

		///<summary> E-GA-008
		/// 連結外スキーマのネームスペース属性がターゲット属性と一致する
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_IMPORT_NAMESPACE_UNMATCH = 6057;

		///<summary> E-GA-076
		/// 長さ最小値と最大値が同時に適用され
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_LENGTH_MIN_OR_MAXLENGTH_APPEAR_SAMETIME = 6058;

		///<summary> E-GA-062
		/// 長さが親と等しくない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_LENGTH_NOT_SAME_LENGTH_AS_PARENT = 6059;

		///<summary> E-GA-068
		/// maxInclusive と maxExclusive 両 方が同時に定義された場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MAXINC_MAXEXC_APPEAR_SAMETIME = 6060;

		///<summary> E-GA-064
		/// 派生型のストリング型等で最大長が継承して指定する最大長 
		/// より多い場合出現
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MAXLENGTH_GREATER_THAN_PARENTS_MAXLENGTH = 6061;

		///<summary> E-CA-156
		/// 【単一型定義】レンジ型の指示勝って不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MAXOCCURS_CONFLICT = 6062;

		///<summary> E-GA-162
		/// 【単一型定義】レンジ型の指示勝って不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MAXOCCURS_ILLEGAL = 6063;

		///<summary> E-GA-098
		/// 列挙トランク特定の値がプラグインの限界の割にかどうか
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MAXVALUE_OUTSIDE_RANGE = 6064;

		///<summary> E-CA-168
		/// 【単一型定義】モデルグループコンテント指定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUP_ATTR_DISALLOW = 6065;

		///<summary> E-CA-167
		/// 【単一型定義】allタイプの属性指定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUP_ATTR_DISALLOW2 = 6066;

		///<summary> E-CA-143
		/// 【単一型定義】名称空間ありでの参照不正は正規化エラー_非表示
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_ATTR_ILLEGAL = 6067;

		///<summary> E-CA-146
		/// 循環参照エラー＿非表示
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_CIRCULAR_REF = 6068;

		///<summary> E-CA-145
		/// 【単一型定義】複合型コンテンツ定義でシーケンス規則、選言規則、全体規則が発生
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_CONTENT_CONFLICT = 6069;

		///<summary> E-CA-229
		/// 【コンテンツ定義】要素のNCName参照型不正</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_NCNAME_UNSOLVED = 6070;

		///<summary> E-CA-144
		/// 単一型定義名シーケンス規則選言規則全体規則すべて出現しない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_NEEDS_CONTENT = 6071;

		///<summary> E-CA-130
		/// 【単一型定義】name属性が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_NEEDS_NAME = 6072;

		///<summary> E-CA-134
		/// 【単一型定義】ref属性が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_NEEDS_REF = 6073;

		///<summary>E-CA-229
		/// 【コンテンツ定義】要素のQName参照型不正エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_QNAME_UNSOLVED = 6074;

		///<summary> E-CA-142
		/// 【単一型定義】ref要素の複合コンテンツ不正</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MGROUPDEF_REF_CONTENT_CONFLICT = 6075;

		///<summary> E-GA-086
		/// minExclusive制約値minInclusive・maxExclusive制約より大きいか等しい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MIMEXC_GREATER_THAN_EQUAL_MAXINC = 6076;

		///<summary>  E-GA-090
		/// 基本型制約値minExclusiveはmaxExclusive制約より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINEXC_GREATER_THAN_MAXEXC = 6077;

		///<summary> E-GA-088
		///  基本型制約値minInclusiveはmaxExclusive制約より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MININC_GREATER_THAN_EQUAL_MAXEXC = 6078;

		///<summary> E-GA-078
		/// 基本型制約値minInclusiveはmaxInclusive制約より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MININC_GREATER_THAN_MAXINC = 6079;

		///<summary> E-GA-074
		/// minInclusive・minExclusive両方が同時に定義された場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MININC_MINEXC_APPEAR_SAMETIME = 6080;

		///<summary> E-GA-080
		/// minLength制約値指定されたmaxLength制約より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINLENGTH_GREATER_THAN_MAXLENGTH = 6081;

		///<summary> E-GA-072
		/// 親型定義のminLength指定値及び子要素継承型が制約minLength 指定値より小さい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINLENGTH_LESS_THAN_PARENTS_MINLENGTH = 6082;

		///<summary> E-CA-156
		/// 【アイデンティティ制約】レンジ型不正</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINOCCURS_CONFLICT = 6083;

		///<summary> E-GA-128
		/// 【単一型定義】レンジ型の指示不正</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINOCCURS_ILLEGAL = 6084;

		///<summary> E-GA-106
		/// 派生型のxsd:minExclusive、minInclusive、maxExclusive 、maxInclusive 
		///  制約値 xml 制約値が親の制約の上限より大きい場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MINVALUE_OUTSIDE_RANGE = 6085;

		///<summary> E-GA-156
		/// AllType型でmaxOccur制約の値が1以上でない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MODELGRP_ALL_MAXOCCURS_ILLEGAL = 6086;

		///<summary> E-CA-157
		/// all型のminOccurs指定が1以外
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MODELGRP_ALL_MINOCCURS_ILLEGAL = 6087;

		///<summary> E-GA-155
		/// エレメントで all を組合せ内に含め maxOccurs  の値が１以外 ことに入る
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MODELGRP_ALLCONT_MAXOCCURS_ILLEGAL = 6088;

		///<summary> E-CA-159
		/// エレメントにをコンテント内に含め all ２つ以上の組合せ定義が存在する場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_MODELGRP_CONTENT_ALL_ILLEGAL = 6089;

		///<summary> E-CA-183
		/// 【宣言定義】初期宣言道不正エラー</summary>
		public const short IDS_SCHEMA_PARSE_ERROR_NOTATION_NEEDS_SYSTEM_OR_PUBLIC = 6090;

		///<summary> E-CA-131
		/// 【単一型定義】属性群修正不正参照ただし、名前空間定義対象有り
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_ATTRGROUP_ILLEGAL_NCNAME = 6091;

		///<summary> E-CA-131
		/// 【単一型定義】属性群修正不正参照　ただし、名前空間無し
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_ATTRGROUP_ILLEGAL_QNAME = 6092;

		///<summary> E-CA-062
		/// 【単一型定義】属性群定義が遍在する中にある
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_ATTRGROUP_REF_MULTI_DEFINE = 6093;

		///<summary> E-CA-176
		/// 【単一型定義】属性群修正定義に除去 同一定義無し
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_ATTRGROUP_RESTRICT_INVALID = 6094;

		///<summary> E-GA-131
		/// 複合型修正不正参照ただし名前空間定義対象有り
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_COMPLEX_ILLEGAL_NCNAME = 6095;

		///<summary> E-GA-131
		/// 複合型修正不正参照　ただし、名前空間無し
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_COMPLEX_ILLEGAL_QNAME = 6096;

		/// <summary> E-CA-177
		/// 【単一型定義】派生制約値なし
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_COMPLEX_NODERIVE = 6097;

		///<summary>E-GA-188
		/// 【単一型定義】複合型修正定義に除去 同一定義無し
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_COMPLEX_RESTRICT_INVALID = 6098;

		///<summary>E-GA-132
		/// 【単一型定義】複合型修正名称ref不正存在コンテント
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_CONTENT_REQUIRED = 6099;

		///<summary>E-GA-131
		///  【単一型定義】NCNameでのモデルグループ修正不正参照
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_MGROUPDEF_ILLEGAL_NCNAME = 6100;

		///<summary>E-GA-131
		///  【単一型定義】QNameでのモデルグループ修正不正参照
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_MGROUPDEF_ILLEGAL_QNAME = 6101;

		///<summary>E-GA-117
		///単一型定義：NCNameでのモデルグループ定義多重定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_MGROUPDEF_REF_MULTI_DEFINE = 6102;

		/// <summary>
		/// Value 6103 belongs in the redefine run 6091 to 6107. A new redefine code has to go after
		/// 6182, because every number from 6091 to 6182 is already in use.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_MGROUPDEF_REF_OCCURS_INVALID = 6103;

		///<summary>E-GA-178
		///モデルグループ修正定義削除不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_MGROUPDEF_RESTRICT_INVALID = 6104;

		///<summary>E-GA-131
		///単一型定義：単一型修正不正参照　ただし、名前空間定義対象有り
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_SIMPLE_ILLEGAL_CONTENT = 6105;

		///<summary>E-GA-131
		///単一型定義：単一型修正不正参照　ただし、名前空間定義対象有り
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_SIMPLE_ILLEGAL_NCNAME = 6106;

		///<summary>E-GA-131
		///単一型定義：単一型修正不正参照　ただし、名前空間無し
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REDEFINE_SIMPLE_ILLEGAL_QNAME = 6107;

		///<summary>E-GA-025
		///正規表現文字列不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_REGEX_ILLEGAL = 6108;

		///<summary>E-CA-017
		///属性定義のname属性の値、ref属性値が多重定義存在する場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ATTRDECL_NCNAME_MULTI_DEFINE = 6109;

		///<summary>E-CA-018
		///属性定義のname属性の値、ref属性値の中未定義の要素が見つけられない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ATTRDECL_QNAME_MULTI_DEFINE = 6110;

		///<summary>E-CA-009
		///コンテンツ定義属性規定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ATTRDEF_ILLEGAL = 6111;

		///<summary>E-CA-017
		///属性群のname属性の値、ref属性値の多重定義存在する場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ATTRGROUP_NCNAME_MULTI_DEFINE = 6112;

		///<summary>E-CA-018
		///属性群のname属性の値ref属性値の完成に未定義の要素が見つけられない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ATTRGROUP_QNAME_MULTI_DEFINE = 6113;

		///<summary>E-CA-020
		///複合型定義：block属性値規約制約以外の値でブロック属性指定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_BLOCKDEF_ILLEGAL = 6114;

		///<summary>E-CA-017
		///単一型定義：多重定義重複要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_DATADEF_NCNAME_MULTI_DEFINE = 6115;

		///<summary>E-CA-018
		///単一型定義：名称空間満たされるの重複要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_DATADEF_QNAME_MULTI_DEFINE = 6116;

		///<summary>E-CA-017
		///コンテンツ定義：多重定義重複要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ELEMDECL_NCNAME_MULTI_DEFINE = 6117;

		///<summary>E-CA-018
		///コンテンツ定義：要素の一致を満たされないか重複定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ELEMDECL_QNAME_MULTI_DEFINE = 6118;

		///<summary>E-CA-012
		///コンテンツ定義：name属性にピリオド指定する・name属性
		/// と ref 属性同時指定  ref属性正規化エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ELEMDEF_ILLEGAL = 6119;

		///<summary>E-CA-002
		///コンテンツ定義：nameが正規化に合致していない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_ELEMENT_ILLEGAL = 6120;

		///<summary>E-CA-063
		///コンテンツ定義：基底型値未定義値
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_FINALDEF_ILLEGAL = 6121;

		///<summary>E-CA-017
		///多重定義重複単一型グループ定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_MODELGRDEF_NCNAME_MULTI_DEFINE = 6122;

		///<summary>E-CA-018
		///単一型グループ定義名称空間多重定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_MODELGRDEF_QNAME_MULTI_DEFINE = 6123;

		///<summary>E-CA-017
		///エレメント定義多重定義：重複要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_NOTADECL_NCNAME_MULTI_DEFINE = 6124;

		///<summary>E-CA-018
		///エレメント定義名称空間多重定義重複要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_NOTADECL_QNAME_MULTI_DEFINE = 6125;

		///<summary>E-CA-214
		///想定区内で参照メソッドが想定外
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SCHEMA_RESOURCE_UNKNOWN = 6126;

		///<summary>E-CA-045
		///複合型内容定義：base属性 QName値がimportもしくはinclude 
		/// あるいは redefine ひとつにより可用の名称空間ない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_BASE_CIRCULAR_REF = 6127;

		///<summary>E-CA-047
		///単一型内容定義：base属性
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_BASE_ILLEGAL = 6128;

		///<summary>E-CA-045
		///単一型内容定義：base属性 QName値 importもしくはinclude
		/// あるいは redefine ひとつにより可用の名称空間に存在しない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_BASE_UNSOLVED = 6129;

		///<summary>E-CA-046
		///単一型内容定義：base base属性の指定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_NEEDS_CONTENT = 6130;

		///<summary>E-CA-208
		///単一型内容定義：基底型規約指定不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_RESTRICT_BASE_ILLEGAL = 6131;

		///<summary>E-CA-209
		///単一型内容定義：simpleTypderifyの項目の重複定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_RESTRICT_CONTENT_CONFLICT = 6132;

		///<summary>E-GA-035
		///制約型の単純型派生元の基本型に制約が適用される場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_RESTRICT_SIMPLE_CONFLICT = 6133;

		///<summary>E-CA-045
		///単一型内容定義：制約型判定基底型不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPCONT_RESTRICT_SIMPLEBASE_UNSOLVED = 6134;

		///<summary>E-CA-033
		///単一型定義：基底型指定の指定比不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_BASETYPE_ILLEGAL = 6135;

		///<summary>E-GA-040
		///単一型定義単一型どちらにも含まれてない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_BUILTIN_TYPE_UNDEFINED = 6136;

		///<summary>E-CA-050
		///単一型定義：(base1)派生関係自体に循環
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_CIRCULAR_REF = 6137;

		///<summary>E-CA-046
		///単一型定義：単一型内容指定デフォルト以外の場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_CONTENT_CONFLICT = 6138;

		///<summary>E-CA-052
		///単一型定義：final属性値過去継承元が不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_FINAL_ILLEGAL = 6139;

		///<summary>E-CA-053
		///単一型定義：final属性
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_FINAL_LIST_DERIVED = 6140;

		///<summary>E-CA-054
		///単一型定義：のfinal属性で restriction が指定された
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_FINAL_RESTRICTION_DERIVED = 6141;

		/// <summary> E-CA-055
		///単一型定義：のfinal属性で基本型と基本型が派生される前に組合せ定義がunion
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_FINAL_UNION_DERIVED = 6142;

		/// <summary> E-CA-050
		///list要素内の単一型定義定義自体がlistに派生される場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_CONTENT_CONFLICT = 6143;

		///<summary>E-CA-197
		///単一型定義：list内容定義でfaset要素
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_FACET_ILLEGAL = 6144;

		///<summary>E-CA-063
		///単一型定義：単一型定義の中、listの型定義定義中のitemType属性が出現
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_ITEMTYPE_CONFLICT = 6145;

		///<summary>E-CA-064
		///単一型定義：listで定義されたitemType属性に基本型不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_ITEMTYPE_VALIDATE_ILLEGAL = 6146;

		///<summary>E-CA-056
		///単一型定義：listで定義された単一型及びitemTypeが出現しない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_NEEDS_ITEM_OR_SIMPLE = 6147;

		///<summary>E-CA-051
		///単一型定義：単一型定義の中にlistの型定義定義中のitemType属性が存在
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_SIMPLETYPE_CONFLICT = 6148;

		///<summary>E-GA-034
		///単一型定義：単一型定義の組合せ定義の中でunlistablauの型が指定された場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_UNLISTABLE = 6149;

		///<summary>E-GA-035
		///単一型定義：基底型（list) listで定義された単一型に不正な基底型指定
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_UNLISTABLE_LIST = 6150;

		///<summary>E-CA-065
		///単一型定義：単一型定義でリストコンテンツ
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_LIST_UNLISTABLE_UNION = 6151;

		///<summary>
		///単一型定義：名称空間なし 単一型名称が見つけられない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_NCNAME_UNSOLVED = 6152;

		///<summary>E-CA-045
		///単一型定義：基本型がない場合
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_NEEDS_CONTENT = 6153;

		///<summary>E-CA-002
		///単一型定義：name属性を未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_NEEDS_NAME = 6154;

		///<summary>E-CA-045
		///定義単一型エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_QNAME_UNSOLVED = 6155;

		///<summary>E-CA-145
		///単一型定義派生制約base不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_BASE_CONFLICT = 6156;

		/// <summary> E-CA-089
		///単一型定義：単一型定義：派生される基本型の制約エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_CONTENT_CONFLICT = 6157;

		///<summary>E-CA-211
		///単一型定義：制約値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_FACET_ILLEGAL = 6158;

		///<summary>E-GA-050
		///単一型定義：制約値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_FACET_MULTIPLE_DEFINE = 6159;

		///<summary>E-CA-210
		///ex単一型定義の制約フェット
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_NEEDS_BASE_OR_SIMPLE = 6160;

		///<summary>E-CA-046
		///単一型定義：単一型が未検出・基本型が未検出
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_SIMPLETYPE_CONFLICT = 6161;

		///<summary>E-GA-130
		///単一型定義：制約条件が可能制約不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_RESTRICT_UNRESTRICTABLE = 6162;

		///<summary>E-CA-148
		///単一型定義：不等制約の順序不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_FACET_ILLEGAL = 6163;

		///<summary>E-CA-201
		///単一型定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_MEMBER_CONFLICT_NCNAME = 6164;

		///<summary>E-CA-199
		///単一型
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_MEMBER_CONFLICT_QNAME = 6165;

		///<summary>E-CA-050
		///単一型定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_NEEDS_MEMBER_OR_SIMPLE = 6166;

		///<summary>E-CA-050
		///単一型定義：union組合せ不正 unionで無効な型が指定された
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_UNUNIONABLE = 6167;

		///<summary>E-GA-035
		///単一型定義union組合せ不正基底型の不正チェック
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_SIMPLE_UNION_UNUNIONABLE_UNION = 6168;

		///<summary>E-GA-129
		///単一型定義：フェット制約不正totalDigits制約値が親の制約値から汎用した
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_TOTALDIG_GREATER_THAN_PARENTS_TOTALDIG = 6169;

		///<summary>E-GA-045
		///単一型定義：基底型が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_TYPDEF_NCNAME_UNSOLVED = 6170;

		///<summary>E-CA-062
		///単一型定義：基底型が未定義
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_TYPDEF_QNAME_UNSOLVED = 6171;

		///<summary>E-GA-065
		///単一型定義：「顔と役割」制約値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_TYPE_OF_FACETS_VALUE_ILLEGAL = 6172;

		///<summary>E-GA-034
		///単一型定義：多重定義された方式値が一致しない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_UNIONDATA_DISAGREEMENT_EACH_DATA_TYPE = 6173;

		///<summary>E-GA-042
		///単一型定義オーバーフロー変換
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_VALUE_OVERFLOW_OR_NOT_CONVERT_ILLEGAL2 = 6174;

		///<summary>E-GA-050
		///単一型定義：derive基本型定義制約値エラー
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WHITESPACE_CHANGE_IMPOSSIBLE = 6175;

		///<summary>E-GA-070
		///単一型定義ホワイトスペースにより削除削除
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WHITESPACE_MEMBERSHIP_ILLEGAL_OF_COLLAPSE = 6176;

		///<summary>E-GA-069
		///単一型定義ホワイトスペースを処理置換
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WHITESPACE_MEMBERSHIP_ILLEGAL_OF_REPLACE = 6177;

		///<summary>E-GA-200
		///単一型定義スペースの制約値不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WHITESPACE_VALUE_ILLEGAL = 6178;

		///<summary>E-GA-126
		///単一型定義：anyタイプの満たされるの処理制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WILDCARD_ANY_CONFLICT = 6179;

		///<summary>E-CA-074
		///単一型定義wildcard属性不正
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WILDCARD_ATTR_ILLEGAL = 6180;

		///<summary>E-CA-202
		///単一型定義：otherタイプの満たされるの処理制約違反
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WILDCARD_OTHER_CONFLICT = 6181;

		///<summary>E-CA-075
		///単一型定義：skip、lax、strictのいずれかではない
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_WILDCARD_PROCCONT_ILLEGAL = 6182;

		/// <summary>
		/// Codes 6183 to 6185 are the setter counterparts of the getter codes at 5890 to 5892 and
		/// continue straight on from the wildcard block that ends at 6182. Because every value here
		/// is a compile-time const, a caller's build keeps the literal number. Changing a value
		/// therefore takes effect in another assembly only after that assembly is rebuilt.
		/// </summary>
		public const short IDS_SCHEMA_SETITEMTYPE_ERROR = 6183;
		/// <summary>
		/// The member type setter code is 6184.
		/// </summary>
		public const short IDS_SCHEMA_SETMEMBERTYPE_ERROR = 6184;
		/// <summary>
		/// The primitive type setter code is 6185.
		/// </summary>
		public const short IDS_SCHEMA_SETPRMITIVETYPE_ERROR = 6185;
		/// <summary>
		/// Validation codes run from 6186 to 6245 and are not in alphabetical order. Check each new
		/// number against this whole run.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_ANYURI_GENERATION_RULE = 6186;
		/// <summary>
		/// Facets-invalid 6187 is distinct from the parse facet code 6038.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_FACETS_INVALID = 6187;
		/// <summary>
		/// The generation rule code 6188 pairs with anyURI 6186.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_GENERATION_RULE = 6188;
		/// <summary>
		/// The language code 6189 is separate from the DTD language codes.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_LANGUAGE_ILLEGAL = 6189;
		/// <summary>
		/// The byte array code 6190 closes the schema validation subgroup, 6186 to 6190. From 6191
		/// the names use the shorter prefix without SCHEMA_.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_MISTAKE_BYTE_ARRAY = 6190;
		/// <summary>
		/// The abstract element code 6191 opens the general validation codes.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_ABSTRACT_ELEM_NOT_SPECIFIED_DIRECT = 6191;
		public const short IDS_VALIDATION_ERROR_ATTR_SKIP_OR_LAX = 6192;
		public const short IDS_VALIDATION_ERROR_ATTR_VALUE_ILLEGAL = 6193;
		public const short IDS_VALIDATION_ERROR_ATTS_CANNOT_SPECIFIED_FOR_SIMPLETYPE = 6194;
		public const short IDS_VALIDATION_ERROR_ATTS_NOT_SPECIFIED_FOR_ATTRDECL = 6195;
		public const short IDS_VALIDATION_ERROR_ATTS_NOT_SPECIFIED_REQUIRED_ATTRDECL = 6196;
		public const short IDS_VALIDATION_ERROR_ATTS_VALUE_NOT_EQUAL_FIXED = 6197;
		/// <summary>
		/// The character and empty element codes are 6198 and 6199.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_CHARACTERS_NOT_SPACE_BY_ELEMENTONLY = 6198;
		public const short IDS_VALIDATION_ERROR_ELEM_EMPTY_ELEMENT_ILLEGAL = 6199;
		public const short IDS_VALIDATION_ERROR_ELEM_NEST_ILLEGAL = 6200;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_APPEAR_END_OF_SEQUENCE = 6201;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_FOUND_ILLEGAL = 6202;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_FOUND_OF_WILDCARD = 6203;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_ORDER_OF_SEQUENCE = 6204;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_SIMPLETYPE = 6205;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_SPECIFIED_EMPTYGROUP_OF_CHOICE = 6206;
		public const short IDS_VALIDATION_ERROR_ELEM_NOT_SPECIFIED_ONLYONE_OF_ALL = 6207;
		/// <summary>
		/// The occurs codes 6208 to 6214 run greater-than first, then less-than. Within each half
		/// the order is choice, element declaration, sequence, with wildcard appearing only in the
		/// less-than half.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_GREATER_THAN_CHOICE_MAXOCCURS = 6208;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_GREATER_THAN_ELEMDECL_MAXOCCURS = 6209;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_GREATER_THAN_SEQUENCE_MAXOCCURS = 6210;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_LESS_THAN_CHOICE_MINOCCURS = 6211;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_LESS_THAN_ELEMDECL_MINOCCURS = 6212;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_LESS_THAN_SEQUENCE_MINOCCURS = 6213;
		public const short IDS_VALIDATION_ERROR_ELEM_OCCURS_LESS_THAN_WILDCARD_MINOCCURS = 6214;
		public const short IDS_VALIDATION_ERROR_ELEM_OF_ALL_APPEAR_TOO_MUCH = 6215;
		public const short IDS_VALIDATION_ERROR_ELEM_SKIP_OR_LAX = 6216;
		public const short IDS_VALIDATION_ERROR_ELEM_VALUE_ILLEGAL = 6217;
		public const short IDS_VALIDATION_ERROR_ELEM_VALUE_NOT_EQUAL_FIXED = 6218;
		/// <summary>
		/// Entity-name-not-defined 6219 has a DTD counterpart at 4629. The two are distinct codes.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_ENTITY_NAME_NOT_DEFINED = 6219;
		/// <summary>
		/// This ID-already-exists code is 6220. It is a separate value from the DTD validity code
		/// of the same name at 4623, so handlers that must treat both the same way have to test
		/// both numbers.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_ID_ALREADY_EXISTS = 6220;
		public const short IDS_VALIDATION_ERROR_IDENT_COMP_ILLEGAL = 6221;
		public const short IDS_VALIDATION_ERROR_IDENT_KEYREF_REFER_ILLEGAL = 6222;
		public const short IDS_VALIDATION_ERROR_IDENT_NIL_ILLEGAL = 6223;
		public const short IDS_VALIDATION_ERROR_IDENT_NODE_MULTI = 6224;
		public const short IDS_VALIDATION_ERROR_IDENT_NODE_OF_KEY_NOT_FOUND = 6225;
		public const short IDS_VALIDATION_ERROR_IDENT_VALUE_NOT_UNIQUE = 6226;
		/// <summary>
		/// The IDREF mismatch code 6227 likewise has a DTD twin at 4627. Keep the two separate when
		/// mapping codes to messages.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_IDREF_UNMATCHED = 6227;
		public const short IDS_VALIDATION_ERROR_NAMESPACEURI_NOT_SETTING_ILLEGAL = 6228;
		/// <summary>
		/// The nil attribute codes take 6229 to 6232 with no gap.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_NILATTR_CONTENT_ILLEGAL = 6229;
		public const short IDS_VALIDATION_ERROR_NILATTR_INDISPENSABLE_NILLABLE_TRUE = 6230;
		public const short IDS_VALIDATION_ERROR_NILATTR_VALUE_ILLEGAL = 6231;
		public const short IDS_VALIDATION_ERROR_NILATTR_VALUECONSTRAINT_FIXED_ILLEGAL = 6232;
		/// <summary>
		/// The notation attribute code 6233 pairs with the DTD code 4632. The one-ID-per-element
		/// code 6234 pairs with 4625.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_NOTATION_ATTRIBUTE = 6233;
		public const short IDS_VALIDATION_ERROR_ONE_ID_PER_ELEMENT_TYPE = 6234;
		/// <summary>
		/// Prefix-not-declared 6235 in validation is separate from the namespace code 4804.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_PREFIX_NOT_DECLARED_IN_NAMESPACE = 6235;
		/// <summary>
		/// The root codes 6236 and 6237 precede the schema attribute and file codes.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_ROOT_SCCOMP_NOT_FOUND = 6236;
		public const short IDS_VALIDATION_ERROR_ROOTELEM_SCLOC_AND_NONSSCLOC_ABSENT_ILLEGAL = 6237;
		public const short IDS_VALIDATION_ERROR_SCHEMAATTR_ILLEGAL = 6238;
		/// <summary>
		/// Both schema-file-not-found codes, 6239 and 6240, stay in the validation range.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_SCHEMAFILE_NOT_FOUND = 6239;
		public const short IDS_VALIDATION_ERROR_SCHEMAFILE_NOT_FOUND_FOR_PROPERTY = 6240;
		public const short IDS_VALIDATION_ERROR_SCLOC_VALUE_ILLEGAL = 6241;
		/// <summary>
		/// The type attribute codes 6242 to 6244 are contiguous.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_TYPEATTR_AJUST_TYPEDEF_NOT_FOUND = 6242;
		/// <summary>
		/// The type attribute same-or-derived code is 6243.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_TYPEATTR_AND_TYPEDEF_IS_SAME_OR_DERIVED = 6243;
		/// <summary>
		/// The prohibited derivation method code is 6244.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_TYPEATTR_PROHIBITED_DERIVATION_METHOD = 6244;
		/// <summary>
		/// 6245 is the last code in the validation run. The target-namespace code that follows,
		/// 6246, leads into the 6246 to 6248 group.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_VALID_WITHOUT_SCHEMA = 6245;
		/// <summary>
		/// 6246 pairs with the duplicate target namespace code 4508. The two numbers are far apart,
		/// so look up both when handling target namespace errors.
		/// </summary>
		public const short IDS_SCHEMA_VALIDATION_ERROR_TARGETNMSPACE_ILLEGAL = 6246;
		/// <summary>
		/// Value 6248 comes right after the resource-exhaustion code 6247, which is declared in the
		/// attribute region. Together they fill 6246 to 6248 with no gap. Reuse neither number.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_FRACTIONDIG_GREATER_THAN_PARENTS_FRACTIONDIG = 6248;
		/// <summary>
		/// This code stands alone at 6400, which is 0x1900, well above the 6183 to 6248 validation
		/// run. Pick new validation numbers so they do not land on it.
		/// </summary>
		public const short IDS_VALIDATION_ERROR_SCHEMASOURCE_PROPERTY_VALUE_OR_TYPE_ILLEGAL = 6400;
		/// <summary>
		/// These message codes start at 32513, which is 0x7F01. That leaves them only 254 below
		/// short.MaxValue (32767). Any code added above them must stay at or below that limit, or
		/// the const declaration will not compile.
		/// </summary>
		public const short IDS_MESSAGE_LINE = 32513;
		/// <summary>
		/// Column 32514 follows line 32513.
		/// </summary>
		public const short IDS_MESSAGE_COLUMN = 32514;
		/// <summary>
		/// Find-error 32515 ends the message trio.
		/// </summary>
		public const short IDS_MESSAGE_FIND_ERROR = 32515;
		/// <summary>
		/// The enumeration QName code takes the next value after the message codes, 32516. Its
		/// value is not placed next to the other ENUMERATION_NOT_* codes (6022 to 6030). Look it up
		/// by name, not by searching that numeric run.
		/// </summary>
		public const short IDS_SCHEMA_PARSE_ERROR_ENUMERATION_NOT_QNAME = 32516;

		#endregion
	}
}
