using com.pelvitia.xml.xbrl.datamodel.taxonomy;

using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The base class for part implementation
	/// @since 1.3.8
	/// </summary>
	[System.Serializable]
	public sealed class PartImpl : Part
	{
		/// <summary>
		/// namespaceURI
		/// </summary>
		private string namespaceURI;

		/// <summary>
		/// local name.
		/// </summary>
		private string localName;

		/// <summary>
		/// Value
		/// </summary>
		private string value_Renamed;

		/// <summary>
		/// namespaceURI. The value is validated as a URI.
		/// </summary>
		public string NamespaceURI
		{
			get
			{
				return namespaceURI;
			}
			set
			{
				int	type =
					XMLSchemaValidator.SIMPLE_ANYURI_TYPE;
				XMLSchemaValidator.validateTypeDefinition(type, value, false);

				namespaceURI = value;
			}
		}

		/// <summary>
		///Local Name 
		/// </summary>
		public string LocalName
		{
			get 
			{
				return localName;
			} 
			set
			{
				int	type =
					XMLSchemaValidator.SIMPLE_NCNAME_TYPE;
				XMLSchemaValidator.validateTypeDefinition(type, value, false);

				localName = value;
			}
		}

		/// <summary>
		///Value
		/// </summary>
		public string Value
		{
			get 
			{
				return value_Renamed;
			} 
			set
			{
				value_Renamed = value;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// For construct special empty <tt>Part</tt> object.
		/// </summary>
		public PartImpl()
		{
			namespaceURI = null;
			localName = null;
			value_Renamed = null;
		}
	}
}
