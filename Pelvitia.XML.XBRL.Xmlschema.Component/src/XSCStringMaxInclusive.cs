/*
 * Holds the bound of a maxInclusive facet as a string. getStringValue returns it unchanged, which
 * is null until setValue is called, and getValueType reports 1.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public class XSCStringMaxInclusive : XSCMaxInclusive
	{
		protected internal String m_value;

		internal XSCStringMaxInclusive ()
		{}

		internal virtual void  setValue (String value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual String getValue ()
		{
			return m_value;
		}

		public override int getValueType ()
		{
			return 1;
		}

		public override String getStringValue ()
		{
			return getValue();
		}
	}
}
