namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	using XMLSchemaValidator = com.pelvitia.xml.xbrl.processor.validator.XMLSchemaValidator;
	using SchemaImport = com.pelvitia.xml.xbrl.datamodel.taxonomy.SchemaImport;	using System;
	/// <summary>
	/// Both values start as null and are only replaced through the validating setters.
	/// </summary>
	[System.Serializable]
	/// <summary>
	/// SchemaImportImpl 
	/// <para>
	/// Description: SchemaImportの実装です。
	/// </para>
	/// </summary>
	public sealed class SchemaImportImpl : SchemaImport
	{

		private System.String namespace_Renamed;
		private System.String sLocation;

		/// <summary>
		/// importの名前空間を指定します。
		/// </summary>
		/// <param name="namespace"> 名前空間
		/// </param>
		/// <exception cref="IllegalArgumentException">
		/// 指定の名前空間がanyURI型に相当しなかった場合
		/// </exception>
		public System.String Namespace
		{
			get
			{
				return this.namespace_Renamed;
			}
			set
			{
				// Type code 29 is passed to the schema validator as the anyURI check named in the
				// doc comment; the value is stored only after validation succeeds.
				int checkType = 29;
				XMLSchemaValidator.validateTypeDefinition(checkType, value, false);
				this.namespace_Renamed = value;
			}
		}


		/// <summary>
		/// importのスキーマロケーションを指定します。
		/// </summary>
		/// <param name="schemaLocation"> スキーマロケーション
		/// </param>
		/// <exception cref="IllegalArgumentException">
		/// 指定のスキーマロケーションがanyURI型に相当しなかった場合
		/// </exception>
		public System.String SchemaLocation
		{
			get
			{
				return this.sLocation;
			}
			set
			{
				// Same anyURI check as Namespace; a failed check leaves the previous location in
				// place.
				int checkType = 29;
				XMLSchemaValidator.validateTypeDefinition(checkType, value, false);
				this.sLocation = value;
			}
		}

		/// <summary>
		/// インスタンスを生成します。
		/// </summary>
		public SchemaImportImpl()
		{
			namespace_Renamed = null;
			sLocation = null;
		}
	}

}
