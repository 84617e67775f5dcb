/*
 * Models an attribute wildcard: the setters check the namespace constraint and processContents
 * mode, and canonicalize them when normalization is on, before storing them. Any setter that
 * really changes a value calls setModified, which sets the local flag and marks the owning schema.
 * isModified reports that flag only while the owning taxonomy set is itself modified. Validator,
 * DataProperties and the modification methods all go through the schema, so it must implement
 * XMLSchemaInt and belong to a TaxonomySetImpl.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
[Serializable()]
public sealed class AnyAttrImpl : AnyAttr, ModificationStatus
{
	/// <summary>
	/// Tokens that are valid only as the whole namespace value.
	/// </summary>
	private static readonly HashSetSupport namespaceSet1;
	/// <summary>
	/// Tokens that may appear in a namespace list and are kept without anyURI validation.
	/// </summary>
	private static readonly HashSetSupport namespaceSet2;
	/// <summary>
	/// The only accepted processContents values.
	/// </summary>
	private static readonly HashSetSupport processContentsSet;
    static AnyAttrImpl()
    {
        namespaceSet1 = new HashSetSupport();
        namespaceSet2 = new HashSetSupport();
        processContentsSet = new HashSetSupport();

        namespaceSet1.Add(AnyAttr_Fields.NAMESPACE_ANY);
        namespaceSet1.Add(AnyAttr_Fields.NAMESPACE_OTHER);
        namespaceSet2.Add(AnyAttr_Fields.NAMESPACE_TARGET_NAMESPACE);
        namespaceSet2.Add(AnyAttr_Fields.NAMESPACE_LOCAL);

        processContentsSet.Add(AnyAttr_Fields.PROCESS_CONTENTS_LAX);
        processContentsSet.Add(AnyAttr_Fields.PROCESS_CONTENTS_SKIP);
        processContentsSet.Add(AnyAttr_Fields.PROCESS_CONTENTS_STRICT);
    }
	private System.String namespace_Renamed;
	private bool m_isNamespaceSpecified;
	private System.String processContents;
	private bool m_isProcessContentsSpecified;
	private XMLSchema m_schema;
	private bool m_modified;
	public System.String Namespace
	{
		get
		{
			return namespace_Renamed;
		}
		set
		{
			System.String namespace_Renamed = value;
	
			if (namespace_Renamed == null)
			{
				// Null resets to the any token and still counts as explicitly specified.
				namespace_Renamed = AnyAttr_Fields.NAMESPACE_ANY;
			}
			else
			{
				XBRLValidator validator = Validator;
				XBRLDataProperties properties = DataProperties;
	
				// Without a validator the value is stored as given.
				if (validator != null)
				{
					// A lone wildcard token, even with surrounding whitespace, is kept as written;
					// anything else is handled as a token list.
					if (!namespaceSet1.Contains(namespace_Renamed) && !namespaceSet1.Contains(namespace_Renamed.Trim()))
					{
						System.String[] namespaces = Utils.split(namespace_Renamed);
	
						for (int i = 0; i < namespaces.Length; i++)
						{
							System.String namespace_Renamed_i = namespaces[i];
	
							if (!namespaceSet2.Contains(namespace_Renamed_i))
							{
								// Example: the any token on its own is accepted above, but a URI
								// followed by that token throws 4134, with the whole value as the
								// argument.
								if (namespaceSet1.Contains(namespace_Renamed_i))
								{
									System.String[] args = new System.String[1];
									args[0] = namespace_Renamed;
									throw new XBRLDataException(4134, args);
								}
	
								// The canonical anyURI form replaces the token only when value
								// normalization is enabled.
								System.String canonical  = validator.validate(namespace_Renamed_i, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
	
								if(canonical != null && properties.NormalizeValueEnabled)
								{
									namespaces[i] = canonical;
								}
							}
						}
	
						// Under normalization the tokens are rejoined with single spaces;
						// otherwise the original text is kept.
						if(properties.NormalizeValueEnabled)
					{
							namespace_Renamed = Utils.join(namespaces, " ");
						}
					}
				}
			}
	
			if (!XBRLUtils.equals(this.namespace_Renamed, namespace_Renamed))
				setModified(true);
	
			this.namespace_Renamed = namespace_Renamed;
			m_isNamespaceSpecified = true;
		}
		
	}
	
	public bool NamespaceSpecified
	{
		get
		{
			return m_isNamespaceSpecified;
		}
		set
		{
			m_isNamespaceSpecified = value;
		}
	}
	
	public System.String ProcessContents
	{
		get
		{
			return processContents;
		}
		set
		{
			// Null falls back to strict, and any other unlisted string throws 4098 naming it.
			if(value == null)
			{
				value = AnyAttr_Fields.PROCESS_CONTENTS_STRICT;
			}
			else
			{
				if(!processContentsSet.Contains(value))
				{
					System.String[] args;
					System.String[] words = new System.String[1];
					words[0] = value;
					args = words;
					throw new XBRLIllegalArgumentException(4098, args);
				}
			}
			if(!XBRLUtils.equals(this.processContents, value))
				setModified(true);
	
			this.processContents = value;
			m_isProcessContentsSpecified = true;
		}
		
	}
	
	public bool ProcessContentsSpecified
	{
		get
		{
			return m_isProcessContentsSpecified;
		}
		set
		{
			m_isProcessContentsSpecified = value;
		}
		
	}
	
	public XMLSchema OwnerXMLSchema
	{
		get
		{
			return m_schema;
		}
	}
	internal XBRLValidator Validator
	{
		get
		{
			return ((XMLSchemaInt)m_schema).Validator;
		}
	}
	internal XBRLDataProperties DataProperties
	{
		get
		{
			return ((XMLSchemaInt)m_schema).DataProperties;
		}
	}
	
	public AnyAttrImpl(XMLSchema schema)
	{
		m_schema = schema;
		namespace_Renamed = AnyAttr_Fields.NAMESPACE_ANY;
		// Both Specified flags stay false until a setter runs.
		processContents = AnyAttr_Fields.PROCESS_CONTENTS_STRICT;
		m_modified = false;
	}

	public bool isModified()
	{
		return isModified(null);
	}
	public bool isModified(Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;
		// While the owning taxonomy set reports no change, the local flag is ignored.
		if (!set.isModified(procSet))
		{
			return false;
		}
		
		return m_modified;
	}
	public void  setModified(bool modified)
	{
		setModified(modified, null);
	}
	public void  setModified(bool modified, Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// Setting the current state again does nothing, and during loading the call is ignored, so
		// parsing marks nothing modified.
		if (modified == m_modified)
		{
			return ;
		}
		
		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;
		
		if (set.isLoading())
		{
			return ;
		}
		
		m_modified = modified;
		
		// Only a change to true reaches the schema; clearing the flag leaves the schema's state
		// alone.
		if (modified)
		{
			XMLSchemaUtils.setModified(schema, true, procSet);
		}
	}
}

}
