using System;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// RegisteredArcroleの実装クラスです。
	/// </summary>
	public class RegisteredArcroleImpl : RegisteredDataImpl, RegisteredArcrole
	{
		/// <summary>
		/// サイクルに対する制限は存在しません。
		/// Cyclesの値が Any: 制限なし です。
		/// </summary>
		public const string CYCLE_TYPE_ANY = "any";

		/// <summary>
		/// サイクルが発生する場合は無向グラフになります。
		/// Cyclesの値が Undirected: 無向グラフ です。
		/// </summary>
		public const string CYCLE_TYPE_UNDIRECTED = "undirected";
				
		/// <summary>
		/// サイクルは許可されません。
		/// Cyclesの値が None: 循環無し です。
		/// </summary>
		public const string CYCLE_TYPE_NONE = "none";

		/// <summary>
		/// Sourceが使用されるかどうか
		/// usage="optional"
		/// </summary>
		public const string USE_TYPE_OPTIONAL = "optional";

		/// <summary>
		/// Sourceが使用されなければならないかどうか
		/// usage="required"
		/// </summary>
		public const string USE_TYPE_REQUIRED = "required";
		
		/// <summary>
		/// Sourceが使用されないかどうか
		/// usage="prohibited"
		/// </summary>
		public const string USE_TYPE_PROHIBITED = "prohibited";

		/// <summary>
		/// The cycle default is any, and both abstract settings default to optional.
		/// </summary>
		private LRRAttributeListImpl attributeList = new LRRAttributeListImpl();
		private short cyclesAllowed = RegisteredArcrole_Fields.LRR_CYCLESALLOWED_ANY;
		private short sourceAbstract = RegisteredArcrole_Fields.LRR_ABSTRACT_OPTIONAL;
		private short targetAbstract = RegisteredArcrole_Fields.LRR_ABSTRACT_OPTIONAL;

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public RegisteredArcroleImpl()
		{
			// This marks the object as an arcrole for the base class, overriding the role default
			// set by the RegisteredDataImpl field initializer.
			RoleType = RegisteredData_Fields.LRR_ROLE_TYPE_ARCROLE;
		}

		///<summary>属性を追加します。<br /></summary>
		///<param name="namespaceURI">属性が定義されているスキーマ文書の名前空間URI。</param>
		///<param name="use">指定された時、その属性値が属性宣言まで表現されるか場合、
		///<ul>
		///<li>optional は、属性の値が属性から派生するか (特定の値をもつ場合は属性から派生します)。</li>
		///<li>required は、属性の値が (任意) 属性から派生しなければなりません。</li>
		///<li>prohibited は、属性値が属性から派生してはならないことを意味します。</li>
		///</ul></param>
		///<param name="ncName">宣言済みのXML属性名。</param>
		public virtual void addAttribute(string namespaceURI, string use, string ncName) 
		{
			LRRAttributeImpl data = new LRRAttributeImpl();
			data.NamespaceURI = namespaceURI;
			data.NCName = ncName;
			// use is passed as a raw string, so its conversion is left to LRRAttributeImpl.setUse.
			data.setUse(use);
			attributeList.add(data);
		}

		///<summary>アーク役割が使われることによって形成されるサイクルの許可種別を返します。</summary>
		///<value>LRR_CYCLESALLOWED_ANY、LRR_CYCLESALLOWED_NONE、LRR_CYCLESALLOWED_UNDIRECTED のいずれか。</value>
		public virtual short CyclesAllowed
		{
			get
			{
				return cyclesAllowed;
			}
			set
			{
				cyclesAllowed = value;
			}
		}

		///<summary>Allowed Cycles の値を指定することができます。指定できる値は any、undirected or other のいずれかです。</summary>
		///<param name="value_Renamed">Allowed Cyclesの値。</param>
		public virtual void setCyclesAllowed(string value_Renamed)
		{
			// Matching is case-sensitive. "none", null and any unknown or misspelled value all
			// become NONE, the most restrictive setting.
			if (CYCLE_TYPE_ANY.Equals(value_Renamed))
			{
				cyclesAllowed = RegisteredArcrole_Fields.LRR_CYCLESALLOWED_ANY;
			}
			else if (CYCLE_TYPE_UNDIRECTED.Equals(value_Renamed))
			{
				cyclesAllowed = RegisteredArcrole_Fields.LRR_CYCLESALLOWED_UNDIRECTED;
			}
			else
			{
				cyclesAllowed = RegisteredArcrole_Fields.LRR_CYCLESALLOWED_NONE;
			}
		}

		private short getUseType(string value_Renamed)
		{
			// Only exact "optional" and "required" are recognised. Everything else, including
			// null, maps to PROHIBITED.
			if (USE_TYPE_OPTIONAL.Equals(value_Renamed))
			{
				return RegisteredArcrole_Fields.LRR_ABSTRACT_OPTIONAL;
			}
			else if (USE_TYPE_REQUIRED.Equals(value_Renamed))
			{
				return RegisteredArcrole_Fields.LRR_ABSTRACT_REQUIRED;
			}
			else
			{
				return RegisteredArcrole_Fields.LRR_ABSTRACT_PROHIBITED;
			}
		}

		///<summary>アーク開始要素に指定できる属性を返します。</summary>
		///<value>Source 属性が使われるかどうか。</value>
		public virtual short SourceAbstract
		{
			get
			{
				return sourceAbstract;
			}
			set
			{
				sourceAbstract = value;
			}
		}

		///<summary>source の属性は required,prohibited,optional のいずれかの値を指定することができます。</summary>
		///<param name="value_Renamed">required, prohibited, optional。</param>
		public virtual void setSourceAbstract(string value_Renamed)
		{
			sourceAbstract = getUseType(value_Renamed);
		}

		///<summary>アーク終了要素に指定できる属性を返します。</summary>
		///<value>終点要素で Source 属性が使われるかどうか。</value>
		public virtual short TargetAbstract
		{
			get
			{
				return targetAbstract;
			}
			set
			{
				targetAbstract = value;
			}
		}

		///<summary>targetの属性は required,prohibited,optional のいずれかの値を指定することができます。</summary>
		///<param name="value_Renamed">required, prohibited, optional。</param>
		public virtual void setTargetAbstract(string value_Renamed)
		{
			targetAbstract = getUseType(value_Renamed);
		}

		///<summary>登録された属性のリストを返します。</summary>
		///<value>登録された属性のリスト。</value>
		public virtual LRRAttributeList Attributes
		{
			get
			{
				return attributeList;
			}
		}

		///<summary>半順序のアーク役割URIを返します。</summary>
		///<value>半順序のアーク役割URI。</value>
		public virtual string RegisterdArcroleURI
		{
			get
			{
				// This shares storage with RoleURI. RegisteredArcroleListImpl indexes on this
				// value, so changing RoleURI after add leaves the index stale.
				return RoleURI;
			}
		}
	}
}
