using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// What role types and arcrole types share: the URI they define (Name), the id, the
	/// definitions, the elements they may be used on, and the schema that holds them. Built-in
	/// types (the roles and arcroles XBRL 2.1 defines) have no schema.
	/// </summary>
	[Serializable]
	public abstract class AbstractRoleTypeImpl : AbstractRoleTypeInt
	{
		protected internal XBRLValidator m_validator;
		protected internal XBRLDataProperties m_xdProps;

		private readonly XMLSchema m_schema;
		private readonly int m_roleTypeType;
		private readonly bool m_isBuiltin;
		private string m_name;
		private string m_id;
		private string m_orgOwnerXMLSchema;
		private readonly ArrayList m_definitions = new ArrayList(1);
		private readonly UsedOnListImpl m_usedOns;

		/// <param name="roleTypeType">0 for a role type, 1 for an arcrole type.</param>
		protected AbstractRoleTypeImpl(XMLSchema schema, int roleTypeType, XBRLValidator validator, XBRLDataProperties xdProps, bool isBuiltin)
		{
			m_schema = schema;
			m_roleTypeType = roleTypeType;
			m_validator = validator;
			m_xdProps = xdProps;
			m_isBuiltin = isBuiltin;
			m_usedOns = new UsedOnListImpl(this);
		}

		/// <summary>0 for a role type, 1 for an arcrole type.</summary>
		public int RoleTypeType
		{
			get { return m_roleTypeType; }
		}

		/// <summary>The role or arcrole URI.</summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public XMLSchema OwnerXMLSchema
		{
			get { return m_schema; }
		}

		/// <summary>The system id of the schema the definition was read from.</summary>
		public string OrgOwnerXMLSchema
		{
			get { return m_orgOwnerXMLSchema; }
			set { m_orgOwnerXMLSchema = value; }
		}

		public bool Builtin
		{
			get { return m_isBuiltin; }
		}

		public string Id
		{
			get { return m_id; }
			set
			{
				if (value != null && m_validator != null)
				{
					string normalized = m_validator.validateID(value);
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
						value = normalized;
				}
				checkId(value);
				XMLSchemaInt schema = (XMLSchemaInt) m_schema;
				string oldId = m_id;
				m_id = value;
				if (schema != null && !XBRLUtils.equals(oldId, value))
					XMLSchemaUtils.setModified(schema, true, null);
			}
		}

		/// <summary>
		/// Checks a new id against the ids of the owner schema; subclasses know how.
		/// </summary>
		protected internal virtual void checkId(string id)
		{
		}

		// ---- definitions ----

		public DefinitionList Definitions
		{
			get { return new DefinitionListImpl(m_definitions); }
		}

		/// <summary>The first definition, or null; setting it makes it the only one.</summary>
		public Definition Definition
		{
			get { return m_definitions.Count > 0 ? (Definition) m_definitions[0] : null; }
			set
			{
				m_definitions.Clear();
				if (value != null)
					m_definitions.Add(value);
			}
		}

		public void addDefinition(Definition definition)
		{
			if (definition == null)
				throw new NullReferenceException();
			m_definitions.Add(definition);
		}

		/// <summary>Adds a definition with the given text.</summary>
		public void addDefinition(string value)
		{
			Definition definition = new DefinitionImpl();
			definition.Value = value;
			addDefinition(definition);
		}

		public bool removeDefinition(Definition definition)
		{
			bool found = m_definitions.Contains(definition);
			m_definitions.Remove(definition);
			return found;
		}

		// ---- usedOn ----

		public UsedOnList UsedOns
		{
			get { return m_usedOns; }
		}

		public void addUsedOn(UsedOn usedOn)
		{
			if (usedOn == null)
				throw new NullReferenceException();
			if (usedOn is UsedOnInt)
				((UsedOnInt) usedOn).AbstractRoleType = this;
			m_usedOns.add(usedOn);
		}

		/// <summary>
		/// Refuses to change or remove a usedOn of a type that the taxonomy refers to.
		/// </summary>
		internal void checkRemoveUsedOn(UsedOn usedOn)
		{
			bool referenced = (this is RoleTypeImpl) ? ((RoleTypeImpl) this).Referenced : ((ArcroleTypeImpl) this).Referenced;
			if (referenced)
			{
				XBRLDocument doc = OwnerXMLSchema;
				if (this is RoleTypeImpl)
					reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(Name, (RoleType) this, doc, usedOn);
				else
					reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(Name, (ArcroleType) this, doc, usedOn);
			}
		}

		/// <summary>Adds a usedOn given by its expanded name ("{namespace}local").</summary>
		public void addUsedOn(string expandedName)
		{
			UsedOnImpl usedOn = new UsedOnImpl(m_validator, m_xdProps);
			usedOn.setValueWithExpandedName(expandedName);
			addUsedOn(usedOn);
		}

		public bool removeUsedOn(UsedOn usedOn)
		{
			return m_usedOns.remove(usedOn);
		}

		/// <summary>Whether the type may be used on the element of the expanded name.</summary>
		public bool hasUsedOn(string expandedName)
		{
			for (int i = 0, n = m_usedOns.size(); i < n; i++)
			{
				if (XBRLUtils.equals(m_usedOns.get(i).Value, expandedName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Whether the other type defines the same URI with the same definitions and usedOns
		/// (XBRL 2.1 5.1.3: equivalent definitions may appear in several schemas).
		/// </summary>
		public virtual bool s_equals(object other)
		{
			AbstractRoleTypeImpl o = other as AbstractRoleTypeImpl;
			if (o == null || o.m_roleTypeType != m_roleTypeType || !XBRLUtils.equals(o.m_name, m_name))
				return false;
			if (o.m_definitions.Count != m_definitions.Count || o.m_usedOns.size() != m_usedOns.size())
				return false;
			for (int i = 0; i < m_definitions.Count; i++)
				if (!XBRLUtils.equals(((Definition) m_definitions[i]).Value, ((Definition) o.m_definitions[i]).Value))
					return false;
			for (int i = 0, n = m_usedOns.size(); i < n; i++)
				if (!o.hasUsedOn(m_usedOns.get(i).Value))
					return false;
			return true;
		}

		/// <summary>
		/// Refuses a change while a data model object of the document still uses the role.
		/// </summary>
		protected internal void reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(string role, RoleType roleType, XBRLDocument xbrlDoc, object obj)
		{
			throw new XBRLDataException(4219, new string[] { role }, new object[] { roleType, xbrlDoc, obj }, null, xbrlDoc != null ? xbrlDoc.SystemId : null, -1, -1);
		}

		/// <summary>
		/// Refuses a change while a data model object of the document still uses the arcrole.
		/// </summary>
		protected internal void reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(string arcrole, ArcroleType arcroleType, XBRLDocument xbrlDoc, object obj)
		{
			throw new XBRLDataException(4220, new string[] { arcrole }, new object[] { arcroleType, xbrlDoc, obj }, null, xbrlDoc != null ? xbrlDoc.SystemId : null, -1, -1);
		}

		public override string ToString()
		{
			return m_name != null ? m_name : base.ToString();
		}
	}
}
