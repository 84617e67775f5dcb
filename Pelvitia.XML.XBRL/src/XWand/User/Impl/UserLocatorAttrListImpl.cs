/*
 * Attribute list for user-defined locators, taking its owner name, document, validator and data
 * properties from the locator it wraps. isSettableAttribute narrows the base rules so that
 * reserved locator attributes cannot be set as user attributes.
 */
using System;
using System.Linq;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

using _Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	[Serializable]
	public sealed class UserLocatorAttrListImpl : UserAttrListImpl
	{
		/// <summary>
		/// phLNSet holds reserved unqualified names and phXmlLNSet holds reserved names in the XML
		/// namespace; both are filled once in the static constructor.
		/// </summary>
		private static readonly HashSetSupport phLNSet;
		private static readonly HashSetSupport phXmlLNSet;
		private static readonly HashSetSupport okLNSet;
		static UserLocatorAttrListImpl()
		{
			phLNSet = new HashSetSupport();
			phXmlLNSet = new HashSetSupport();
			okLNSet = new HashSetSupport();
			phLNSet.Add(_Fields.W_ID);
			phXmlLNSet.Add(_Fields.W_LANG);
			okLNSet.Add(_Fields.W_ID);
		}

		private UserLocatorImpl m_loc = null;

		protected internal override String OwnerNamespaceURI
		{
			get
			{
				return m_loc.NamespaceURI;
			}
		}

		protected internal override String OwnerLocalName
		{
			get
			{
				return m_loc.LocalName;
			}
		}

		protected internal override XBRLDataProperties DataProperties
		{
			get
			{
				return m_loc.DataProperties;
			}
		}

		protected internal override XBRLValidator Validator
		{
			get
			{
				return m_loc.Validator;
			}
		}

		protected internal override XBRLDocument OwnerDocument
		{
			get
			{
				return m_loc.OwnerDocument;
			}
		}

		public UserLocatorAttrListImpl(UserLocatorImpl loc)
		{
			m_loc = loc;
		}

		/// <summary>
		/// Refuses an unqualified name from phLNSet, an XML-namespace name from phXmlLNSet, and
		/// every attribute in the XLink namespace. Anything else is decided by the base class.
		/// </summary>
		public override bool isSettableAttribute(String namespaceURI,
			String localName)
		{
			if (isEmpty(namespaceURI)
				&& localName != null
				&& phLNSet.Contains(localName))
			{
				return false;
			}

			if (XBRLStringManager.isXmlNsURI(namespaceURI)
				&& localName != null
				&& phXmlLNSet.Contains(localName))
			{
				return false;
			}

			if (XBRLStringManager.isXLinkNsURI(namespaceURI))
			{
				return false;
			}

			return base.isSettableAttribute(namespaceURI, localName);
		}

		public override bool isValidAttribute(string namespaceURI, string localName)
		{
			return isValidAttribute_int(namespaceURI, localName);
		}
	}
}
