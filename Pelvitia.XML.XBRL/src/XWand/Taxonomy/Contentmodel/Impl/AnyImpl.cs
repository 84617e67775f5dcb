/*
 * Models an element wildcard particle, using the same namespace and processContents checks as the
 * attribute wildcard, while inheriting the occurrence bounds and the modification flag from
 * ParticleImpl. Reporting PARTICLE_TYPE_ANY lets ModelGroupImpl place it in choice and sequence
 * groups but not in an all group. The overrides add a taxonomy-set check in front of the inherited
 * modification logic.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
[Serializable()]
public sealed class AnyImpl : ParticleImpl, Any, ModificationStatus
{
	/// <summary>
	/// Tokens that must stand alone; a list that mixes one in raises 4134.
	/// </summary>
	private static readonly HashSetSupport namespaceSet1;
	/// <summary>
	/// List tokens that are kept without anyURI validation.
	/// </summary>
	private static readonly HashSetSupport namespaceSet2;
	private static readonly HashSetSupport processContentsSet;
	static AnyImpl()
	{
		namespaceSet1 = new HashSetSupport();
		namespaceSet2 = new HashSetSupport();
		processContentsSet = new HashSetSupport();

		namespaceSet1.Add(Any_Fields.NAMESPACE_ANY);
		namespaceSet1.Add(Any_Fields.NAMESPACE_OTHER);
		namespaceSet2.Add(Any_Fields.NAMESPACE_TARGET_NAMESPACE);
		namespaceSet2.Add(Any_Fields.NAMESPACE_LOCAL);

		processContentsSet.Add(Any_Fields.PROCESS_CONTENTS_LAX);
		processContentsSet.Add(Any_Fields.PROCESS_CONTENTS_SKIP);
		processContentsSet.Add(Any_Fields.PROCESS_CONTENTS_STRICT);
	}
	
	private System.String namespace_Renamed;
	private bool m_isNamespaceSpecified;
	private System.String processContents;
	private bool m_isProcessContentsSpecified;
	public System.String Namespace
	{
		get
		{
			return namespace_Renamed;
		}
		set
		{
			// The field keeps its old value until the final comparison, because this local shadows
			// it.
			System.String namespace_Renamed = value;
	
			if (namespace_Renamed == null)
			{
				namespace_Renamed = Any_Fields.NAMESPACE_ANY;
			}
			else
			{
				XBRLValidator validator = Validator;
				XBRLDataProperties properties = DataProperties;
	
				// With no validator, no check or normalization is done.
				if (validator != null)
				{
					if (!namespaceSet1.Contains(namespace_Renamed) && !namespaceSet1.Contains(namespace_Renamed.Trim()))
					{
						System.String[] namespaces = Utils.split(namespace_Renamed);
	
						for (int i = 0; i < namespaces.Length; i++)
						{
							System.String namespace_Renamed_i = namespaces[i];
	
							if (!namespaceSet2.Contains(namespace_Renamed_i))
							{
								// For example, a URI followed by the other token fails here,
								// although the other token alone passes.
								if (namespaceSet1.Contains(namespace_Renamed_i))
								{
									System.String[] args = new System.String[1];
									args[0] = namespace_Renamed;
									throw new XBRLDataException(4134, args);
								}
	
								// A token that is not a valid anyURI is rejected by the validator;
								// a canonical result is used only when normalization is on.
								System.String canonical  = validator.validate(namespace_Renamed_i, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
	
								if(canonical != null && properties.NormalizeValueEnabled)
								{
									namespaces[i] = canonical;
								}
							}
						}
	
						if(properties.NormalizeValueEnabled)
					{
							namespace_Renamed = Utils.join(namespaces, " ");
						}
					}
				}
			}
	
			// A change is flagged only when the stored value really differs.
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
			// Null means strict; unknown values throw 4098.
			if(value == null)
			{
				value = Any_Fields.PROCESS_CONTENTS_STRICT;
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
	
	public override ParticleEnumType ParticleType
	{
		get
		{
			return ParticleEnumType.PARTICLE_TYPE_ANY;
		}
	}
	
	/// <summary>
	/// The base constructor rejects a null schema and sets both occurrence bounds to 1.
	/// </summary>
	public AnyImpl(XMLSchema schema): base(schema)
	{
		namespace_Renamed = Any_Fields.NAMESPACE_ANY;
		processContents = Any_Fields.PROCESS_CONTENTS_STRICT;
	}

	public override bool isModified()
	{
		return isModified(null);
	}
	public override bool isModified(Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;
		// A particle reports no change while its taxonomy set reports none, whatever the inherited
		// flag holds.
		if (!set.isModified(procSet))
		{
			return false;
		}

		return base.isModified(procSet);
	}
	public override void  setModified(bool modified)
	{
		setModified(modified, null);
	}
	public override void  setModified(bool modified, Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// The inherited m_modified short-circuits repeats, and calls made while loading are
		// dropped before the base records the state and propagates a change to true to the schema.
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

		base.setModified(modified, procSet);
	}
}
}
