/*
 * Gives read-only views of role and arcrole types. The abstract base forwards the shared reads to
 * the wrapped type and reports the schema view as owner. The two sealed subclasses cast that same
 * wrapped reference to their role or arcrole interface for everything else. Setters and add
 * methods throw, but reference counting is passed on to the wrapped type, so counts change on the
 * wrapped type even when the call goes through a view.
 */
using System;
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Base of the read-only role and arcrole type views: values are read from the wrapped type,
    /// the owner schema is the schema view, and every setter or add method throws
    /// NotSupportedException.
    /// </summary>
    [Serializable]
    public abstract class AbstractRoleTypeWrapper : AbstractRoleTypeInt
    {
        protected XMLSchemaWrapper m_wrpSchema;
        /// <summary>
        /// Subclasses cast this to RoleTypeInt or ArcroleTypeInt on each read, so it must implement
        /// the matching interface or their getters throw InvalidCastException.
        /// </summary>
        protected AbstractRoleTypeInt m_orgType;

        protected AbstractRoleTypeWrapper(XMLSchemaWrapper wrpSchema, AbstractRoleTypeInt orgType)
        {
            m_wrpSchema = wrpSchema;
            m_orgType = orgType;
        }

        /// <summary>The wrapped type.</summary>
        public AbstractRoleTypeInt OrgRoleType
        {
            get { return m_orgType; }
        }

        public bool Builtin
        {
            get { return m_orgType.Builtin; }
        }

        public bool hasUsedOn(string expandedName)
        {
            return m_orgType.hasUsedOn(expandedName);
        }

        /// <summary>
        /// Unwraps a view argument before comparing, so a view compared with another view of the
        /// same type, or with the raw type, answers as the wrapped types would. Any other object is
        /// passed on unchanged.
        /// </summary>
        public bool s_equals(object other)
        {
            AbstractRoleTypeWrapper w = other as AbstractRoleTypeWrapper;
            return m_orgType.s_equals(w != null ? w.m_orgType : other);
        }

        public void addDefinition(Definition definition)
        {
            throw new NotSupportedException();
        }

        public void addDefinition(string value)
        {
            throw new NotSupportedException();
        }

        public void addUsedOn(UsedOn usedOn)
        {
            throw new NotSupportedException();
        }

        public void addUsedOn(string expandedName)
        {
            throw new NotSupportedException();
        }

        public string Id
        {
            get { return m_orgType.Id; }
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get { return m_orgType.Name; }
            set { throw new NotSupportedException(); }
        }

        public string OrgOwnerXMLSchema
        {
            get { return m_orgType.OrgOwnerXMLSchema; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unlike OrgOwnerXMLSchema, which is read from the wrapped type, this returns the schema
        /// view given to the constructor.
        /// </summary>
        public XMLSchema OwnerXMLSchema
        {
            get { return m_wrpSchema; }
        }

        public override string ToString()
        {
            return m_orgType.ToString();
        }
    }

    /// <summary>Read-only view of a role type.</summary>
    [Serializable]
    public sealed class RoleTypeWrapper : AbstractRoleTypeWrapper, RoleTypeInt
    {
        /// <summary>
        /// The cast to AbstractRoleTypeInt runs at construction, so a role type that does not
        /// implement it throws InvalidCastException here rather than on a later read.
        /// </summary>
        public RoleTypeWrapper(XMLSchemaWrapper wrpSchema, RoleType orgRoleType)
            : base(wrpSchema, (AbstractRoleTypeInt)orgRoleType)
        {
        }

        /// <summary>
        /// Casts on every access instead of keeping a second typed field. It throws
        /// InvalidCastException if the wrapped type is not a RoleTypeInt.
        /// </summary>
        private RoleTypeInt Org
        {
            get { return (RoleTypeInt)m_orgType; }
        }

        public string RoleURI
        {
            get { return Org.RoleURI; }
            set { throw new NotSupportedException(); }
        }

        public Definition Definition
        {
            get { return Org.Definition; }
            set { throw new NotSupportedException(); }
        }

        public DefinitionList Definitions
        {
            get { return Org.Definitions; }
        }

        public UsedOnList UsedOns
        {
            get { return Org.UsedOns; }
        }

        public RegisteredRole RegisteredRole
        {
            get { return Org.RegisteredRole; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Changes the count on the wrapped type but returns this view instead of the wrapped
        /// type's result, so chained calls keep working with the view.
        /// </summary>
        public RoleTypeInt addReferenceCount()
        {
            Org.addReferenceCount();
            return this;
        }

        /// <summary>
        /// As with addReferenceCount, the wrapped type's count changes and the view itself is
        /// returned.
        /// </summary>
        public RoleTypeInt reduceReferenceCount()
        {
            Org.reduceReferenceCount();
            return this;
        }
    }

    /// <summary>Read-only view of an arcrole type.</summary>
    [Serializable]
    public sealed class ArcroleTypeWrapper : AbstractRoleTypeWrapper, ArcroleTypeInt
    {
        public ArcroleTypeWrapper(XMLSchemaWrapper wrpSchema, ArcroleType orgArcroleType)
            : base(wrpSchema, (AbstractRoleTypeInt)orgArcroleType)
        {
        }

        private ArcroleTypeInt Org
        {
            get { return (ArcroleTypeInt)m_orgType; }
        }

        public string ArcroleURI
        {
            get { return Org.ArcroleURI; }
            set { throw new NotSupportedException(); }
        }

        public string CyclesAllowed
        {
            get { return Org.CyclesAllowed; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Unlike the role type view, Definition has only a getter here, so there is no setter to
        /// throw.
        /// </summary>
        public Definition Definition
        {
            get { return Org.Definition; }
        }

        public DefinitionList Definitions
        {
            get { return Org.Definitions; }
        }

        public UsedOnList UsedOns
        {
            get { return Org.UsedOns; }
        }

        public RegisteredArcrole RegisteredArcrole
        {
            get { return Org.RegisteredArcrole; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Forwards the count change to the wrapped arcrole type and returns this view, just as the
        /// role type view does.
        /// </summary>
        public ArcroleTypeInt addReferenceCount()
        {
            Org.addReferenceCount();
            return this;
        }

        public ArcroleTypeInt reduceReferenceCount()
        {
            Org.reduceReferenceCount();
            return this;
        }
    }
}
