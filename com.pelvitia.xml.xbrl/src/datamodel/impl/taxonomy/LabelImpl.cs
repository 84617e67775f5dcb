using System;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The base class for label implementation
	/// </summary>
	[Serializable]
	public sealed class LabelImpl : Label
	{
		/// <summary>
		/// Value which have this label.
		/// </summary>
		private string value_Renamed;

		/// <summary>
		/// The language name.
		/// </summary>
		private string lang;

		/// <summary>
		/// Value.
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
		/// Language.
		/// </summary>
		public string Language
		{
			get
			{
				return lang;
			}
			set
			{
				// The language is validated as a plain schema string before it is stored, so an
				// invalid value leaves the previous language in place.
				int	type =
					XMLSchemaValidator.SIMPLE_STRING_TYPE;
				XMLSchemaValidator.validateTypeDefinition(type, value, false);

				lang = value;
			}
		}
 
		/// <summary>
		/// Constructor.
		/// For construct special empty <tt>Label</tt> object.
		/// </summary>
		public LabelImpl()
		{
			// Both fields start null; getResolvedLabels treats a null language as the empty string
			// when grouping.
			value_Renamed = null;
			lang = null;
		}
	}
}
