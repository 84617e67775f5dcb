/*
 * Holds an entity identifier as a value string and a scheme string. With a validator present, the
 * value is checked as an XML Schema token and the scheme as anyURI, and the normalized, interned
 * result is kept only when it is non-null and normalization is enabled. Equality compares the
 * scheme first, then the value, through XBRLUtils.equals.
 */
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class IdentifierImpl : Identifier
	{

		private String value;
		private String scheme;

		private XBRLValidator m_validator;
		private XBRLDataProperties m_xdProps;


		public IdentifierImpl(XBRLValidator validator, XBRLDataProperties xdProps)
		{
			m_validator = validator;
			m_xdProps = xdProps;
		}

		public String Value
		{
			get
			{
				return value;
			}
			set
			{
				String normalizedValue = value;
				if (m_validator != null)
				{
					String normalizedValue2 = m_validator.validate(normalizedValue, XBRLValidator.XML_SCHEMA_NS_URI, "token");
					if (normalizedValue2 != null && m_xdProps.NormalizeValueEnabled)
					{
						normalizedValue = String.Intern(normalizedValue2);
					}
				}
				this.value = normalizedValue;
			}
		}

		public String Scheme
		{
			get
			{
				return scheme;
			}
			set
			{
				String normalizedValue = value;
				if (m_validator != null)
				{
					String normalizedValue2 = m_validator.validate(normalizedValue, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
					if (normalizedValue2 != null && m_xdProps.NormalizeValueEnabled)
					{
						normalizedValue = String.Intern(normalizedValue2);
					}
				}
				this.scheme = normalizedValue;
			}
		}

		/// <summary>
		/// Returns false for null before comparing, and stops at the first field that differs.
		/// </summary>
		public bool s_equals(Identifier identifier)
		{

			if (identifier == null)
			{
				return false;
			}

			bool equals = XBRLUtils.equals(identifier.Scheme, Scheme);
			if (!equals)
			{
				return false;
			}

			bool equals2 = XBRLUtils.equals(identifier.Value, Value);
			if (!equals2)
			{
				return false;
			}

			return true;
		}
	}

}
