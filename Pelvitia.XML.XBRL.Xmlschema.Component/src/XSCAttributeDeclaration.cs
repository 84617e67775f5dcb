using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    using Pelvitia.XML.XBRL.Xmlschema.Util;
	
	/// <summary> 属性(<code>attribute</code>)を定義しています。
	/// </summary>
	public class XSCAttributeDeclaration:XSCAbstractSchemaComponent
	{
		private void  InitBlock()
		{
			// A new declaration starts with NONE (3), meaning no default or fixed value.
			this.m_constrainttype = NONE;
		}
		/// <summary>インスタンスが属するスキーマ
		/// </summary>
		private XSCSchema m_root;
		/// <summary>Parentプロパティの内容を保持します。
		/// </summary>
        private XMLSchemaComponent m_parent;
		
		/// <summary>属性名
		/// </summary>
		private System.String m_name;
		
		/// <summary>名前空間のURIの番号
		/// </summary>
		private int m_namespaceURI;
		
		/// <summary>単純な型
		/// </summary>
		private XSCSimpleTypeDefinition m_simpleType;
		
		/// <summary>属性の使用範囲
		/// </summary>
		private XMLSchemaComponent m_scope;
		
		/// <summary>値の制約の種類
		/// </summary>
		private int m_constrainttype;
		
		/// <summary>値の制約で利用する値
		/// </summary>
        private XSQName m_constraintvalue;
		
		/// <summary>アノテーション
		/// </summary>
		private XSCAnnotation m_annotation;

        protected internal XSCSchema Root
        {
            get { return m_root; }
            set { this.m_root = value; }
        }
        /// <summary> Parentの値を設定します（XMLSchemaComponent）
        /// </summary>
        protected internal XMLSchemaComponent Parent
        {
            set { this.m_parent = value; }
            get { return m_parent; }
        }
		
		/// <summary>指定された属性を使用して <code>XSCAttributeDeclaration</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		internal XSCAttributeDeclaration(NamespaceNameList namespaceNames):this((XSCSchema) null, (XMLSchemaComponent) null, namespaceNames)
		{
		}
		
		/// <summary>指定された属性を使用して <code>XSCAttributeDeclaration</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="root">インスタンスが属するスキーマ。
		/// </param>
		/// <param name="parent">インスタンスの親要素。
		/// </param>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		internal XSCAttributeDeclaration(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			m_root = root;
			m_parent = parent;
		}
		
		/// <summary>属性名を設定します。
		/// </summary>
		/// <param name="name">
		/// </param>
		internal void  setName(System.String name)
		{
			this.m_name = name;
		}
		
		/// <summary>属性名を取得します。
		/// </summary>
		/// <returns> </returns>
		public System.String getName()
		{
			return m_name;
		}
		
		/// <summary>名前空間のURIを設定します。
		/// </summary>
		/// <param name="namespaceURI">
		/// </param>
		internal void  setTargetNamespace(System.String namespaceURI)
		{
			// Only the number for the namespace is stored; getTargetNamespace looks the URI up
			// again in the same shared list.
			this.m_namespaceURI = namespaceNameList.intern(namespaceURI);
		}
		
		/// <summary>名前空間のURIを取得します。
		/// </summary>
		/// <returns> 名前空間のURI
		/// </returns>
		public System.String getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}
		
		/// <summary>型を設定します。
		/// </summary>
		/// <param name="typedefinition">型
		/// </param>
		internal void  setTypeDefinition(XSCSimpleTypeDefinition typedefinition)
		{
			this.m_simpleType = typedefinition;
		}
		
		/// <summary>型を取得します。
		/// </summary>
		/// <returns> 型
		/// </returns>
		public XSCSimpleTypeDefinition getTypeDefinition()
		{
			return m_simpleType;
		}
		
		/// <summary>属性のスコープを設定します。
		/// </summary>
		/// <param name="scope">属性のスコープ
		/// </param>
		internal void  setScope(XMLSchemaComponent scope)
		{
			this.m_scope = scope;
		}
		
		/// <summary> 属性のスコープを取得します。
		/// </summary>
		/// <returns> 属性のスコープ
		/// </returns>
		public XMLSchemaComponent getScope()
		{
			return m_scope;
		}
		
		/// <summary> 値の制約を文字列表記で設定します。
		/// </summary>
		/// <param name="value_Renamed">値の制約にする値
		/// </param>
		internal void  setValueConstraintString(XSQName value_Renamed)
		{
			this.m_constraintvalue = value_Renamed;
		}
		
		/// <summary>値の制約で利用する値を取得します。
        /// XMLSchema指定時はqnameValue
		/// </summary>
		/// <returns> 値の制約で利用する値
		/// </returns>
		public BaseTypeDependValue getValueConstraintValue()
		{
			// Without a value or a type there is nothing to evaluate, so null is returned.
			if (this.m_constraintvalue == null || this.m_simpleType == null)
			{
				return null;
			}
			else
			{
				BaseTypeDependValue value_Renamed;
				try
				{
					value_Renamed = this.m_simpleType.evaluateString(m_constraintvalue);
				}
				catch (XMLSchemaException)
				{
					XSCEnumeration enumeration = new XSCEnumeration();
					enumeration.setValue(m_constraintvalue.QualifiedName);
					enumeration.setValueType(1);
					value_Renamed = enumeration;
				}
				return value_Renamed;
			}
		}
		
		/// <summary> この宣言の値の制約に使われる文字列値を取得します。
		/// </summary>
		/// <returns> 値の制約で利用する値。
		/// </returns>
		public System.String getValueConstraintString()
		{
			if (m_constraintvalue == null)
			{
				return null;
			}
			else
			{
				return m_constraintvalue.QualifiedName;
			}
		}
		
		/// <summary> 値の制約の種類を設定します。
		/// </summary>
		/// <param name="constraint">値の制約の種類
		/// </param>
		internal void  setValueConstraintType(int constraint)
		{
			this.m_constrainttype = constraint;
		}
		
		/// <summary>値の制約の種類を取得します。
		/// </summary>
		/// <returns> 値の制約の種類
		/// </returns>
		public int getValueConstraintType()
		{
			return m_constrainttype;
		}
		
		/// <summary>値の制約を定義します。
		/// </summary>
		/// <param name="constraint">値の制約の種類
		/// </param>
		/// <param name="value_Renamed">値の制約
		/// </param>
		internal void  setValueConstraint(int constraint, XSQName value_Renamed)
		{
			// The value is stored before the type; neither setter checks that the two match.
			setValueConstraintString(value_Renamed);
			setValueConstraintType(constraint);
		}
		
		/// <summary>アノテーションを定義します。
		/// </summary>
		/// <param name="annotation">アノテーション
		/// </param>
		internal void  setAnnotation(XSCAnnotation annotation)
		{
			this.m_annotation = annotation;
		}
		
		/// <summary>アノテーションを取得します。
		/// </summary>
		/// <returns> アノテーション
		/// </returns>
		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}
		
		/// <summary> <code>XSCAttributeDeclaration</code> クラスのインスタンスをクローンします。
		/// </summary>
		/// <param name="attrDecl">複製対象
		/// </param>
		internal void  Clone(XSCAttributeDeclaration attrDecl)
		{
			this.m_name = attrDecl.m_name;
			this.m_namespaceURI = attrDecl.m_namespaceURI;
			// The type, scope, annotation and constraint value are shared with the source, not
			// copied.
			this.m_simpleType = attrDecl.m_simpleType;
			this.m_scope = attrDecl.m_scope;
			this.m_annotation = attrDecl.m_annotation;
			this.m_root = attrDecl.m_root;
			this.m_parent = attrDecl.m_parent;
            this.m_constraintvalue = attrDecl.m_constraintvalue;
            this.m_constrainttype = attrDecl.m_constrainttype;
		}
		
		/// <summary>値の制約の種類「なし」を表す定数
		/// </summary>
		public const int NONE = 3;
		public const int VC_NONE = NONE;
		public const int VC_DEFAULT = DEFAULT;
		public const int VC_FIXED = FIXED;
		/// <summary>値の制約の種類「デフォルトあり」を表す定数
		/// </summary>
		public const int DEFAULT = 1;
		/// <summary>値の制約の種類「固定あり」を表す定数
		/// </summary>
		public const int FIXED = 2;
	}
}
