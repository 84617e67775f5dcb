namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	using XBRLDataException      = com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException;
	using XBRLDocumentType       = com.pelvitia.xml.xbrl.datamodel.common.XBRLDocumentType;
	using DocumentInformationImpl = com.pelvitia.xml.xbrl.datamodel.impl.common.DocumentInformationImpl;
	using XBRLDocument           = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
	using SchemaImport           = com.pelvitia.xml.xbrl.datamodel.taxonomy.SchemaImport;
	using TaxonomyInformation    = com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation;
	using XMLSchemaValidator     = com.pelvitia.xml.xbrl.processor.validator.XMLSchemaValidator;	using System;
	using System.Collections;
	/// <summary>
	/// Keeps the xs:import entries in document order; each import object appears at most once
	/// because insertSchemaImport moves rather than duplicates.
	/// </summary>
	[System.Serializable]
	/// <summary>
	/// TaxonomyInformationImpl 
	/// <para>
	/// Title: XBRLタクソノミ情報インプリメント
	/// </para>
	/// <para>
	/// Description: タクソノミ情報の実装です。
	/// </para>
	/// </summary>
	public sealed class TaxonomyInformationImpl : DocumentInformationImpl, TaxonomyInformation
	{

		private String namespace_Renamed;
		private ArrayList schemaImportList; //<SchemaImport>
		private XBRLDocument xbrlDoc;

		/// <summary>
		/// 拡張タクソノミのターゲットネームスペースを指定します。
		/// </summary>
		/// <param name="targetNamespace"> ターゲットネームスペース
		/// </param>
		/// <exception cref="IllegalArgumentException">
		/// 指定のターゲットネームスペースがanyURI型に相当しなかった場合
		/// </exception>
		public String TargetNamespace
		{
			get
			{
				return namespace_Renamed;
			}
			set
			{
				// The target namespace is validated as anyURI before being stored, so an invalid
				// value never replaces the current one.
				int checkType = 29;
				XMLSchemaValidator.validateTypeDefinition(checkType, value, false);
				namespace_Renamed = value;
			}
		}


		/// <summary>
		/// タクソノミスキーマ文書が保持するxs:import要素の数を取得します。
		/// </summary>
		/// <returns> importの数</returns>
		public int SchemaImportCount
		{
			get
			{
				return schemaImportList.Count;
			}
		}
		

		/// <summary>
		/// 本情報を保持するXBRL文書オブジェクトを返却します。
		/// </summary>
		/// <returns> XBRL文書</returns>
		public XBRLDocument OwnerDocument
		{
			get
			{
				return xbrlDoc;
			}
		}

		/// <summary>
		/// XBRL文書の文書種別を取得します。<br />
		/// 本メソッドは常にDOCUMENT_TYPE_TAXONOMYを返却します。
		/// </summary>
		/// <returns> XBRL文書種別
		///  </returns>
		public override XBRLDocumentType DocumentType
		{
			get
			{
				return XBRLDocumentType.DOCUMENT_TYPE_TAXONOMY;
			}
		}

		/// <summary>
		/// インスタンスを生成します。
		/// </summary>
		/// <param name="xbrlDoc"> XBRL文書オブジェクト
		/// </param>
		public TaxonomyInformationImpl(XBRLDocument xbrlDoc)
		{

			this.xbrlDoc = xbrlDoc;
			schemaImportList = new ArrayList();
			namespace_Renamed = null;
		}

		/// <summary>
		/// タクソノミスキーマ文書が保持するxs:import要素を
		/// 指定のインデックス位置から取得します。
		/// </summary>
		/// <param name="index"> インデックス位置
		/// </param>
		/// <returns> xs:import要素</returns>
		public SchemaImport getSchemaImport(int index)
		{
			// An out-of-range index throws from ArrayList; there is no null fallback.
			return (SchemaImport)schemaImportList[index];
		}
		

		/// <summary>
		/// タクソノミスキーマ文書が保持するxs:import要素を末尾に追加します。
		/// </summary>
		/// <param name="sImport"> xs:import要素
		/// </param>
		public void addSchemaImport(SchemaImport sImport)
		{
			// A null reference point means append at the end.
			insertSchemaImport(sImport, null);
		}
		

		/// <summary>
		/// 指定したタクソノミスキーマ文書が保持するxs:import要素の前に、
		/// 指定のxs:import要素を挿入します。
		/// </summary>
		/// <param name="sImport"> xs:import要素
		/// </param>
		/// <param name="sImportRef"> 挿入する基点のxs:import要素
		/// </param>
		/// <exception cref="XBRLDataException">
		/// 指定した基点のxs:import要素が存在しない場合<br />
		/// シナリオ番号：16390
		/// </exception>
		public void insertSchemaImport(SchemaImport sImport, SchemaImport sImportRef)
		{
			if (sImport == null)
			{
				throw new NullReferenceException();
			}
			// Re-inserting an existing import moves it. It is removed first so that the index of
			// sImportRef is computed on the list without it.
			if (schemaImportList.Contains(sImport) && (sImportRef == null || schemaImportList.Contains(sImportRef)))
			{
				// Inserting an import before itself changes nothing, so return before removing it.
				if (sImport == sImportRef)
				{
					return;
				}
				schemaImportList.Remove(sImport);
			}
			int i = sImportRef == null?schemaImportList.Count:schemaImportList.IndexOf(sImportRef);
			// A reference point not in the list raises scenario 16390. An existing sImport is then
			// left where it was.
			if (i < 0)
			{
				String[] sValues = new String[1];
				sValues[0] = sImportRef.SchemaLocation;
				object[] oValues = null;
				throw new XBRLDataException(16390, sValues, oValues);
			}
			schemaImportList.Insert(i, sImport);
		}
		

		/// <summary>
		/// タクソノミスキーマ文書が保持するxs:import要素を削除します。
		/// </summary>
		/// <param name="sImport"> xs:import要素
		/// </param>
		/// <returns> 削除された場合：true、削除しなかった場合：false</returns>
		public bool removeSchemaImport(SchemaImport sImport)
		{
			// Removal is by equality, the same test that containsSchemaImport uses.
			int index = schemaImportList.IndexOf(sImport);
			if (index < 0)
			{
				return false;
			}
			schemaImportList.RemoveAt(index);
			return true;
		}
		

		/// <summary>
		/// xs:import要素が存在するか否かを返却します。
		/// </summary>
		/// <param name="sImport"> xs:import要素
		/// </param>
		/// <returns>  xs:import要素が存在する：true、存在しない：false</returns>
		public bool containsSchemaImport(SchemaImport sImport)
		{
			return schemaImportList.Contains(sImport);
		}
		

		/// <summary>
		/// このインスタンスと文書的に等価な文書で一意の
		/// <code>com.pelvitia.xml.xbrl.datamodel.taxonomy.SchemaImport</code>
		/// オブジェクトを生成します。
		/// </summary>
		/// <returns> <code>com.pelvitia.xml.xbrl.datamodel.taxonomy.SchemaImport</code>
		/// オブジェクト
		/// </returns>
		public SchemaImport createSchemaImport()
		{
			return new SchemaImportImpl();
		}			
	}

}
