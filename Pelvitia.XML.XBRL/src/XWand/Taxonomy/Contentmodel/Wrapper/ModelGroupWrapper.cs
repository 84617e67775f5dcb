using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
    /// <summary>
    /// Abstract wrapper class for the model group used as the content model of the complex type wrapping.
    /// </summary>
    /// <since>1.0</since>
    [Serializable()]
    public abstract class ModelGroupWrapper : ParticleWrapper, ModelGroup, Particle
    {
        /// <summary>
        /// The group being wrapped. Every particle list below is built from it.
        /// </summary>
        private ModelGroup m_orgModelGroup;
        private ParticleListImpl m_wrpParticleList = null;
        private ParticleListImpl m_wrpParticleListEx = null;

        /// <summary>Return a list of particles having all the child-element declarations but those of the base type, if available.</summary>
        /// <returns>the list of particles having all the child-element declarations</returns>
        /// <since>1.0</since>
        public virtual ParticleList Particles
        {
            // Built only once. Each particle of the original group is wrapped, in the original
            // order, and the list is then cached, so later changes to the original group are not
            // seen.
            get
            {
                if (m_wrpParticleList != null)
                {
                    return m_wrpParticleList;
                }
                else
                {
                    // The null check is done again inside the lock, so two threads racing here
                    // build the list only once.
                    lock (this)
                    {
                        if (m_wrpParticleList == null)
                        {
                            ParticleList orgPs = this.m_orgModelGroup.Particles;
                            ParticleListImpl list = new ParticleListImpl(orgPs.size());
                            int i = 0;
                            int n = orgPs.size();
                            for (; i < n; i++)
                            {
                                Particle orgP = orgPs.get(i);
                                // Each child is wrapped with the same schema and content-type
                                // wrappers as this group, so the children share this group's
                                // context.
                                Particle wrpP = ParticleWrapper.createParticle(m_wrpSchema, m_wrpConType, orgP);
                                list.add(wrpP);
                            }
                            m_wrpParticleList = list;
                        }
                        return m_wrpParticleList;
                    }
                }
            }
        }

        /// <summary>Return a list of particles having all the child-element declarations including those of the base type, if available.</summary>
        /// <returns>the list of particles having all the child-element declarations</returns>
        /// <since>1.0</since>
        public virtual ParticleList ParticlesEx
        {
            // Same lazy build as Particles, but taken from the original's ParticlesEx, which
            // includes the base type's declarations. The two lists are cached separately.
            get
            {
                if (m_wrpParticleListEx != null)
                {
                    return m_wrpParticleListEx;
                }
                else
                {
                    lock (this)
                    {
                        if (m_wrpParticleListEx == null)
                        {
                            ParticleList orgPs = this.m_orgModelGroup.ParticlesEx;
                            ParticleListImpl list = new ParticleListImpl(orgPs.size());
                            int i = 0;
                            int n = orgPs.size();
                            for (; i < n; i++)
                            {
                                Particle orgP = orgPs.get(i);
                                Particle wrpP = ParticleWrapper.createParticle(m_wrpSchema, m_wrpConType, orgP);
                                list.add(wrpP);
                            }
                            m_wrpParticleListEx = list;
                        }
                        return m_wrpParticleListEx;
                    }
                }
            }
        }

        /// <summary>Construct the model group wrapper.</summary>
        /// <param name="wrpSchema">schema wrapper</param>
        /// <param name="wrpConType">content type wrapper</param>
        /// <param name="orgModelGroup">original modelgroup</param>
        /// <since>1.0</since>
        public ModelGroupWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, ModelGroup orgModelGroup)
            : base(wrpSchema, wrpConType, orgModelGroup)
        {
            this.m_orgModelGroup = orgModelGroup;
        }

        /// <summary>Unsupported operation for the wrapper.</summary>
        /// <param name="particle">specified element particle</param>
        /// <since>1.0</since>
        public void addParticle(Particle particle)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported operation for the wrapper.</summary>
        /// <param name="particle">specified element particle</param>
        /// <param name="ref_Renamed">specified element particle</param>
        /// <since>1.0</since>
        public void insertParticle(Particle particle, Particle ref_Renamed)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported operation for the wrapper.</summary>
        /// <param name="particle">specified element particle</param>
        /// <returns>whether the operation succeeded or not</returns>
        /// <since>1.0</since>
        public bool removeParticle(Particle particle)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported operation for this wrapper.</summary>
        /// <param name="elemDecls">array of element declations</param>
        /// <since>1.0</since>
        public virtual void addElementRefs(ElementDecl[] elemDecls)
        {
            throw new System.NotSupportedException();
        }

        // ============================ Static Methods ================================ //
        /// <summary>Create a model group if the provided model group is a group.</summary>
        /// <param name="wrpSchema">schema wrapper</param>
        /// <param name="wrpConType">content type wrapper</param>
        /// <param name="orgModelGroup">the original model group</param>
        /// <since>1.0</since>
        public static ModelGroupWrapper createModelGroup(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, ModelGroup orgModelGroup)
        {
            // The casts assume ParticleType agrees with the concrete type of the group. If it does
            // not, an InvalidCastException is thrown.
            switch (orgModelGroup.ParticleType)
            {
                case Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ALL:	// = all
                    return new AllWrapper(wrpSchema, wrpConType, (All)orgModelGroup);
                case Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_CHOICE:		// = choice
                    return new ChoiceWrapper(wrpSchema, wrpConType, (Choice)orgModelGroup);
                case Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_SEQUENCE:	// = sequence
                    return new SequenceWrapper(wrpSchema, wrpConType, (Sequence)orgModelGroup);
            }
            // Any other particle type gives null, so callers must check for it.
            return null;
        }
    } // ModelGroupWrapper
} // end of namespace
