/*
 * Holds the bound of a minExclusive facet as a string. getStringValue returns the stored text
 * unchanged, which is null until setValue is called, and getValueType reports 1.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public class XSCStringMinExclusive : XSCMinExclusive
	{
		protected internal String m_value;
		
		internal XSCStringMinExclusive ()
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
