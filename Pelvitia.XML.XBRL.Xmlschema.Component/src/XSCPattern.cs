using System;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/**
	 * This class is used to represent the pattern facet.
	 * This is a constraining facet.
	 * 
	 * This facet is a permitted facet when the primitive type of the simpleType
	 * is the string type or the number type.
	 * 
	 * This facet is optional.
	 * 
	 * The value of this attribute must be the regular expression indicated in the appendix F of XML Schema Part 2.
	 */
	public class XSCPattern:XSCConstraintFacet
	{
		/// <summary>
		/// Pattern facet holding the regular expression text and an optional annotation.
		/// </summary>
		protected internal XSCAnnotation m_Annotation;
		protected internal System.String m_value;
		
		internal XSCPattern()
		{
		}
		
		/**
		 * This field is not a public constant. It can be only
		 * accessed by the java class located in the
		 * Pelvitia.XML.XBRL.Xmlschema.Component package.
		 */
		internal virtual void setValue(System.String value_Renamed)
		{
			m_value = value_Renamed;
		}
		
		/**
		 * This function obtains the pattern.
		 * @return The pattern
		 */
		public virtual System.String getValue()
		{
			return m_value;
		}
		
		/**
		 * This field is not a public constant. It can be only
		 * accessed by the java class located in the
		 * Pelvitia.XML.XBRL.Xmlschema.Component package.
		 */
		internal virtual void setAnnotation(XSCAnnotation annotation)
		{
			m_Annotation = annotation;
		}
		
		/**
		 * This function obtains the annotation.
		 * @return The annotation
		 */
		public virtual XSCAnnotation getAnnotation()
		{
			return m_Annotation;
		}
		
		/// <summary>
		/// Returns 4, the same code XSCNumeric returns, so the facet type alone cannot tell these
		/// two apart.
		/// </summary>
		public override int getFacetType()
		{
			return 4;
		}
	}
}
