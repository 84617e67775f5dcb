/*
 * Keeps processor options in a map from option names to objects, and defines string constants for
 * the known option names and some of their values. Callers store options with setProperty and read
 * them back with getProperty. The PROP_ getters return the same constants as instance members.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>Named options of the XBRL processor.
	/// </summary>
	[Guid("47154B04-3818-3CB8-9AAD-6DB4021D2E1E")]
	public sealed class XBRLProperties
	{	
		// Constants
		public const System.String ID_MODE = "http://www.pelvitia.com/xml/xbrl/id-mode";
		/// <summary>
		/// These are values for the option named by ID_MODE; setProperty does not check a stored
		/// value against them.
		/// </summary>
		public const System.String ID_MODE_LOOSE = "loose";
		public const System.String ID_MODE_STRICT = "strict";
		public const System.String PARSER = "http://www.pelvitia.com/xml/xbrl/parser";
		public const System.String TRANSFORMER = "http://www.pelvitia.com/xml/xbrl/transformer";
		public const System.String COMPLEMENT_COUNTER_ARC = "http://www.pelvitia.com/xml/xbrl/complement-counter-arc";
		public const System.String COMPLEMENT_COUNTER_ARC_YES = "yes";
		public const System.String COMPLEMENT_COUNTER_ARC_NO = "no";
		public const System.String SKIP_FILES = "http://www.pelvitia.com/xml/xbrl/skip-files";
		public const System.String INSTANCE_DOCUMENT_ELEMENT = "http://www.pelvitia.com/xml/xbrl/instance-document-element";
        
		public System.String PROP_ID_MODE
		{
			get
			{
				return ID_MODE;
			}
			
		}
		public System.String PROP_ID_MODE_LOOSE
		{
			get
			{
				return ID_MODE_LOOSE;
			}
			
		}
		public System.String PROP_ID_MODE_STRICT
		{
			get
			{
				return ID_MODE_STRICT;
			}
			
		}
		public System.String PROP_PARSER
		{
			get
			{
				return PARSER;
			}
			
		}
		public System.String PROP_TRANSFORMER
		{
			get
			{
				return TRANSFORMER;
			}
			
		}
		public System.String PROP_COMPLEMENT_COUNTER_ARC
		{
			get
			{
				return COMPLEMENT_COUNTER_ARC;
			}
			
		}
		public System.String PROP_COMPLEMENT_COUNTER_ARC_YES
		{
			get
			{
				return COMPLEMENT_COUNTER_ARC_YES;
			}
			
		}
		public System.String PROP_COMPLEMENT_COUNTER_ARC_NO
		{
			get
			{
				return COMPLEMENT_COUNTER_ARC_NO;
			}
			
		}
		public System.String PROP_SKIP_FILES
		{
			get
			{
				return SKIP_FILES;
			}
			
		}
		public System.String PROP_INSTANCE_DOCUMENT_ELEMENT
		{
			get
			{
				return INSTANCE_DOCUMENT_ELEMENT;
			}
			
		}
        
		/// <summary>
		/// Created in the constructor, so it is never null; each name holds one value.
		/// </summary>
		private System.Collections.Hashtable properties;
        
		public XBRLProperties()
		{
			properties = new System.Collections.Hashtable();
		}
        
		public void  setProperty(System.String name, System.Object value_Renamed)
		{
			// Indexer assignment replaces an earlier value for the same name, where Add would
			// throw; a null name throws ArgumentNullException.
			properties[name] = value_Renamed;
		}
        
		public System.Object getProperty(System.String name)
		{
			// Returns null for a name never set, so an unset option looks the same as one set to
			// null.
			return properties[name];
		}
	}
}
