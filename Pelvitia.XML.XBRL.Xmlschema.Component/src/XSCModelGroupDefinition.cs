/*
 * Holds a named, reusable model group: its name, its target namespace, a single XSCModelGroup, an
 * annotation and a build-position code. The namespace is kept as an index into namespaceNameList,
 * not as a string. Root and Parent link the definition to its schema and its enclosing component.
 * Clone copies every field declared here into another instance without duplicating the group or
 * annotation it refers to.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>このクラスはスキーマコンポーネントの値を保持するためのクラスです。
	/// 次のスキーマコンポーネントを保持します。<br>
	/// ・ModelGroupDefinition
	/// 
	/// </summary>
	public class XSCModelGroupDefinition:XSCAbstractSchemaComponent
	{
		/// <summary> Build positions: 2 for a definition inside redefine, 3 for one built while the parser was in error.</summary>
		public const int REDEFINED = 2;
		public const int INTERNAL_ERROR = 3;
		/// <summary> Schemaプロパティを返す。</summary>
		internal XSCSchema Root
		{
			get
			{
				return m_root;
			}
			
			set
			{
				m_root = value;
			}
			
		}
		/// <summary> Parentプロパティを返す。</summary>
		internal XMLSchemaComponent Parent
		{
			get
			{
				return m_parent;
			}
			
			set
			{
				m_parent = value;
			}
			
		}
		private XSCSchema m_root;
		private XMLSchemaComponent m_parent;
		/// <summary>
		/// This is 0 after construction through InitBlock, and the constants above give the values
		/// 2 and 3.
		/// </summary>
		private int m_buildPosition;
		private string m_name;
		/// <summary>
		/// This holds an index into namespaceNameList, not the URI text.
		/// </summary>
		private int m_namespaceURI;
		private XSCModelGroup m_ModelGroup;
		private XSCAnnotation m_annotation;
		
		/// <summary> 名前空間リストを引数に持つコンストラクタ</summary>
		internal XSCModelGroupDefinition(NamespaceNameList namespaceNames):this(null, null, namespaceNames)
		{
		}
		
		/// <summary> Schemaインスタンスと親コンポーネントを引数に持つコンストラクタ</summary>
		/// <param name="root"> Schemaインスタンス
		/// 
		/// </param>
		internal XSCModelGroupDefinition(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			m_root = root;
			m_parent = parent;
		}
		
		/// <summary> Nameプロパティをセットする。</summary>
		internal  void  setName(string name)
		{
			m_name = name;
		}
		
		/// <summary> Nameプロパティを返す。</summary>
		public string getName()
		{
			return m_name;
		}
		
		/// <summary> targetNamespaceプロパティをセットする。</summary>
		internal  void  setTargetNamespace(string namespace_Renamed)
		{
			// This stores the index that namespaceNameList.intern returns, and getTargetNamespace
			// reads the string back from the list at that index.
			m_namespaceURI = namespaceNameList.intern(namespace_Renamed);
		}
		
		/// <summary> targetNamespaceプロパティを返す。</summary>
		public string getTargetNamespace()
		{
			// Before any setTargetNamespace call the index is still 0, so this returns whatever
			// entry sits at index 0 of the list.
			return namespaceNameList[m_namespaceURI];
		}
		
		/// <summary> ModelGroupプロパティをセットする。</summary>
		internal  void  setModelGroup(XSCModelGroup modelGroup)
		{
			m_ModelGroup = modelGroup;
		}
		
		/// <summary> ModelGroupプロパティを返す。</summary>
		public XSCModelGroup getModelGroup()
		{
			return m_ModelGroup;
		}
		
		/// <summary> Annotationプロパティを設定する。</summary>
		internal  void  setAnnotation(XSCAnnotation annotation)
		{
			m_annotation = annotation;
		}
		
		/// <summary> Annotationプロパティを返す。</summary>
		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}
		
		internal int getBuildPosition()
		{
			return m_buildPosition;
		}
		
		internal  void  setBuildPosition(int buildPosition)
		{
			// There is no range check, so any int is stored, including values other than 0, 2 and
			// 3.
			m_buildPosition = buildPosition;
		}
		
		private void  InitBlock()
		{
			m_buildPosition = 0;
		}
		
		internal  void  Clone(XSCModelGroupDefinition modelGroup)
		{
			this.m_root = modelGroup.m_root;
			this.m_parent = modelGroup.m_parent;
			this.m_name = modelGroup.m_name;
			this.m_namespaceURI = modelGroup.m_namespaceURI;
			this.m_buildPosition = modelGroup.m_buildPosition;
			// The model group and annotation are shared by reference, so a change made through one
			// definition is seen through the other.
			this.m_ModelGroup = modelGroup.m_ModelGroup;
			this.m_annotation = modelGroup.m_annotation;
		}
	}
}
