/*
 * An attribute list tied to one user element, which supplies the owner namespace, owner name,
 * schema node, data properties, validator and owning document. It blocks setting reserved
 * attributes and checks validity against the element's declaration. Before passing values to the
 * base class, it checks them according to the attribute's definition type in that declaration.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	[Serializable()]
	public abstract class UserElemAttrListImpl : UserAttrListImpl
	{

		static readonly HashSetSupport phLNSet;
		static readonly HashSetSupport phXsiLNSet;
		static readonly HashSetSupport okLNSet;

		UserElementImpl m_userElem;

		protected internal override String OwnerNamespaceURI
		{
			get
			{
				return m_userElem.Namespace;
			}
		}
		protected internal override String OwnerLocalName
		{
			get
			{
				return m_userElem.Name;
			}
		}
		protected internal override int ElementNode
		{
			get
			{
				ElementDeclInt eDecl = (ElementDeclInt)this.m_userElem.ElementDecl;
				int node = eDecl.ElementNode;
				// A node of -1 from the declaration means there is none, so the base value is used
				// instead.
				return (node != -1 ? node : base.ElementNode);
			}
		}
		protected internal override XBRLDataProperties DataProperties
		{
			get
			{
				return m_userElem.DataProperties;
			}
		}
		protected internal override XBRLValidator Validator
		{
			get
			{
				return m_userElem.Validator;
			}
		}
		protected internal override XBRLDocument OwnerDocument
		{
			get
			{
				return m_userElem.OwnerInstance;
			}
		}

		public UserElemAttrListImpl(UserElementImpl userElem)
		{
			m_userElem = userElem;
		}

		public override bool isSettableAttribute(String namespaceURI, String localName)
		{
			// Refuses to set unqualified attributes named in phLNSet (the id word), any attribute
			// in the XBRL instance namespace, and schema-instance attributes named in phXsiLNSet
			// (the nil and type words).
			if ((isEmpty(namespaceURI) && localName != null && phLNSet.Contains(localName)) || XBRLStringManager.isXbrlInsNsURI(namespaceURI) || (XBRLStringManager.isXmlSchemaInsNsURI(namespaceURI) && localName != null && phXsiLNSet.Contains(localName)))
			{
				return false;
			}
			return base.isSettableAttribute(namespaceURI, localName);
		}

		public override bool isValidAttribute(String namespaceURI, String localName)
		{
			// When there is no owner element, validity falls back to the overload that takes no
			// declaration.
			if (this.m_userElem != null)
			{
				ElementDecl elemDecl = this.m_userElem.ElementDecl;
				return isValidAttribute_int(elemDecl, namespaceURI, localName);
			}
			else
			{
				return isValidAttribute_int(namespaceURI, localName);
			}
		}

		public override String validateValue(String namespaceURI, String localName, String value_Renamed)
		{
			short attrDefType = getAttrDefType(namespaceURI, localName);
			// Definition type 3 skips every value check and returns the value unchanged.
			if (attrDefType == 3)
			{
				return value_Renamed;
			}
			// For definition type 5 with a namespace, the validator must know the attribute, or an
			// XBRLDataException 4179 naming the namespace and local name is thrown; the lookup
			// holds the validator's lock.
			if (attrDefType == 5)
			{
				XBRLValidator validator = this.Validator;
				if (validator != null && !isEmpty(namespaceURI))
				{
					lock (validator)
					{
						int idx = validator.getAttr(namespaceURI, localName);
						if (idx == -1)
						{
							throw new Pelvitia.XML.XBRL.XWand.Common.XBRLDataException(4179, new String[]{namespaceURI, localName}, null);
						}
					}
				}
			}
			return base.validateValue(namespaceURI, localName, value_Renamed);
		}

		private short getAttrDefType(String namespaceURI, String localName)
		{
			// Returns type 0 when there is no owner element.
			if (this.m_userElem != null)
			{
				ElementDecl elemDecl = this.m_userElem.ElementDecl;
				return XMLSchemaUtils.getAttrDefType(elemDecl, namespaceURI, localName);
			}
			else
				return 0;
		}

		static UserElemAttrListImpl()
		{
			phLNSet = new HashSetSupport();
			phXsiLNSet = new HashSetSupport();
			okLNSet = new HashSetSupport();
			phLNSet.Add(XBRLWords_Fields.W_ID);
			phXsiLNSet.Add(XBRLWords_Fields.W_NIL);
			phXsiLNSet.Add(XBRLWords_Fields.W_TYPE);
			okLNSet.Add(XBRLWords_Fields.W_ID);
		}
	}
}
