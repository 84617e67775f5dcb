using System;
using System.Collections;
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// An arcrole type (link:arcroleType): the arcrole URI, whether its networks may have cycles,
	/// and the arcs it may be used on.
	/// </summary>
	[Serializable]
	public sealed class ArcroleTypeImpl : AbstractRoleTypeImpl, ArcroleTypeInt, ArcroleType, AbstractRoleTypeInt
	{
		/// <summary>
		/// The arcroles XBRL 2.1 defines, each with the arc it is used on and its cycle rule
		/// (5.1.4.3 and 5.2).
		/// </summary>
		public static ArcroleTypeInt[] BUILT_IN_ARCROLE_TYPES;

		static ArcroleTypeImpl()
		{
			object[][] defs = new object[][] {
				new object[] { XBRLStringManager.ARCROLE_FACT_FOOTNOTE, ArcroleType_Fields.USED_ON_FOOTNOTE_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_CONCEPT_LABEL, ArcroleType_Fields.USED_ON_LABEL_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_CONCEPT_REFERENCE, ArcroleType_Fields.USED_ON_REFERENCE_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_PARENT_CHILD, ArcroleType_Fields.USED_ON_PRESENTATION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_SUMMATION_ITEM, ArcroleType_Fields.USED_ON_CALCULATION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_ANY },
				new object[] { XBRLStringManager.ARCROLE_GENERAL_SPECIAL, ArcroleType_Fields.USED_ON_DEFINITION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_ESSENCE_ALIAS, ArcroleType_Fields.USED_ON_DEFINITION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED },
				new object[] { XBRLStringManager.ARCROLE_SIMILAR_TUPLES, ArcroleType_Fields.USED_ON_DEFINITION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_ANY },
				new object[] { XBRLStringManager.ARCROLE_REQUIRES_ELEMENT, ArcroleType_Fields.USED_ON_DEFINITION_ARC, ArcroleType_Fields.CYCLES_ALLOWED_ANY },
			};
			BUILT_IN_ARCROLE_TYPES = new ArcroleTypeImpl[defs.Length];
			for (int i = 0; i < defs.Length; i++)
			{
				// Built-ins start referenced, so removing them from a list never drops them.
				ArcroleTypeInt arcroleType = new ArcroleTypeImpl(null, null, null, true).addReferenceCount();
				arcroleType.ArcroleURI = (string) defs[i][0];
				arcroleType.CyclesAllowed = (string) defs[i][2];
				((AbstractRoleTypeInt) arcroleType).addUsedOn((string) defs[i][1]);
				BUILT_IN_ARCROLE_TYPES[i] = arcroleType;
			}
		}

		private int referenceCount;
		private bool m_isReferenced;
		private string m_cyclesAllowed;

		[NonSerialized] private RegisteredArcrole m_regArcrole;

		public ArcroleTypeImpl(XMLSchema schema, XBRLValidator validator, XBRLDataProperties xdProps, bool isBuiltin)
			: base(schema, 1, validator, xdProps, isBuiltin)
		{
		}

		/// <summary>
		/// The arcrole URI. It must be an absolute URI and unique in the taxonomy set; a new value
		/// is checked and the schema's index follows the change.
		/// </summary>
		public string ArcroleURI
		{
			get { return Name; }
			set
			{
				if (m_validator != null)
				{
					string normalized = m_validator.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
						value = normalized;
					if (value != null && (value.Length == 0 || !XMLUtils.isAbsoluteURI(value)))
						throw new XBRLDataException(4134, new string[] { value }, null);
				}
				string oldArcroleURI = Name;
				Name = value;
				XMLSchemaInt schema = (XMLSchemaInt) OwnerXMLSchema;
				if (schema != null && schema.ArcroleTypes.contains(this))
				{
					try
					{
						schema.checkDuplicateArcroleType(this);
						schema.updateArcroleTypeMap(this, oldArcroleURI, value);
					}
					catch (XBRLDataException)
					{
						Name = oldArcroleURI;
						throw;
					}
				}
			}
		}

		/// <summary>
		/// The cyclesAllowed attribute: "any", "undirected" or "none".
		/// </summary>
		public string CyclesAllowed
		{
			get { return m_cyclesAllowed; }
			set
			{
				if (value != null && !ArcroleType_Fields.CYCLES_ALLOWED_ANY.Equals(value)
					&& !ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED.Equals(value)
					&& !ArcroleType_Fields.CYCLES_ALLOWED_NONE.Equals(value))
					throw new XBRLIllegalArgumentException(4133, new string[] { value });
				m_cyclesAllowed = value;
			}
		}

		public bool Referenced
		{
			get { return m_isReferenced; }
		}

		/// <summary>
		/// The arcrole as the link role registry lists it, when it is a registered one.
		/// </summary>
		public RegisteredArcrole RegisteredArcrole
		{
			get { return m_regArcrole; }
			set { m_regArcrole = value; }
		}

		public bool isRegisteredArcrole()
		{
			return m_regArcrole != null;
		}

		protected internal override void checkId(string id)
		{
			if (id != null && !id.Equals(Id))
			{
				XMLSchemaInt schema = (XMLSchemaInt) OwnerXMLSchema;
				if (schema != null && schema.ArcroleTypes.contains(this))
					schema.checkId(id, false);
			}
		}

		public ArcroleTypeInt addReferenceCount()
		{
			lock (this)
			{
				referenceCount++;
				m_isReferenced = true;
				return this;
			}
		}

		public ArcroleTypeInt reduceReferenceCount()
		{
			lock (this)
			{
				referenceCount--;
				m_isReferenced = referenceCount > 0;
				return this;
			}
		}

		public override bool s_equals(object other)
		{
			return base.s_equals(other) && XBRLUtils.equals(m_cyclesAllowed, ((ArcroleTypeImpl) other).m_cyclesAllowed);
		}
	}
}
