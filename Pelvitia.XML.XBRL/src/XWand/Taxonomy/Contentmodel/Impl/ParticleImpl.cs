using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
/// <summary>
/// Base for content-model particles; holds occurrence limits and a dirty flag that is pushed up to
/// the owning schema.
/// </summary>
[Serializable()]
public abstract class ParticleImpl : Particle, ModificationStatus
{
	private int   minOccurs;
	private bool  m_isMinOccursSpecified;
	private int   maxOccurs;
	private bool  m_isMaxOccursSpecified;
	private XMLSchema m_schema;

	protected internal bool m_modified;

	public abstract ParticleEnumType ParticleType {get;}

	public virtual XMLSchema OwnerXMLSchema
	{
		get
		{
			return m_schema;
		}
	}

	public virtual XBRLValidator Validator
	{
		get
		{
			return ((XMLSchemaInt)m_schema).Validator;
		}
	}

	public virtual XBRLDataProperties DataProperties
	{
		get
		{
			return ((XMLSchemaInt)m_schema).DataProperties;
		}
	}

	/// <summary>
	/// A schema is required because the validator, data properties and taxonomy set used by the
	/// dirty tracking all come from it.
	/// </summary>
	public ParticleImpl(XMLSchema schema)
	{
		if(schema == null)
			throw new System.NullReferenceException();

		m_schema = schema;
		// Defaults of 1 and 1 match XML Schema's implicit occurrence; the Specified flags stay
		// false until a setter runs.
		minOccurs = 1;
		maxOccurs = 1;

		m_modified = false;
	}

	public virtual int MinOccurs
	{
		get
		{
			return minOccurs;
		}
		set
		{
			int minOccurs = value;

			string[] args;
			string[] words;

			// Negative values are rejected with 4129; 0 is allowed and makes the particle
			// optional.
			if (minOccurs < 0)
			{
				words = new string[1];
				words[0] = minOccurs.ToString();
				args = words;
				throw new XBRLIllegalArgumentException(4129, args);
			}

			// For an all group only 0 or 1 is accepted (4131).
			if (this.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL && (minOccurs != 0 && minOccurs != 1))
			{
				words = new string[1];
				words[0] = minOccurs.ToString();
				args = words;
				throw new XBRLIllegalArgumentException(4131, args);
			}

			// Only a real change marks the particle dirty, but the value still counts as specified
			// even when unchanged.
			if(minOccurs != this.minOccurs)
				setModified(true);

			this.minOccurs = minOccurs;
			m_isMinOccursSpecified = true;
		}
	}

	public bool MinOccursSpecified
	{
		get
		{
			return m_isMinOccursSpecified;
		}
		set
		{
			m_isMinOccursSpecified = value;
		}
	}

	public virtual int MaxOccurs
	{
		get
		{
			return maxOccurs;
		}
		set
		{
			int maxOccurs = value;

			string[] args;
			string[] words;

			// -1 is the unbounded value, so only values below -1 are rejected (4130); 0 is
			// allowed.
			if (maxOccurs < - 1)
			{
				words = new string[1];
				words[0] = maxOccurs.ToString();

				args = words;

				throw new XBRLIllegalArgumentException(4130, args);
			}

			// For an all group maxOccurs must be exactly 1 (4132).
			if (this.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL && (maxOccurs != 1))
			{
				words = new string[1];
				words[0] = maxOccurs.ToString();
				args = words;
				throw new XBRLIllegalArgumentException(4132, args);
			}

			if(maxOccurs != this.maxOccurs)
				setModified(true);

			this.maxOccurs = maxOccurs;
			m_isMaxOccursSpecified = true;
		}
	}

	public bool MaxOccursSpecified
	{
		get
		{
			return m_isMaxOccursSpecified;
		}
		set
		{
			m_isMaxOccursSpecified = value;
		}
	}

	/// <summary>
	/// Gets the value indicating that this instance ever has been modified or not.
	/// </summary>
	/// <returns>The value indicating the state of modification.</returns>
	public virtual bool isModified()
	{
		return isModified(null);
	}

	/// <summary>
	/// Gets the value indicating that this instance ever has been modified or not.
	/// </summary>
	/// <param name="procSet">The reference to hash set to recognize duplicated procedure.</param>
	/// <returns>The value indicating the state of modification.</returns>
	public virtual bool isModified(Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// IMPORTANT:If your member includes some objects or components having status of 
		// modification, please be sure that you also recognize whether or not that object
		// or component indicates modified.


		if (!m_modified)
		{
			return false;
		}

		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;

		if (!set.isModified(procSet))
		{
			return false;
		}

		return m_modified;
	}

	/// <summary>
	/// Sets the value indicating that  whether or not this instance has been modified.
	/// </summary>
	/// <param name="modified">Whether the modification status should be set to modified or not.</param>
	public virtual void setModified(bool modified)
	{
		setModified(modified, null);
	}

	/// <summary>
	/// Sets the value indicating that  whether or not this instance has been modified.
	/// </summary>
	/// <param name="modified">Whether the modification status should be set to modified or not.</param>
	/// <param name="procSet">The reference to hash set to recognize duplicated procedure.</param>
	public virtual void setModified(bool modified, Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// Setting the same value again returns early, so the schema is not marked twice.
		if (modified == m_modified)
		{
			return ;
		}

		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;

		// While the taxonomy set is loading, changes are not tracked, so loaded content starts
		// clean.
		if (set.isLoading())
		{
			return ;
		}

		// If some member is changed to modified, its owner scheme has been modified.

		m_modified = modified;

		// Only marking as modified spreads to the schema; clearing affects this particle alone.
		if(modified)
		{
			XMLSchemaUtils.setModified(schema, true, procSet);
		}
	}

}

}
