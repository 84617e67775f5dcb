/*
 * Provides read-only views of content-model particles, type definitions and attribute group
 * references that belong to a wrapped schema. createParticle chooses the view by the runtime kind
 * of the original particle: local element declarations and group references get their own
 * wrappers, and model groups go through ModelGroupWrapper.createModelGroup. Each view reads
 * occurrence values, kinds, names and annotations from the original object but reports the
 * wrapping schema as its owner. The mutators shown here throw NotSupportedException. References to
 * global group and attribute group declarations are resolved through the taxonomy set's getWrpObj,
 * so a reference leads to the registered view when there is one and to the original otherwise.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
    /// <summary>
    /// Base of the read-only particle views: occurrence values are read from the wrapped
    /// particle, and every setter throws NotSupportedException.
    /// </summary>
    [Serializable]
    public abstract class ParticleWrapper : Particle
    {
        /// <summary>
        /// Reported as OwnerXMLSchema in place of the original's owner, and used by subclasses to
        /// reach the taxonomy set when resolving references.
        /// </summary>
        protected internal XMLSchemaWrapper m_wrpSchema;
        /// <summary>
        /// Kept for subclasses; this base class never reads it.
        /// </summary>
        protected internal ComplexContentWrapper m_wrpConType;
        /// <summary>
        /// Every getter delegates here, so a null original makes each of them throw
        /// NullReferenceException.
        /// </summary>
        private Particle m_orgParticle;

        /// <summary>
        /// No argument is checked; all three are stored as given.
        /// </summary>
        public ParticleWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, Particle orgParticle)
        {
            m_wrpSchema = wrpSchema;
            m_wrpConType = wrpConType;
            m_orgParticle = orgParticle;
        }

        /// <summary>
        /// The getter passes the original value through; the setter throws so the view can never
        /// change the original particle.
        /// </summary>
        public virtual int MinOccurs
        {
            get { return m_orgParticle.MinOccurs; }
            set { throw new NotSupportedException(); }
        }

        public virtual bool MinOccursSpecified
        {
            get { return m_orgParticle.MinOccursSpecified; }
            set { throw new NotSupportedException(); }
        }

        public virtual int MaxOccurs
        {
            get { return m_orgParticle.MaxOccurs; }
            set { throw new NotSupportedException(); }
        }

        public virtual bool MaxOccursSpecified
        {
            get { return m_orgParticle.MaxOccursSpecified; }
            set { throw new NotSupportedException(); }
        }

        public virtual ParticleEnumType ParticleType
        {
            // The kind comes from the original, so a wrapper reports the same kind as the particle
            // it wraps.
            get { return m_orgParticle.ParticleType; }
        }

        public virtual XMLSchema OwnerXMLSchema
        {
            // The wrapping schema, not the original's owner, so callers who navigate upward stay
            // among the views.
            get { return m_wrpSchema; }
        }

        /// <summary>
        /// The view of a particle of a model group: local element declarations, group references
        /// and model groups are wrapped; element references and wildcards are passed as they are.
        /// </summary>
        public static Particle createParticle(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, Particle orgParticle)
        {
            // The checks run in this order, so an object implementing more than one of these
            // interfaces gets the first matching wrapper.
            if (orgParticle is ElementDecl)
            {
                return new ElementDeclWrapper(wrpSchema, wrpConType, (ElementDecl)orgParticle);
            }
            if (orgParticle is GroupRef)
            {
                return new GroupRefWrapper(wrpSchema, wrpConType, (GroupRef)orgParticle);
            }
            if (orgParticle is ModelGroup)
            {
                return ModelGroupWrapper.createModelGroup(wrpSchema, wrpConType, (ModelGroup)orgParticle);
            }
            // Such objects are not wrapped; they keep their own owner schema and their own
            // setters.
            return orgParticle;
        }
    }

    /// <summary>Read-only view of a group reference; the group is the view of the referred group when there is one.</summary>
    [Serializable]
    public sealed class GroupRefWrapper : ParticleWrapper, GroupRef
    {
        private GroupRef m_orgGroupRef;

        public GroupRefWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, GroupRef orgGroupRef)
            : base(wrpSchema, wrpConType, orgGroupRef)
        {
            // The same object as the base's original particle, kept here with its GroupRef type so
            // that no cast is needed.
            m_orgGroupRef = orgGroupRef;
        }

        public GroupDecl GroupDecl
        {
            get
            {
                GroupDecl org = m_orgGroupRef.GroupDecl;
                // An unresolved reference gives null rather than a lookup.
                if (org == null)
                {
                    return null;
                }
                object wrp = m_wrpSchema.TaxonomySet.getWrpObj(org);
                // Callers can receive either a view or the original declaration; the cast throws
                // InvalidCastException if the registered object is not a GroupDecl.
                return wrp != null ? (GroupDecl)wrp : org;
            }
            set { throw new NotSupportedException(); }
        }
    }

    /// <summary>Read-only view of an xs:all group.</summary>
    [Serializable]
    public sealed class AllWrapper : ModelGroupWrapper, All
    {
        public AllWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, All orgModelGroup)
            : base(wrpSchema, wrpConType, orgModelGroup)
        {
        }
    }

    /// <summary>Read-only view of an xs:choice group.</summary>
    [Serializable]
    public sealed class ChoiceWrapper : ModelGroupWrapper, Choice
    {
        public ChoiceWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, Choice orgModelGroup)
            : base(wrpSchema, wrpConType, orgModelGroup)
        {
        }
    }

    /// <summary>Read-only view of an xs:sequence group.</summary>
    [Serializable]
    public sealed class SequenceWrapper : ModelGroupWrapper, Sequence
    {
        public SequenceWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType, Sequence orgModelGroup)
            : base(wrpSchema, wrpConType, orgModelGroup)
        {
        }
    }

    /// <summary>
    /// Base of the read-only type views (simple types and content types): names, base type,
    /// annotations and user attributes are read from the wrapped type.
    /// </summary>
    [Serializable]
    public abstract class DerivedTypeWrapper : DerivedType
    {
        protected internal XMLSchemaWrapper m_wrpSchema;
        /// <summary>
        /// Every getter delegates to this original type definition.
        /// </summary>
        private DerivedType m_orgType;

        public DerivedTypeWrapper(XMLSchemaWrapper wrpSchema, DerivedType orgType)
        {
            m_wrpSchema = wrpSchema;
            m_orgType = orgType;
        }

        public virtual AnnotationList Annotations
        {
            get { return m_orgType.Annotations; }
        }

        public virtual string BaseLocalName
        {
            get { return m_orgType.BaseLocalName; }
        }

        public virtual string BaseNamespaceURI
        {
            get { return m_orgType.BaseNamespaceURI; }
        }

        public virtual string Name
        {
            get { return m_orgType.Name; }
            set { throw new NotSupportedException(); }
        }

        public virtual XMLSchema OwnerXMLSchema
        {
            // The wrapping schema, as in ParticleWrapper.
            get { return m_wrpSchema; }
        }

        public virtual Pelvitia.XML.XBRL.XWand.Common.UserAttrList UserAttrs
        {
            get { return m_orgType.UserAttrs; }
        }

        public virtual void setBase(string namespaceURI, string localName)
        {
            throw new NotSupportedException();
        }

        public virtual bool isDescendantOrSelfTypeOf(string @namespace, string name)
        {
            // Delegated, so the hierarchy checked is the one among the original definitions, not
            // among the views.
            return m_orgType.isDescendantOrSelfTypeOf(@namespace, name);
        }

        public virtual bool isDescendantOrSelfTypeOf(string @namespace, string name, Pelvitia.XML.XBRL.Support.HashSetSupport path)
        {
            // The path set is passed on unchanged to the original.
            return m_orgType.isDescendantOrSelfTypeOf(@namespace, name, path);
        }

        public virtual void addAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }

        public virtual void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
        {
            throw new NotSupportedException();
        }

        public virtual bool removeAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Read-only view of an attribute group reference.</summary>
    [Serializable]
    public sealed class AttrGroupRefWrapper : AttrGroupRef
    {
        private XMLSchemaWrapper m_wrpSchema;
        private AttrGroupRef m_orgAttrGroupRef;

        /// <summary>
        /// Unlike the particle views, this view takes no content type.
        /// </summary>
        public AttrGroupRefWrapper(XMLSchemaWrapper wrpSchema, AttrGroupRef orgAttrGroupRef)
        {
            m_wrpSchema = wrpSchema;
            m_orgAttrGroupRef = orgAttrGroupRef;
        }

        public AttrGroupDecl AttrGroupDecl
        {
            get
            {
                AttrGroupDecl org = m_orgAttrGroupRef.AttrGroupDecl;
                if (org == null)
                {
                    return null;
                }
                object wrp = m_wrpSchema.TaxonomySet.getWrpObj(org);
                // As in GroupRefWrapper, the result is the registered view when there is one and
                // otherwise the original declaration.
                return wrp != null ? (AttrGroupDecl)wrp : org;
            }
            set { throw new NotSupportedException(); }
        }
    }
}
