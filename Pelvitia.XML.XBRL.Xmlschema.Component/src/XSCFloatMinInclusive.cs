using System;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// <h5>Description</h5>
    /// <p>
    /// This is the component interface for the schema component <code>minInclusive</code> that is the facet of the XSCFloatDerivedTypeDefinition type.<br>
    /// This component is the descendant (inheritance) of the XSCMinInclusive component.<br>
    /// </p>
    /// </summary>
    /// <seealso>XSCFloatDerivedTypeDefinition</seealso>
    /// <seealso>XSCMinInclusive</seealso> 
    public class XSCFloatMinInclusive : XSCMinInclusive
    {
      /// <summary>
      /// The minimum value of the minInclusive facet.
      /// </summary>
      protected internal Single m_value;

	  /// <summary>
      /// Creates the XSCFloatMinInclusive.
	  /// </summary>
      internal XSCFloatMinInclusive()
      {
      }

      /// <summary>
      /// Sets the minimum value of the comparing value.
      /// </summary>
      /// <param name="value">The minimum value of the comparing value.</param>
      internal virtual void setValue(Single value)
      {
         // Stores the limit without checks; validation happens in the derived type's setter.
         m_value = value;
      }

      /// <summary>
	  /// Gets the minimum value of the comparing value. See the method of the interface XSCFloatDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFloatMinInclusive component.
      /// </summary>
	  /// <returns>The minimum value of the minInclusive facet.</returns>
      public virtual Single getValue()
      {
         // A copy taken when getFacets built the list.
         return(m_value);
      }

      /// <summary>
	  /// Gets the value type of the <code>minInclusive</code> facet of this component.<br>
      /// For this component, the return value is always the float value type (2).
	  /// </summary>
	  /// <returns>The value type of the <code>minInclusive</code> facet.</returns>
      public override int getValueType()
      {
         // 2 is the float value type used by all float facets.
         return(2);
      }

      /// <summary>
	  /// Gets the float value of the <code>minInclusive</code> facet.
	  /// </summary>
	  /// <returns>The float value of the <code>minInclusive</code> facet.</returns>
      public override Single getFloatValue()
      {
         // Same value as getValue, through the base accessor.
         return(getValue());
      }

    }
}
