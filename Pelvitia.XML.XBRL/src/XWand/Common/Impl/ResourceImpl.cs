/*
 * Base for resources that store a language code, normalized through an optional validator.
 * Subclasses supply the resource type.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public abstract class ResourceImpl : Resource
	{
		/* =================================== */
		/* (START) protected instance fields   */
		protected internal XBRLValidator m_validator;
		protected internal XBRLDataProperties m_xdProps;

		/* (END) protected variables definition */
		/* ==================================== */


		/* =================================== */
		/* (START) private instance fields     */
		private String m_lang;
		/* (END) private variables definition  */
		/* ==================================== */


		/* ========================================= */
		/* Implementation of Resource inteface */
		public virtual String Language
		{
			get
			{
				return m_lang;
			}
			set
			{
				if (m_validator != null)
				{
					// The value is validated as the XML Schema language type. A non-null result
					// replaces it, interned, only when value normalization is enabled. Otherwise
					// the raw value is stored.
					String _rtn_lang = m_validator.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "language");
					if (_rtn_lang != null && m_xdProps.NormalizeValueEnabled)
					{
						value = String.Intern(_rtn_lang);
					}
				}
				m_lang = value;
			}
		}
		/* ========================================= */

		public abstract ResourceEnumType ResourceType
		{
			get;
		}

		/// <summary>
		/// A null validator turns off language validation and normalization, so the setter stores
		/// values unchanged.
		/// </summary>
		public ResourceImpl(XBRLValidator validator, XBRLDataProperties xdProps)
		{
			m_validator = validator;
		    m_xdProps = xdProps;
		}
	}
}
