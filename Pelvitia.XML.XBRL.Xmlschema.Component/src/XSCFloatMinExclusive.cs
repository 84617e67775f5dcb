using System;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

    /// <summary>
    /// <h5>Description</h5>
    /// <p>
    /// This is the component interface for the schema component <code>minExclusive</code> that is the facet of the XSCFloatDerivedTypeDefinition type.<br>
    /// This component is the descendant (inheritance) of the XSCMinExclusive component.<br>
    /// </p>
    /// </summary>
    /// <seealso>XSCFloatDerivedTypeDefinition</seealso>
    /// <seealso>XSCMinExclusive</seealso> 
    public class XSCFloatMinExclusive : XSCMinExclusive
    {
      /// <summary>
      /// The minimum value of the minExclusive facet.
      /// </summary>
      protected internal Single m_value;

	  /// <summary>
      /// Creates the XSCFloatMinExclusive.
	  /// </summary>
      internal XSCFloatMinExclusive()
      {
      }

      /// <summary>
      /// Sets the minimum value of the comparing value.
      /// </summary>
      /// <param name="minValue">The minimum value of the comparing value.</param>
      internal virtual void setValue(Single minValue)
      {
         // Stores the limit without checks; the derived type's setter enforces the ordering.
         m_value = minValue;
      }

      /// <summary>
	  /// Gets the minimum value of the comparing value. See the method of the interface XSCFloatDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFloatMinExclusive component.
      /// </summary>
	  /// <returns>The minimum value of the minExclusive facet.</returns>
      public virtual Single getValue()
      {
         // A copy taken when getFacets built the list.
         return(m_value);
      }

      /// <summary>
	  /// Gets the value type of the <code>minExclusive</code> facet of this component.<br>
      /// For this component, the return value is always the float value type (2).
	  /// </summary>
	  /// <returns>The value type of the <code>minExclusive</code> facet.</returns>
      public override int getValueType()
      {
         // 2 is the float value type used by all float facets.
         return(2);
      }

      /// <summary>
	  /// Gets the float value of the <code>minExclusive</code> facet.
	  /// </summary>
	  /// <returns>The float value of the <code>minExclusive</code> facet.</returns>
      public override Single getFloatValue()
      {
         // Same value as getValue, through the base accessor.
         return(getValue());
      }

    }
}
