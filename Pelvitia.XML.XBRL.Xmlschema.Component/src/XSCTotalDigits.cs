/*
 * Represents a totalDigits constraint facet that reports facet type 11 and carries a fixed flag
 * and an optional annotation. The digit count starts at 1, and setValue ignores values below 1;
 * for example, setValue(0) leaves the previous count unchanged.
 */
using Pelvitia.XML.XBRL.Xmlschema;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public class XSCTotalDigits : XSCConstraintFacet
	{
		protected internal XSCAnnotation m_Annotation;

		protected internal int m_value = 1;
		protected internal bool m_fixed;

		internal XSCTotalDigits ()
		{}

		internal virtual void setValue (int value_Renamed)
		{
			if (value_Renamed < 1)
			{
				return ;
			}
			m_value = value_Renamed;
		}

		public virtual int getValue ()
		{
			return m_value;
		}

		internal virtual void setFixed (bool fixed_Renamed)
		{
			this.m_fixed = fixed_Renamed;
		}

		public virtual bool isFixed ()
		{
			return m_fixed;
		}

		internal virtual void setAnnotation (XSCAnnotation annotation)
		{
			this.m_Annotation = annotation;
		}

		public virtual XSCAnnotation getAnnotation ()
		{
			return m_Annotation;
		}

		public override int getFacetType ()
		{
			return 11;
		}
	}
}
