using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
/// <summary>
/// Base for sequence, choice, all and group-reference groups; Particles and ParticlesEx share one
/// underlying list.
/// </summary>
[Serializable()]
public abstract class ModelGroupImpl : ParticleImpl, ModelGroupInt
{
	internal ParticleListImpl particleList;
	internal ParticleListOldImpl m_particleListOld;

	public abstract string ModelGroupName {get;}

	public virtual ParticleList Particles
	{
		get
		{
			return m_particleListOld;
		}
	}

	public virtual ParticleList ParticlesEx
	{
		get
		{
			return particleList;
		}
	}

	public ModelGroupImpl(XMLSchema schema): base(schema)
	{
		particleList = new ParticleListImpl();
		m_particleListOld = new ParticleListOldImpl(particleList);
	}

	public void addParticle(Particle particle)
	{
		insertParticle(particle, null);
	}

	public void insertParticle(Particle particle, Particle ref_Renamed)
	{
		if(particle == null)
			throw new System.NullReferenceException();

		// Sequence and choice accept nested groups, element refs and declarations, wildcards and
		// group refs; anything else fails with 4185.
		if ((this.ParticleType == ParticleEnumType.PARTICLE_TYPE_CHOICE || this.ParticleType == ParticleEnumType.PARTICLE_TYPE_SEQUENCE) && 
			(particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_CHOICE && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_SEQUENCE && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_ANY)  && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_GROUP_REF)
		{
			throw new XBRLDataException(4185);
		}

		// An all group accepts only element refs and element declarations.
		if (this.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL && (particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF && 
			particle.ParticleType != ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL))
		{
			throw new XBRLDataException(4185);
		}

		// A group reference holds at most one particle; adding a second, different one fails.
		if (this.ParticleType == ParticleEnumType.PARTICLE_TYPE_GROUP_REF && particleList.size() > 0 && particleList.@get(0) != particle)
		{
			throw new XBRLDataException(4185);
		}

		// ref_Renamed must already be a child (4099); null means append at the end.
		if(ref_Renamed != null && !particleList.contains(ref_Renamed))
		{
			throw new XBRLDataException(4099);
		}

		// Re-inserting an existing child moves it and marks modified; inserting it before
		// itself does nothing.
		if(particleList.contains(particle))
		{
			if(particle == ref_Renamed)
				return;

			particleList.@remove(particle);
			setModified(true);
		}
		else
		{
			setModified(true);
		}

		// The index is read after any removal, so a moved child lands just before ref_Renamed.
		// Example: [A,B,C], insert C before B gives [A,C,B].
		int index = (ref_Renamed == null) ? particleList.size() : particleList.indexOf(ref_Renamed);
		particleList.@add(index, particle);
	}

	public bool removeParticle(Particle particle)
	{
		if(particle == null)
			return false;

		bool removed = particleList.@remove(particle);

		if(removed)
		{
			setModified(true);
		}

		return removed;
	}

	/// <summary>
	/// Creates a new element reference through the owning schema for each declaration and appends
	/// it in array order.
	/// </summary>
	public virtual void addElementRefs(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl[] elemDecls)
	{
		XMLSchema schema = OwnerXMLSchema;
		for (int i = 0; i < elemDecls.Length; i++)
		{
			ElementRef elementRef = schema.createElementRef(elemDecls[i]);
			addParticle(elementRef);
		}
	}

	/// <summary>
	/// Gets the value indicating that this instance ever has been modified or not.
	/// </summary>
	/// <returns>The value indicating the state of modification.</returns>
	public override bool isModified()
	{
		return isModified(null);
	}

	/// <summary>
	/// Gets the value indicating that this instance ever has been modified or not.
	/// </summary>
	/// <param name="procSet">The reference to hash set to recognize duplicated procedure.</param>
	/// <returns>The value indicating the state of modification.</returns>
	public override bool isModified(Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// IMPORTANT:If your member includes some objects or components having status of 
		// modification, please be sure that you also recognize whether or not that object
		// or component indicates modified.

		XMLSchema schema = OwnerXMLSchema;
		// An unmodified taxonomy set wins over any flag here or in children.
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;

		if (!set.isModified(procSet))
		{
			return false;
		}

		if (base.isModified(procSet))
		{
			return true;
		}

		// Is any Particle modified?
		ParticleList children = this.ParticlesEx;

		// A dirty child makes this group dirty too, so the flag is set here as a side effect of
		// the query.
		for (int i = 0, maxi = children.size(); i < maxi; i++)
		{
			Particle child = children.@get(i);

			if (XMLSchemaUtils.isModified(child, procSet))
			{
				setModified(true);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Sets the value indicating that  whether or not this instance has been modified.
	/// </summary>
	/// <param name="modified">Whether the modification status should be set to modified or not.</param>
	public override void setModified(bool modified)
	{
		setModified(modified, null);
	}

	/// <summary>
	/// Sets the value indicating that  whether or not this instance has been modified.
	/// </summary>
	/// <param name="modified">Whether the modification status should be set to modified or not.</param>
	/// <param name="procSet">The reference to hash set to recognize duplicated procedure.</param>
	public override void setModified(bool modified, Pelvitia.XML.XBRL.Support.SetSupport procSet)
	{
		// Unlike the base, clearing is never skipped, so children are always cleared even when
		// this group is already clean.
		if (modified && modified == m_modified)
		{
			return ;
		}

		XMLSchema schema = OwnerXMLSchema;
		TaxonomySetImpl set = (TaxonomySetImpl)schema.OwnerTaxonomySet;

		if (set.isLoading())
		{
			return ;
		}

		// If some member is changed to modified, its owner scheme has been modified.
		// If some member is changed to unmodified, NO Effect to the state of owner scheme.

		base.setModified(modified, procSet);

		// Clearing cascades down to every child; marking does not, it only reaches the schema
		// through the base.
		if (!modified)
		{
			ParticleList children = this.ParticlesEx;

			for (int i = 0, maxi = children.size(); i < maxi; i++)
			{
				Particle child = children.@get(i);
				XMLSchemaUtils.setModified(child, false, procSet);
			}
		}
	}
}

}
