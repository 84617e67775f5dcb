/*
 * Holds one registry entry: a role URI, a role-or-arcrole kind code, a status code, dates, flags,
 * and four owned lists of requirement, definition, usage and validation data. The methods that
 * take an XML fragment or a name pair wrap it in the matching Impl object and append it to its
 * list. The list properties return that same live list, so callers see entries added later.
 * setStatus maps status text to a RegisteredData_Fields code. isUsedOn scans the usage list and
 * treats a null argument as a wildcard.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// RegisteredDataの実装クラスです。
	/// </summary>
	public class RegisteredDataImpl : RegisteredData
	{
		/// <summary>
		/// 新規コンテンツが仕様の最終確認のために提出された時点を表現する文字列です。
		/// PWD状態は、作業草案であり、仕様としてのステータスは未確定です。
		/// </summary>
		public const string STATUS_PWD = "PWD";

		/// <summary>
		/// コンテンツの候補について最終の審査を行うために、仕様案が公開された時点を表現する文字列です。
		/// CR状態は、提案された勧告の候補 (CR) であり、仕様としてのステータスは未確定です。
		/// </summary>
		public const string STATUS_CR = "CR";

		/// <summary>
		/// 仕様とコンテンツが勧告に昇格した時点を表現する文字列です。
		/// REC状態は、新たなコンテンツの確定であり、勧告案に対し規定の賛意を得た状態で、仕様としてのステータスは確定です。
		/// </summary>
		public const string STATUS_REC = "REC";

		/// <summary>
		/// 未登録であることを示す文字列です。
		/// NIE(Not In Effect) 状態は、XBRLが規定するステータスではありません。
		/// </summary>
		public const string STATUS_NIE = "NIE";
		// Dummy. (IWD状態は、XBRL2.1では確定しません。)
		public const string STATUS_IWD = "IWD";

		/// <summary>
		/// Null until set. The role and arcrole list classes use this value, through their URI
		/// getters, as their Hashtable key, and Hashtable rejects a null key, so it must be set
		/// before such an entry is added to one of those lists.
		/// </summary>
		private string roleURI = null;
		/// <summary>
		/// Starts as the role code (0); RegisteredArcroleImpl replaces it with the arcrole code in
		/// its constructor.
		/// </summary>
		private short roleType = RegisteredData_Fields.LRR_ROLE_TYPE_ROLE;
		/// <summary>
		/// Starts as NIE (4) until Status or setStatus assigns a different code.
		/// </summary>
		private short status = RegisteredData_Fields.LRR_STATUS_NIE;
		private string versionDate = null;
		private string authoritativeHref = null; 
		/// <summary>
		/// The four lists are created once per instance and never replaced, so each list property
		/// returns the same object on every call.
		/// </summary>
		private LRRRequirementListImpl requirementList = new LRRRequirementListImpl();
		private LRRDefinitionListImpl definitionList = new LRRDefinitionListImpl();
		private LRRUsedOnListImpl lrrUsedOnList = new LRRUsedOnListImpl();
		/// <summary>
		/// Defaults to "2.1" until VersionOfXBRL is set.
		/// </summary>
		private string versionOfXBRL = "2.1";
		private string minimumEditionDate = null;
		private bool impactsTaxonomyValidation = false;
		private bool impactsInstanceValidation = false;
		private string conformanceSuiteURI = null;
		private LRRValidationListImpl validationList = new LRRValidationListImpl();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public RegisteredDataImpl()
		{
		}

		///<summary>登録するrole属性値を返します。</summary>
		///<value>role属性値です。</value>
		public virtual string RoleURI
		{
			get
			{
				return roleURI;
			}	
			set
			{
				roleURI = value;
			}
		}

		/// <summary>
		/// 登録するロール型 or アークロール型の種別を返します。
		/// </summary>
		/// <value>0 = ロール型, 1 = アーク役割型をセットします。</value>
		public virtual short RoleType
		{
			get
			{
				return roleType;
			}	
			set
			{
				roleType = value;
			}
		}

		///<summary>編集作業の状態を返します。</summary>
		///<value>REC,CR,PWD,NIE のいずれかの状態値。</value>
		public virtual short Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		/// <summary>
		/// REC,CR,PWD,NIE の状態値を数値に変換してセットします。
		/// </summary>
		/// <param name="statusStr">文字列の状態値。</param>
		public virtual void setStatus(string statusStr) 
		{
			// Matching is exact and case-sensitive. "REC" gives 0, "PWD" gives 2, "CR" gives 1 and
			// "IWD" gives 3, while "rec", null or any other text falls through to NIE (4).
			if (STATUS_REC.Equals(statusStr))
			{
				this.status = RegisteredData_Fields.LRR_STATUS_REC;
			}
			else if (STATUS_PWD.Equals(statusStr))
			{
				this.status = RegisteredData_Fields.LRR_STATUS_PWD;
			}
			else if (STATUS_CR.Equals(statusStr))
			{
				this.status = RegisteredData_Fields.LRR_STATUS_CR;
			}
			else if (STATUS_IWD.Equals(statusStr))
			{
				this.status = RegisteredData_Fields.LRR_STATUS_IWD;
			}
			else 
			{
				this.status = RegisteredData_Fields.LRR_STATUS_NIE;
			}
		}

		///<summary>編集作業を行った日を返します。</summary>
		///<value>編集作業を行った日付</value>
		public virtual string VersionDate
		{
			get
			{
				return versionDate;
			}
			set
			{
				versionDate = value;
			}
		}

		///<summary>参照に設定されている値を返します。</summary>
		///<value>参照に設定されている値です。</value>
		public virtual string AuthoritativeHref
		{
			get
			{
				return authoritativeHref;
			}
			set
			{
				authoritativeHref = value;
			}
		} 
			
		///<summary>作業事項の要求を追加します。</summary>
		///<param name="req">編集作業で必須の作業事項を表現したツリー構造の修正文書 XML 文書。</param>
		///<param name="lang">編集作業の言語を表現する値。</param>
		public virtual void addRequirement(XmlDocumentFragment req, string lang)
		{
			// Each call appends a new entry, even when the same fragment and language were added
			// before.
			LRRRequirementImpl data = new LRRRequirementImpl(req, lang);
			requirementList.add(data);
		}

		///<summary>登録されている要件情報のリストを返します。</summary>
		///<value>要件情報のリスト。</value>
		public virtual LRRRequirementList Requirements
		{
			get
			{
				return requirementList;
			}
		}

		///<summary>定義情報を追加します。</summary>
		///<param name="def">編集作業で必須の作業事項を表現したツリー構造の修正文書 XML 文書。</param>
		///<param name="lang">編集作業の言語を表現する値。</param>
		public virtual void addDefinition(XmlDocumentFragment def, string lang) 
		{
			// As with requirements, the definition list keeps every call's entry, so repeated
			// calls produce repeated entries.
			LRRDefinitionImpl data = new LRRDefinitionImpl(def, lang);
			definitionList.add(data);
		}

		///<summary>登録されている定義情報のリストを返します。</summary>
		///<value>定義情報のリスト。</value>
		public virtual LRRDefinitionList Definitions
		{
			get
			{
				return definitionList;
			}
		}

		///<summary>使用XBRL要素の名前空間URIとXMLスキーマ要素名を指定します。</summary>
		///<param name="nsuri">許可される要素が定義されているスキーマ文書の名前空間URI。</param>
		///<param name="local">宣言済みのXMLスキーマ要素名。<br />XBRL要素を記述できるXHTML要素名は、以下の値を使用してください。
		///<ul>
		///<li>要素の適用先に"XMLスキーマ要素である"場合、標準のXMLスキーマ要素名を指定してください。</li>
		///<li>要素の適用先に"XBRL 2.1のインスタンス文書要素である"場合、"xbrli:"を指定してください。</li>
		///<li>要素の適用先に"XBRL 2.1のタクソノミスキーマ要素である"場合、"xbrl:"を指定してください。</li>
		///<li>要素の適用先に"XBRL 2.1のリンクベース文書要素である"場合、"link:"を指定してください。</li>
		///<li>要素の適用先に"XBRLディメンション仕様の定義済み要素である"場合、"xbrldi:"を指定してください。</li>
		///</ul></param>
		public virtual void setElementsAllowedOn(string nsuri, string local) 
		{
			// Despite the set prefix, this appends: two calls leave two usage entries rather than
			// replacing the first.
			LRRUsedOnImpl data = new LRRUsedOnImpl(nsuri, local);
			lrrUsedOnList.add(data);
		}

		/// <summary>
		/// 本技術勧告を満たす文書で使用することができるロール型やアークロール型の要素名を返します。
		/// </summary>
		/// <value>Pelvitia.XML.XBRL.LRR.LRRUsedOnを含むリスト。</value> 
		public virtual LRRUsedOnList ElementsAllowedOn
		{
			get
			{
				return lrrUsedOnList;
			}
		}

		///<summary>XBRL仕様のバージョンを返します。</summary>
		///<value>XBRL仕様のバージョン。</value>
		public virtual string VersionOfXBRL
		{
			get
			{
				return versionOfXBRL;
			}
			set
			{
				versionOfXBRL = value;
			}
		}

		///<summary>最新のタクソノミ編集定義の編集日を返します。</summary>
		///<value>最新のタクソノミ編集定義の編集日。</value>
		public virtual string MinimumEditionDate
		{
			get
			{
				return minimumEditionDate;
			}
			set
			{
				minimumEditionDate = value;
			}
		}

		///<summary>影響するタクソノミを返します。</summary>
		///<value>影響するタクソノミ。</value>
		public virtual bool ImpactsTaxonomyValidation
		{
			get
			{
				return impactsTaxonomyValidation;
			}
			set
			{
				impactsTaxonomyValidation = value;
			}
		}

		///<summary>影響を及ぼしているXBRLインスタンスを返します。</summary>
		///<value>影響を及ぼしているXBRLインスタンス。</value>
		public virtual bool ImpactsInstanceValidation
		{
			get
			{
				return impactsInstanceValidation;
			}
			set
			{
				impactsInstanceValidation = value;
			}
		}

		///<summary>適合性試験スイートの URI を返します。</summary>
		///<value>適合性試験スイートの URI。</value>
		public virtual string ConformanceSuiteURI
		{
			get
			{
				return conformanceSuiteURI;
			}
			set
			{
				conformanceSuiteURI = value;
			}
		}

		///<summary>検証で使用する属性、検証ルールを規定する属性や、変更したセマンティクスをタクソノミ機能の要素を追加します。</summary>
		///<param name="val">登録情報検証要素。</param>
		///<param name="lang">編集作業の言語を表現する値。</param>
		public virtual void setValidation(XmlDocumentFragment val, string lang)
		{
			// Also appends, like setElementsAllowedOn; earlier validation entries stay in the
			// list.
			LRRValidationImpl data = new LRRValidationImpl(val, lang);
			validationList.add(data);
		}

		///<summary>登録されている検証情報のリストを返します。</summary>
		///<value>検証情報のリスト。</value>
		public virtual LRRValidationList Validations
		{
			get
			{
				return validationList;
			}
		}

		///<summary>指定された要素名のローカル要素が登録されているか調べます。</summary>
		///<param name="namespaceURI">要素の適用先の名前空間URI。</param>
		///<param name="localName">要素の適用先のローカル要素名。</param>
		///<returns>指定された要素名のローカル要素が登録されている場合は true、登録されていない場合は false を返します。</returns>
		public virtual bool isUsedOn(string namespaceURI, string localName)
		{
			// A null argument matches any value for that part. isUsedOn(null, null) is therefore
			// true whenever at least one usage entry exists, and false on an empty list.
			LRRUsedOnList list = ElementsAllowedOn;
			for (int i = 0; i < list.size(); i++)
			{
				LRRUsedOn value_Renamed = list.get(i);
				// Example with one entry ("a", "b"): isUsedOn("a", null) is true, isUsedOn("x",
				// "b") is false. Equals is called on the stored value, so a stored null throws
				// when the matching argument is non-null.
				if ((namespaceURI == null || value_Renamed.NamespaceURI.Equals(namespaceURI)) && (localName == null || value_Renamed.LocalName.Equals(localName)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
